/*
 * Callback shapes for init, typed results bound to IResult, and Unity visibility.
 */
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void HideUnityDelegate(bool isUnityShown);
}
