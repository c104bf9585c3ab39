using UnityEngine;

namespace XLuaExtension.Util
{
	public static class UnityEngineObjectExtention
	{
		/// <summary>
		/// Uses UnityEngine.Object's == operator, so destroyed objects also count as null.
		/// </summary>
		public static bool IsNull(this Object o)
		{
			if (o == null)
				return true;
			return false;
		}

	}
}
