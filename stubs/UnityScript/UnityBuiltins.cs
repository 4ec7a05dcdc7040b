// Stand-in for UnityScript.Lang's built-in parseInt.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value.Trim()); }
	}
}
