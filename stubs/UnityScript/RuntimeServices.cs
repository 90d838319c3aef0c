// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices): the dynamic conversion, string concatenation, equality and unboxing that decompiled UnityScript calls.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null stays null and a value of the target type is kept; numbers (and enums) convert to other numbers or enums,
		// and user-defined implicit conversions are applied. Anything else comes back unchanged, so the caller's cast fails as in Boo.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType == null || toType.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (target.IsInstanceOfType(value)) return value;
			Type from = value.GetType();
			if (IsPromotable(from) && IsPromotable(target))
			{
				if (target.IsEnum) return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target)));
				return Convert.ChangeType(value, target);
			}
			MethodInfo conversion = FindImplicitConversion(from, from, target) ?? FindImplicitConversion(target, from, target);
			return conversion != null ? conversion.Invoke(null, new[] { value }) : value;
		}

		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }

		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }

		// Numbers (enums by their value) compare across types (1 == 1.0); a null side asks the other side's Equals, so a destroyed
		// Unity object still equals null; arrays compare element by element; everything else uses Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			TypeCode l = Type.GetTypeCode(lhs.GetType()), r = Type.GetTypeCode(rhs.GetType());
			if (IsNumeric(l) && IsNumeric(r))
			{
				if (l == TypeCode.Single || l == TypeCode.Double || r == TypeCode.Single || r == TypeCode.Double)
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			if (lhs is System.Array la && rhs is System.Array ra)
			{
				if (la.Rank != 1 || ra.Rank != 1) return la.Equals(ra);
				if (la.Length != ra.Length) return false;
				for (int i = 0; i < la.Length; i++)
					if (!EqualityOperator(la.GetValue(i), ra.GetValue(i))) return false;
				return true;
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		// Any boxed number, bool or char; a double or float rounds to the nearest int as Convert.ToInt32 does.
		public static int UnboxInt32(object value)
		{
			if (value is int i) return i;
			if (value is IConvertible c && IsPromotable(c.GetTypeCode())) return c.ToInt32(null);
			throw new InvalidCastException("Cannot unbox " + (value == null ? "null" : "a " + value.GetType().FullName) + " to Int32.");
		}

		private static bool IsPromotable(Type type) { return IsPromotable(Type.GetTypeCode(type)); }

		private static bool IsPromotable(TypeCode code) { return IsNumeric(code) || code == TypeCode.Boolean || code == TypeCode.Char; }

		private static bool IsNumeric(TypeCode code)
		{
			switch (code)
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		private static MethodInfo FindImplicitConversion(Type owner, Type from, Type to)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != "op_Implicit" || !to.IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from)) return m;
			}
			return null;
		}
	}
}
