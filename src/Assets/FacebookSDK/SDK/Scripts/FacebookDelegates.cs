/*
 * Declares callback signatures for results constrained to IResult, Unity show/hide, and
 * initialization.
 */
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void InitDelegate();
}
