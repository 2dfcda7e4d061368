// Stand-in for the engine's script-language runtime (UnityScript.Lang): only the array length that
// the compiled scripts ask for.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}
	}
}
