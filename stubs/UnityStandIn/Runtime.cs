// Stand-in for the UnityScript/Boo runtime helpers (UnityRuntimeServices, UnityBuiltins, Boo's RuntimeServices, DuckTypedAttribute),
// which cannot be had here.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		sealed class ListEnumerator : IEnumerator
		{
			internal IList list; internal int index = -1;
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj is IList l) return new ListEnumerator { list = l };
			return obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			if (e is ListEnumerator le && !Equals(le.Current, newValue)) le.list[le.index] = newValue;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}
}

namespace Boo.Lang
{
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool Numeric(object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Boolean: case TypeCode.String: case TypeCode.DateTime: case TypeCode.Object: case TypeCode.DBNull: case TypeCode.Empty: return false;
				default: return true;
			}
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (Numeric(lhs) && Numeric(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static int UnboxInt32(object value) { return ((IConvertible)value).ToInt32(CultureInfo.InvariantCulture); }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsPrimitive && Numeric(value)) return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			foreach (Type t in new[] { value.GetType(), toType })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m.Invoke(null, new[] { value });
			throw new InvalidCastException(value.GetType() + " cannot be cast to " + toType);
		}
	}
}
