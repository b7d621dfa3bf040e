/*
 * A time-of-day interval in ticks from midnight, holding From and excluding To, used as one
 * working period. The constructor clamps both ends to the range from zero to one day, widens an
 * empty interval to one hour, swaps reversed ends and then caches the length. The internal
 * setters, and therefore Merge, recompute that cached length. Equality compares only the two ends.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraGantt.Scheduling {
	[TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.WorkTimeTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
	public class WorkTime : IEquatable<WorkTime> {
		static long maxTicks = TimeSpan.TicksPerDay;
		static long minTicks = 0;
		long toTimeCore;
		long fromTimeCore;
		long durationCore;
		/// <summary>
		/// Whole hours, e.g. (8, 17) gives 08:00 to 17:00.
		/// </summary>
		public WorkTime(int fromHours, int toHours)
			: this(new TimeSpan(fromHours, 0, 0), new TimeSpan(toHours, 0, 0)) { }
		public WorkTime(TimeSpan fromTime, TimeSpan toTime) {
			toTimeCore = CheckTicks(toTime.Ticks);
			fromTimeCore = CheckTicks(fromTime.Ticks);
			// Equal ends become one hour: (0, 0) gives 0 to 1h, (5, 5) gives 4h to 5h, and (24,
			// 24) gives 23h to 24h.
			if (toTimeCore == fromTimeCore) {
				if (fromTimeCore == minTicks)
					toTimeCore = TimeSpan.TicksPerHour;
				else
					fromTimeCore = CheckTicks(toTimeCore - TimeSpan.TicksPerHour);
			}
			// Reversed ends are swapped, so (17, 8) gives 8h to 17h.
			if (toTimeCore < fromTimeCore) {
				long t = fromTimeCore;
				fromTimeCore = toTimeCore;
				toTimeCore = t;
			}
			this.durationCore = toTimeCore - fromTimeCore;
		}
		long CheckTicks(long ticks) {
			if (ticks < minTicks) {
				return minTicks;
			}
			if (ticks > maxTicks) {
				return maxTicks;
			}
			return ticks;
		}
		public bool Includes(TimeSpan time) {
			// The interval 8h to 17h includes 08:00 but not 17:00.
			return FromTime <= time.Ticks && ToTime > time.Ticks;
		}
		public bool Equals(WorkTime other) {
			if (other == null)
				return false;
			if (object.ReferenceEquals(other, this))
				return true;
			return other.ToTime == this.ToTime && other.FromTime == this.FromTime;
		}	
		[Browsable(false)]
		public long Duration {
			get { return durationCore; }
		}
		[Browsable(false)]
		public long ToTime {
			get { return toTimeCore; }
			internal set {
				toTimeCore = value;
				durationCore = toTimeCore - fromTimeCore;
			}
		}
		[Browsable(false)]
		public long FromTime {
			get { return fromTimeCore; }
			internal set {
				fromTimeCore = value;
				durationCore = toTimeCore - fromTimeCore;
			}
		}
		internal bool Intersects(WorkTime other) {
			// The comparison includes the endpoints, so intervals that only touch, such as 8h to
			// 12h and 12h to 17h, count as intersecting.
			if(this.ToTime < other.FromTime)
				return false;
			if (this.FromTime > other.ToTime)
				return false;
			return true;
		}
		/// <summary>
		/// Widens this interval to span both intervals without checking that they overlap, e.g. 8h
		/// to 12h merged with 10h to 17h gives 8h to 17h.
		/// </summary>
		internal void Merge(WorkTime other) {
			if (other.FromTime < this.FromTime) {
				this.FromTime = other.FromTime;
			}
			if (other.ToTime > this.ToTime) {
				this.ToTime = other.ToTime;
			}
		}
	}
}
