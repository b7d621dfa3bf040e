/*
 * Base for per-day schedule rules: TryCreateDayInfo builds a ScheduleDayInfo only for days that
 * Includes accepts, and otherwise returns false with null.
 */
using DevExpress.XtraGantt.Internal.Scheduling;

namespace DevExpress.XtraGantt.Base.Scheduling {
	public abstract class BaseRule {
		public abstract bool Includes(long day);
		protected abstract ScheduleDayInfo CreateDayInfoCore(long day);
		public bool TryCreateDayInfo(long day, out ScheduleDayInfo dayInfo) {
			dayInfo = Includes(day) ? CreateDayInfoCore(day) : null;
			return dayInfo != null;
		}
	}
}
