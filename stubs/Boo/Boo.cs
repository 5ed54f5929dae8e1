// Stand-in for the Boo compiler's runtime helpers (Boo.Lang.Hash, Boo.Lang.Runtime.RuntimeServices)
// that the converted scripts call. No registry serves them.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang
{
	/// <summary>Boo's hash literal type: a plain Hashtable.</summary>
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash() { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Converts a value to the type: as it is when it already fits, else by a numeric
		/// conversion or an implicit/explicit operator of either type.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			foreach (Type t in new[] { toType, value.GetType() })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType
						&& m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m.Invoke(null, new[] { value });
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal) || toType == typeof(string)))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			throw new InvalidCastException("Cannot cast from '" + value.GetType() + "' to '" + toType + "'.");
		}

		public static int UnboxInt32(object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);
		public static float UnboxSingle(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);
		public static bool UnboxBoolean(object value) => Convert.ToBoolean(value, CultureInfo.InvariantCulture);

		/// <summary>Boo's truth: null, false, zero and the empty string are false.</summary>
		public static bool ToBool(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case UnityEngine.Object o: return o;
				case IConvertible c when IsNumber(c): return Convert.ToDouble(c, CultureInfo.InvariantCulture) != 0;
				default: return true;
			}
		}

		static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;

		/// <summary>Boo's ==: numbers compare by value whatever their types; other values by Equals.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs is UnityEngine.Object ro && !ro;
			if (rhs == null) return lhs is UnityEngine.Object lo && !lo;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		/// <summary>Boo's + on strings: concatenation, a null side being empty.</summary>
		public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
		public static string op_Addition(string lhs, object rhs) => string.Concat(lhs, rhs);
		public static string op_Addition(object lhs, string rhs) => string.Concat(lhs, rhs);
	}
}
