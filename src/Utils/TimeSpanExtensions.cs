/*
 * Tick-based TimeSpan comparisons, used by DateTimeExtensions.AddSafe to clamp offsets.
 */
using System;

namespace DevExpress.XtraGantt.Utils {
	static class TimeSpanExtensions {
		public static TimeSpan Max(this TimeSpan ts, TimeSpan compareTo) {
			// On equal ticks both methods return compareTo.
			if(ts.Ticks > compareTo.Ticks)
				return ts;
			return compareTo;
		}
		public static TimeSpan Min(this TimeSpan ts, TimeSpan compareTo) {
			if(ts.Ticks < compareTo.Ticks)
				return ts;
			return compareTo;
		}
	}
}
