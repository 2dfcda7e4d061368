// Stand-in for the Boo language runtime (Boo.Lang), which the scripts compiled from the engine's
// script language call for `==`: a bool against an engine object compares with the object's truth.
using UnityEngine;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is bool || rhs is bool)
			{
				return Truth(lhs) == Truth(rhs);
			}
			return Equals(lhs, rhs);
		}

		/// <summary>
		/// An engine object is true while it exists, whether its GameObject is active or not.
		/// </summary>
		static bool Truth(object value)
		{
			if (value is bool)
			{
				return (bool)value;
			}
			return value != null && !(value is Object && ((Object)value).destroyed);
		}
	}
}
