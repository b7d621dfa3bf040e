/*
 * Answers work-calendar questions for dates: whether a moment, day or range falls in non-working
 * time, how much working time lies between two dates, and which date lies a given working duration
 * before or after another. Every query converts the date to a day number and asks that day's
 * ScheduleDayInfo. That info is built once from the last matching exception rule, or else from the
 * work-week rule, and kept in a cache for the life of the calculator.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.XtraGantt.Internal.Helpers;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
namespace DevExpress.XtraGantt.Scheduling {
	public class ScheduleCalculator {
		private WorkWeekRule workWeekRuleCore;
		private ExceptionRuleCollection exceptionsCore;
		/// <summary>
		/// Keyed by day number. Entries are added on first use and never removed.
		/// </summary>
		private Dictionary<long, ScheduleDayInfo> dayInfoCache = new Dictionary<long, ScheduleDayInfo>(20000);
		public ScheduleCalculator(WorkWeekRule workWeekRule, ExceptionRuleCollection exceptions) {
			this.workWeekRuleCore = workWeekRule;
			this.exceptionsCore = exceptions;
		}
		public bool CheckNonWorkDay(DateTime date) {
			long day = GanttDateTimeHelper.DateTimeToDay(date);
			return GetOrCreateDayInfo(day).IsNonWorkDay;
		}
		public bool CheckNonWorkDay(DateTime startDate, DateTime finishDate) {
			long startTicks = startDate.Ticks;
			long finishTicks = finishDate.Ticks;
			// A zero-length range only asks whether its day is a non-working day.
			if (startTicks == finishTicks) {
				return GetOrCreateDayInfo(GanttDateTimeHelper.DateTimeToDay(startDate)).IsNonWorkDay;
			}
			else {
				long startDay, finishDay;
				long startTime, finishTime;
				startDay = GanttDateTimeHelper.DateTimeToDayEx(startDate, out startTime);
				finishDay = GanttDateTimeHelper.DateTimeToDayEx(finishDate, out finishTime);
				// A finish exactly at midnight is taken as the end of the previous day, e.g. Mon
				// 09:00 to Tue 00:00 becomes Mon 09:00 to Mon 24:00 and is checked as a single
				// day.
				if (finishTime == 0) {
					--finishDay;
					finishTime = TimeSpan.TicksPerDay;
				}
				if (startDay == finishDay) {
					return GetOrCreateDayInfo(startDay).CheckNonWorkTime(startTime, finishTime);
				}
				// Across several days, the range counts as non-working only if every day from
				// start to finish is a non-working day. The hours within the first and last days
				// are not examined.
				for (long day = startDay; day <= finishDay; ++day) {
					if (!GetOrCreateDayInfo(day).IsNonWorkDay) {
						return false;
					}
				}
				return true;
			}
		}
		public bool CheckNonWorkTime(DateTime date) {
			long day = GanttDateTimeHelper.DateTimeToDay(date);
			return GetOrCreateDayInfo(day).CheckNonWorkTime(date.TimeOfDay.Ticks);
		}
		public bool CheckNonWorkTime(DateTime date, TimeSpan startTime, TimeSpan endTime) {
			return CheckNonWorkTimeCore(GanttDateTimeHelper.DateTimeToDay(date), startTime, endTime);
		}
		private bool CheckNonWorkTimeCore(long day, TimeSpan startTime, TimeSpan endTime) {
			return GetOrCreateDayInfo(day).CheckNonWorkTime(startTime.Ticks, endTime.Ticks);
		}
		private ScheduleDayInfo GetOrCreateDayInfo(long day) {
			ScheduleDayInfo dayInfo;
			if (dayInfoCache.TryGetValue(day, out dayInfo)) {
				return dayInfo;
			}
			else {
				dayInfo = CreateDayInfoCore(day);
				dayInfoCache.Add(day, dayInfo);
				return dayInfo;
			}
		}
		private ScheduleDayInfo CreateDayInfoCore(long day) {
			ScheduleDayInfo dayInfo;
			if (exceptionsCore != null) {
				// Exceptions are scanned from last to first, so a later rule wins over an earlier
				// one for the same day, and the work-week rule is the fallback.
				for (int i = exceptionsCore.Count - 1; i >= 0; i--) {
					ExceptionRule exception = exceptionsCore[i];
					if (exception.TryCreateDayInfo(day, out dayInfo)) {
						return dayInfo;
					}
				}
			}
			workWeekRuleCore.TryCreateDayInfo(day, out dayInfo);
			return dayInfo;
		}
		/// <summary>
		/// Returns null when either end is missing. On one day, the result is
		/// GetDurationFrom(start) minus GetDurationFrom(finish). Across days, it adds
		/// GetDurationFrom on the start day, each full day's WorkTime in between, and GetDurationTo
		/// on the finish day, e.g. 4h + 8h + 3h = 15h for Mon to Wed with 8h days.
		/// </summary>
		public TimeSpan? CalcDuration(DateTime? startDate, DateTime? finishDate) {
			if (!startDate.HasValue || !finishDate.HasValue) {
				return null;
			}
			long startTime, finishTime;
			long duration = 0;
			long startDay = GanttDateTimeHelper.DateTimeToDayEx(startDate.Value, out startTime);
			long finishDay = GanttDateTimeHelper.DateTimeToDayEx(finishDate.Value, out finishTime);
			if (startDay == finishDay) {
				duration += GetOrCreateDayInfo(startDay).GetDurationFrom(startTime);
				duration -= GetOrCreateDayInfo(finishDay).GetDurationFrom(finishTime);
			}
			else {
				for (long day = startDay + 1; day < finishDay; ++day) {
					duration += GetOrCreateDayInfo(day).WorkTime;
				}
				duration += GetOrCreateDayInfo(startDay).GetDurationFrom(startTime);
				duration += GetOrCreateDayInfo(finishDay).GetDurationTo(finishTime);
			}
			return new TimeSpan(duration);
		}
		public DateTime? CalcStartDate(DateTime? finishDate, TimeSpan? duration) {
			if (!finishDate.HasValue || !duration.HasValue) {
				return null;
			}
			return CalcDateBackward(finishDate.Value, duration.Value);
		}
		internal DateTime CalcDateBackward(DateTime finishDate, TimeSpan duration) {
			long durationTicks = duration.Ticks;
			// A zero duration and a negative day number both return the finish unchanged.
			if (durationTicks == 0)
				return finishDate;
			long finishTime;
			long finishDay = GanttDateTimeHelper.DateTimeToDayEx(finishDate, out finishTime);
			if (finishDay < 0)
				return finishDate;
			ScheduleDayInfo dayInfo = GetOrCreateDayInfo(finishDay);
			finishTime = dayInfo.GetDurationTo(finishTime);
			// Steps back whole days until the remaining duration fits. Example with 8h days, 3h of
			// work before the finish on Wed, and 10h asked: 10 > 3, so it moves to Tue with 7 left
			// and 8 available. The loop stops, and 8 - 8 + 7 = 7 goes to GetTimeBackward. Because
			// the test is strict, a duration equal to the time available stays on the same day.
			while (durationTicks > finishTime) {
				dayInfo = GetOrCreateDayInfo(--finishDay);
				durationTicks -= finishTime;
				finishTime = dayInfo.WorkTime;
			}
			return GanttDateTimeHelper.TicksToDateTime(GanttDateTimeHelper.DayToTisks(finishDay) + dayInfo.GetTimeBackward(dayInfo.WorkTime - finishTime + durationTicks));
		}
		public DateTime? CalcFinishDate(DateTime? startDate, TimeSpan? duration) {
			if (!startDate.HasValue || !duration.HasValue) {
				return null;
			}
			return CalcDateForward(startDate.Value, duration.Value);
		}
		internal DateTime CalcDateForward(DateTime startDate, TimeSpan duration) {
			long durationTicks = duration.Ticks;
			// A zero duration returns the start unchanged.
			if (durationTicks == 0)
				return startDate;
			long startTime;
			long startDay = GanttDateTimeHelper.DateTimeToDayEx(startDate, out startTime);
			ScheduleDayInfo dayInfo = GetOrCreateDayInfo(startDay);
			startTime = dayInfo.GetDurationFrom(startTime);
			// Mirrors CalcDateBackward going forward. Example with 8h days, 4h left after the
			// start on Mon, and 6h asked: it moves to Tue with 2 remaining, and 8 - 8 + 2 = 2 goes
			// to GetTimeForward.
			while (durationTicks > startTime) {
				dayInfo = GetOrCreateDayInfo(++startDay);
				durationTicks -= startTime;
				startTime = dayInfo.WorkTime;
			}
			return GanttDateTimeHelper.TicksToDateTime(GanttDateTimeHelper.DayToTisks(startDay) + dayInfo.GetTimeForward(dayInfo.WorkTime - startTime + durationTicks));
		}
	}
}
