/*
 * Defines a range of whole days that has its own work times. A day number matches when it lies
 * between StartDate and FinishDate. Any edit to WorkTimes is reported to the owning GanttControl
 * as a change of the whole rule.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGantt.Internal.Helpers;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt.Base.Scheduling {
	public class ExceptionRule : BaseRule, INotifyCollectionChanged<WorkTime> {
		/// <summary>
		/// Both dates are cut to midnight, so a range starting at 10:00 still covers that whole
		/// day. The listener is attached only after the initial fill, so those adds are not
		/// reported to this rule.
		/// </summary>
		public ExceptionRule(DateTime startDate, DateTime finishDate, params WorkTime[] workTimes) {
			StartDate = startDate.Date;
			FinishDate = finishDate.Date;
			WorkTimes = new WorkTimeCollection();
			WorkTimes.AddRangeInternal(workTimes);
			WorkTimes.SetListener(this);
		}
		public ExceptionRule(DateTime date, params WorkTime[] workTimes)
			: this(date, date, workTimes) {
		}
		public DateTime StartDate { get; }
		public DateTime FinishDate { get; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WorkTimeCollection WorkTimes { get; }
		internal GanttControl Owner { get; set; }
		/// <summary>
		/// Inclusive on both ends, so a rule built from one date covers exactly one day number.
		/// </summary>
		public override bool Includes(long day) {
			return day >= GanttDateTimeHelper.DateTimeToDay(StartDate) && day <= GanttDateTimeHelper.DateTimeToDay(FinishDate);
		}
		protected override ScheduleDayInfo CreateDayInfoCore(long day) {
			return new ScheduleDayInfo(day, WorkTimes);
		}
		/// <summary>
		/// Every collection action is reported as Changed for this rule. Nothing is forwarded until
		/// a collection sets Owner.
		/// </summary>
		void INotifyCollectionChanged<WorkTime>.OnCollectionChanged(CollectionChangedAction action, WorkTime workTime) {
			Owner?.OnExceptionRuleCollectionChanged(CollectionChangedAction.Changed, this);
		}
	}
}
