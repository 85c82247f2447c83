/*
 * Two-value enum naming a base class and a subclass, used by the JSON examples.
 */
namespace RenleRa.Json.Examples
{
	public enum JNObjectType
	{
		BaseClass,
		SubClass
	}
}
