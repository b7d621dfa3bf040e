using System;
using DevExpress.XtraGantt.Base.Scheduling;

namespace DevExpress.XtraGantt.Scheduling {
	public class WorkTimeCollection : CollectionBase<WorkTime> {
		/// <summary>
		/// Keeps the list sorted by FromTime and merges every item the new one overlaps. An item
		/// rejected by CheckItem is not added, and the method returns false.
		/// </summary>
		protected override bool AddCore(WorkTime item) {
			if(!CheckItem(item))
				return false;
			int index = 0;
			// Inserts before the first item that does not end before the new start. Merging
			// therefore only has to look at the items that follow.
			while(index < Count && InnerList[index].ToTime < item.FromTime)
				index++;
			InnerList.Insert(index, item);
			while(index + 1 < Count && item.Intersects(InnerList[index + 1])) {
				item.Merge(InnerList[index + 1]);
				InnerList.RemoveAt(index + 1);
			}
			return true;
		}
		public bool IsNonWorkDay {
			get { return Count == 0; }
		}
		public long Duration {
			get { return GetDurationFrom(0); }
		}
		public long GetDurationFrom(long time) {
			long duration = 0;
			foreach(WorkTime item in InnerList)
				duration += Math.Max(0, item.ToTime - Math.Max(item.FromTime, time));
			return duration;
		}
		public long GetDurationTo(long time) {
			return Duration - GetDurationFrom(time);
		}
		public long GetTimeForward(long workTime) {
			foreach(WorkTime item in InnerList) {
				if(workTime <= item.Duration)
					return item.FromTime + workTime;
				workTime -= item.Duration;
			}
			// A request longer than the day's total work time lands at the end of the day.
			return TimeSpan.TicksPerDay;
		}
		public long GetTimeBackward(long workTime) {
			for(int i = Count - 1; i >= 0; i--) {
				WorkTime item = InnerList[i];
				if(workTime <= item.Duration)
					return item.ToTime - workTime;
				workTime -= item.Duration;
			}
			// A request longer than the day's total work time lands at the start of the day.
			return 0;
		}
		public bool CheckNonWorkTime(long time) {
			foreach(WorkTime item in InnerList) {
				// Both bounds are inclusive, so a time exactly at a start or end counts as work
				// time.
				if(item.FromTime <= time && time <= item.ToTime)
					return false;
			}
			return true;
		}
		public bool CheckNonWorkTime(long fromTime, long toTime) {
			// With 8–12 and 13–17, GetDurationFrom gives 6h at 10:00 and 4h at 12:30. Those
			// differ, so 10:00–12:30 contains work time.
			return GetDurationFrom(fromTime) == GetDurationFrom(toTime);
		}
	}
}
