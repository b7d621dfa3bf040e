/*
 * Provides overflow-aware DateTime arithmetic and TimeSpan scaling.
 */
using System;
using System.Linq;

namespace DevExpress.XtraGantt.Utils {
	static class DateTimeExtensions {
		public static DateTime AddSafe(this DateTime date, TimeSpan value) {
			// The offset is clamped to the range that keeps the result representable, so the call
			// cannot throw. For example, a date one day before MaxValue plus five days is clamped
			// to one day and yields MaxValue.
			return date + value.Min(DateTime.MaxValue - date).Max(DateTime.MinValue - date);
		}
		public static TimeSpan Multiply(this TimeSpan ts, double multiplier) {
			// The multiplier is split into a whole part and a fraction. For example, 10 ticks
			// times 2.5 gives 20 plus 5, or 25 ticks.
			double integerPart = Math.Floor(multiplier);
			// Multipliers in [0, 1) are applied to the ticks directly.
			if(integerPart == 0)
				return TimeSpan.FromTicks((long)(multiplier * ts.Ticks));
			// A larger whole part leaves fewer significant digits for the fraction, so the
			// rounding digits shrink as log10 grows, floored at 0.
			int precision = Math.Max(0, (15 - (int)Math.Log(Math.Abs(integerPart), 10)));
			double fractionalPart = Math.Round(multiplier - integerPart, precision);
			return TimeSpan.FromTicks(ts.Ticks * (long)integerPart + (long)(fractionalPart * ts.Ticks));
		}
		public static DateTime Max(this DateTime @this, DateTime compareTo) {
			if(@this > compareTo)
				return @this;
			return compareTo;
		}
		public static DateTime Min(this DateTime @this, DateTime compareTo) {
			if(@this < compareTo)
				return @this;
			return compareTo;
		}
	}
}
