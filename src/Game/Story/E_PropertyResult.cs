/*
 * Two outcomes, Continue or End; Continue is zero, the default.
 */
namespace Game.Story
{
	public enum E_PropertyResult
	{
		Continue,
		End
	}
}
