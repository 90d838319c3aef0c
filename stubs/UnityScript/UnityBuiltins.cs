// Stand-in for the UnityScript runtime (UnityScript.Lang.Extensions and UnityScript.Lang.UnityBuiltins): the `length` of a .NET array and the global parseInt.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(this System.Array a) { return a.Length; }
	}

	public static class UnityBuiltins
	{
		// Reads an optional sign and the leading digits after any white space ("12px" -> 12, " -3" -> -3).
		// Text with no leading digits is a FormatException, and an out-of-range value an OverflowException, as int.Parse.
		public static int parseInt(string value)
		{
			if (value == null) throw new System.ArgumentNullException(nameof(value));
			int i = 0;
			while (i < value.Length && char.IsWhiteSpace(value[i])) i++;
			bool negative = false;
			if (i < value.Length && (value[i] == '-' || value[i] == '+')) negative = value[i++] == '-';
			int start = i;
			long result = 0;
			for (; i < value.Length && value[i] >= '0' && value[i] <= '9'; i++)
			{
				result = result * 10 + (value[i] - '0');
				if (result > 2147483648L) throw new System.OverflowException("Value was either too large or too small for an Int32: " + value);
			}
			if (i == start) throw new System.FormatException("parseInt: no leading integer in \"" + value + "\"");
			if (negative) result = -result;
			if (result > int.MaxValue) throw new System.OverflowException("Value was either too large or too small for an Int32: " + value);
			return (int)result;
		}
	}
}
