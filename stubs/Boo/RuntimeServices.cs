// Stand-in for the Boo and UnityScript runtimes (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang) that compiled UnityScript calls.
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b) { return a + b; }
		public static bool EqualityOperator(object a, object b) { return Equals(a, b); }
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
	}
}
