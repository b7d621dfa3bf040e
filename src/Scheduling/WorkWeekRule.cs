/*
 * Defines a work week for Gantt scheduling as working times indexed by DayOfWeek. A default week,
 * with Sunday and Saturday off and 8:00–12:00 plus 13:00–17:00 on weekdays, sits beside an
 * override array that keeps only the days that differ from it. Scheduling maps a day number to a
 * weekday and uses the override when one exists, otherwise the default. Each change is forwarded
 * to the GanttControl when there is one, and the ICollection view exposes only the overridden
 * days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGantt.Base.Scheduling;

namespace DevExpress.XtraGantt.Scheduling {
	[TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.WorkDayOfWeekTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
	public class WorkDayOfWeek : ScheduleDay {
		/// <summary>
		/// A non-working day adds no times; a working day gets the two default shifts.
		/// </summary>
		public WorkDayOfWeek(DayOfWeek dayOfWeek, bool nonWorkDay = false) {
			if(!nonWorkDay) WorkTimes.AddRangeInternal(new[] { new WorkTime(new TimeSpan(8, 0, 00), new TimeSpan(12, 0, 00)),
															 new WorkTime(new TimeSpan(13, 0, 00), new TimeSpan(17, 0, 00))});
			DayOfWeek = dayOfWeek;
		}

		public WorkDayOfWeek(DayOfWeek dayOfWeek, IEnumerable<WorkTime> workTimes)
			: base(workTimes) {
			DayOfWeek = dayOfWeek;
		}
		public WorkDayOfWeek(DayOfWeek dayOfWeek, params WorkTime[] workTimes)
			: base(workTimes) {
			DayOfWeek = dayOfWeek;
		}
		public DayOfWeek DayOfWeek { get; }
	}
	public class WorkWeekRule : BaseRule, Internal.Scheduling.INotifyScheduleDayChanged, ICollection {
		readonly GanttControl ganttControl;
		public WorkWeekRule()
			: this(null) {
		}
		/// <summary>
		/// Indexed by (int)DayOfWeek, from Sunday = 0 to Saturday = 6. A null slot means the
		/// default applies.
		/// </summary>
		readonly WorkDayOfWeek[] workWeek = new WorkDayOfWeek[7];
		readonly WorkDayOfWeek[] defaultWorkWeek = new WorkDayOfWeek[7];
		public WorkWeekRule(GanttControl ganttControl) {
			// Replaces the initializer's empty array, so CreateWorkWeek must return seven days in
			// DayOfWeek order.
			defaultWorkWeek = CreateWorkWeek();
			this.ganttControl = ganttControl;
		}
		protected virtual WorkDayOfWeek[] CreateWorkWeek() {
			return new[] {
				new WorkDayOfWeek(DayOfWeek.Sunday, true),
				new WorkDayOfWeek(DayOfWeek.Monday),
				new WorkDayOfWeek(DayOfWeek.Tuesday),
				new WorkDayOfWeek(DayOfWeek.Wednesday),
				new WorkDayOfWeek(DayOfWeek.Thursday),
				new WorkDayOfWeek(DayOfWeek.Friday),
				new WorkDayOfWeek(DayOfWeek.Saturday, true)
			};
		}
		public void Add(WorkDayOfWeek day) {
			AddCore(day.DayOfWeek, day);
		}
		public void AddRange(WorkDayOfWeek[] days) {
			for(var i = 0; i < days.Length; i++) {
				var day = days[i];
				AddCore(day.DayOfWeek, day);
			}
		}
		/// <summary>
		/// A day whose times equal the default is stored as null, so it is not counted as an
		/// override, yet it is still owned and still triggers a change notification. Any earlier
		/// override for that weekday is replaced.
		/// </summary>
		protected WorkDayOfWeek AddCore(DayOfWeek dayOfWeek, WorkDayOfWeek day) {
			workWeek[(int)dayOfWeek] = IsDefaultWorkTime(dayOfWeek, day.WorkTimes) ? null : day;
			day.SetOwner(this);
			OnWorkWeekRuleChanged(day);
			return day;
		}
		public WorkDayOfWeek Add(DayOfWeek dayOfWeek, IEnumerable<WorkTime> workTimes) {
			return AddCore(dayOfWeek, new WorkDayOfWeek(dayOfWeek, workTimes));
		}
		public WorkDayOfWeek Add(DayOfWeek dayOfWeek, params WorkTime[] workTimes) {
			return AddCore(dayOfWeek, new WorkDayOfWeek(dayOfWeek, workTimes));
		}
		public WorkDayOfWeek AddWorkDay(DayOfWeek dayOfWeek) {
			return AddCore(dayOfWeek, new WorkDayOfWeek(dayOfWeek, false));
		}
		public WorkDayOfWeek AddNonWorkDay(DayOfWeek dayOfWeek) {
			return AddCore(dayOfWeek, new WorkDayOfWeek(dayOfWeek, true));
		}
		/// <summary>
		/// Returns null for a day that uses the default rather than returning the default day.
		/// </summary>
		public WorkDayOfWeek this[DayOfWeek index] {
			get {
				return workWeek[(int)index];
			}
		}
		protected internal WorkDayOfWeek[] WorkWeek {
			get {
				return workWeek;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public WorkTimeCollection GetDefaultWorkTime(DayOfWeek index) {
			return defaultWorkWeek[(int)index].WorkTimes;
		}
		public override bool Includes(long day) {
			return true;
		}
		/// <summary>
		/// Maps day numbers to weekday slots through (day + 1) % 7. For example, day 0 gives index
		/// 1 (Monday), day 5 gives 6 (Saturday) and day 6 gives 0 (Sunday).
		/// </summary>
		protected override Internal.Scheduling.ScheduleDayInfo CreateDayInfoCore(long day) {
			return new Internal.Scheduling.ScheduleDayInfo(day, GetActualWorkTime((int)((day + 1) % 7)));
		}
		WorkTimeCollection GetActualWorkTime(int index) {
			if(workWeek[index] != null)
				return workWeek[index].WorkTimes;
			else
				return defaultWorkWeek[index].WorkTimes;
		}
		void Internal.Scheduling.INotifyScheduleDayChanged.OnChanged(ScheduleDay day) {
			OnWorkWeekRuleChanged((WorkDayOfWeek)day);
		}
		protected virtual void OnWorkWeekRuleChanged(WorkDayOfWeek day) {
			ganttControl?.OnWorkWeekRuleChanged(day);
		}
		/// <summary>
		/// Null counts as default. Times are compared pairwise in order, so identical times listed
		/// in a different order count as different.
		/// </summary>
		bool IsDefaultWorkTime(DayOfWeek dayOfWeek, WorkTimeCollection actual) {
			if(actual == null)
				return true;
			var def = GetDefaultWorkTime(dayOfWeek);
			if(def.Count != actual.Count) return false;
			for(int i = 0; i < def.Count; i++) {
				if(!def[i].Equals(actual[i]))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Only a week with at least one override needs serializing.
		/// </summary>
		internal bool ShouldSerialize() {
			return workWeek.Any(day => day != null);
		}
		/// <summary>
		/// Writes the overridden days in weekday order, starting at index.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) {
			foreach(var day in workWeek.Where(dayOfWeek => dayOfWeek != null)) {
				array.SetValue(day, index++);
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			foreach(var day in workWeek.Where(dayOfWeek => dayOfWeek != null)) {
				yield return day;
			}
		}
		/// <summary>
		/// Ranges from 0 to 7 and counts only overrides.
		/// </summary>
		int ICollection.Count {
			get { return workWeek.Count(dayOfWeek => dayOfWeek != null); }
		}
		object ICollection.SyncRoot {
			get { return this; }
		}
		bool ICollection.IsSynchronized {
			get { return false; }
		}
	}
}
