/*
 * Callback raised with a schedule day that has changed.
 */
using DevExpress.XtraGantt.Base.Scheduling;

namespace DevExpress.XtraGantt.Internal.Scheduling {
	interface INotifyScheduleDayChanged {
		void OnChanged(ScheduleDay day);
	}
}
