/*
 * Holds one day's work intervals and passes any change in them on to an owner. The constructor
 * builds the collection through the overridable CreateWorkTimes and registers itself as its
 * listener. Each change notification then calls OnWorkTimesChanged, which tells the owner set
 * through SetOwner and ignores which kind of change it was.
 */
using DevExpress.Utils;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Scheduling;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraGantt.Base.Scheduling {
	public class ScheduleDay : INotifyCollectionChanged<WorkTime> {
		INotifyScheduleDayChanged owner;
		public ScheduleDay() {
			WorkTimes = CreateWorkTimes();
			// The listener is registered before any items are added, but the other constructors
			// add theirs with AddRangeInternal, which does not notify, so the initial work times
			// never reach an owner.
			WorkTimes.SetListener(this);
		}
		public ScheduleDay(IEnumerable<WorkTime> workTimes)
			: this() {
			WorkTimes.AddRangeInternal(workTimes);
		}
		public ScheduleDay(params WorkTime[] workTimes)
			: this() {
			WorkTimes.AddRangeInternal(workTimes);
		}
		protected virtual WorkTimeCollection CreateWorkTimes() {
			return new WorkTimeCollection();
		}
		protected virtual void OnWorkTimesChanged(CollectionChangedAction action) {
			// Without an owner, changes go nowhere.
			if(owner != null)
				owner.OnChanged(this);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WorkTimeCollection WorkTimes {
			get;
			private set;
		}
		public bool IsNonWorkDay {
			get { return WorkTimes.IsNonWorkDay; }
		}
		public object Tag { get; set; }
		/// <summary>
		/// Follows the designer convention: Tag is serialized only when it is non-null, and
		/// resetting it sets it to null.
		/// </summary>
		bool ShouldSerializeTag() { return Tag != null; }
		void ResetTag() { Tag = null; }
		void INotifyCollectionChanged<WorkTime>.OnCollectionChanged(CollectionChangedAction action, WorkTime workTime) {
			OnWorkTimesChanged(action);
		}
		internal void SetOwner(INotifyScheduleDayChanged owner) {
			this.owner = owner;
		}
	}
}
