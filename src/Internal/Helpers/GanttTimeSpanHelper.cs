/*
 * Picks the date/time format strings for the Gantt timescale rulers, one per timescale unit, from
 * nine per-unit format objects that all share one chart view info. The top ruler uses each unit's
 * long format, except that for months it measures the long text against the month unit's width and
 * falls back to an abbreviated long format when it does not fit. The other ruler uses the plain
 * formats, with months always abbreviated. Reset forwards to every format object.
 * GanttTimeSpanHelper converts hour and minute counts to ticks.
 */
using System;

namespace DevExpress.XtraGantt.Internal.Helpers {
    public class GanttDateTimeFormatHelper {
        /// <summary>
        /// Every format object gets the same view info, so width measurements and later resets all
        /// refer to one chart.
        /// </summary>
        public GanttDateTimeFormatHelper(XtraGantt.ViewInfo.GanttChartViewInfo viewInfo) {
            this.ViewInfo = viewInfo;
            this.MillisecondFormat = new GanttMillisecondDisplayFormat(this.ViewInfo);
            this.SecondFormat = new GanttSecondDisplayFormat(this.ViewInfo);
            this.MinuteFormat = new GanttMinuteDisplayFormat(this.ViewInfo);
            this.HourFormat = new GanttHourDisplayFormat(this.ViewInfo);
            this.DayFormat = new GanttDayDisplayFormat(this.ViewInfo);
            this.MonthFormat = new GanttMonthDisplayFormat(this.ViewInfo);
            this.QuarterFormat = new GanttQuarterDisplayFormat(this.ViewInfo);
            this.HalfFormat = new GanttHalfDisplayFormat(this.ViewInfo);
            this.YearFormat = new GanttYearDisplayFormat(this.ViewInfo);
        }
        public GanttMillisecondDisplayFormat MillisecondFormat { get; private set; }
        public GanttSecondDisplayFormat SecondFormat { get; private set; }
        public GanttMinuteDisplayFormat MinuteFormat { get; private set; }
        public GanttHourDisplayFormat HourFormat { get; private set; }
        public GanttDayDisplayFormat DayFormat { get; private set; }
        public GanttMonthDisplayFormat MonthFormat { get; private set; }
        public GanttQuarterDisplayFormat QuarterFormat { get; private set; }
        public GanttHalfDisplayFormat HalfFormat { get; private set; }
        public GanttYearDisplayFormat YearFormat { get; private set; }
        public XtraGantt.ViewInfo.GanttChartViewInfo ViewInfo { get; private set; }
        public void Reset() {
            this.MillisecondFormat.Reset();
            this.SecondFormat.Reset();
            this.MinuteFormat.Reset();
            this.HourFormat.Reset();
            this.DayFormat.Reset();
            this.MonthFormat.Reset();
            this.QuarterFormat.Reset();
            this.HalfFormat.Reset();
            this.YearFormat.Reset();
        }
        /// <summary>
        /// The long month text is measured with the given cache and the header skin element's
        /// content margins are added. Example: a text width of 80 plus margins of 10 gives 90; if
        /// the month unit is 100 wide the long format is returned, and if it is 85 wide the
        /// abbreviated long format is returned. A width equal to the unit width still counts as
        /// fitting.
        /// </summary>
        public string GetBestMonthUnitDisplayFormat(DevExpress.Utils.Drawing.GraphicsCache cache) {
            int headerSkinElementMarginWidth = this.ViewInfo.GetHeaderSkinElement().ContentMargins.Width;
            int monthTextWidthWithMargin = this.MonthFormat.GetLongFormatWidth(cache) + headerSkinElementMarginWidth;
            bool isTimescaleUnitEnough = monthTextWidthWithMargin <= this.ViewInfo.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Month);
            if(!isTimescaleUnitEnough)
                return this.MonthFormat.AbbreviatedLongFormat;
            return this.MonthFormat.LongFormat;
        }
        protected internal string GetTopRulerDisplayFormat(DevExpress.Utils.Drawing.GraphicsCache cache, GanttTimescaleUnit unit) {
            // Week shares the day format. Only Month depends on the cache. Any unit not listed
            // here throws NotImplementedException.
            switch(unit) {
                case GanttTimescaleUnit.Millisecond:
                    return this.MillisecondFormat.LongFormat;
                case GanttTimescaleUnit.Second:
                    return this.SecondFormat.LongFormat;
                case GanttTimescaleUnit.Minute:
                    return this.MinuteFormat.LongFormat;
                case GanttTimescaleUnit.Hour:
                    return this.HourFormat.LongFormat;
                case GanttTimescaleUnit.Day:
                case GanttTimescaleUnit.Week:
                    return this.DayFormat.LongFormat;
                case GanttTimescaleUnit.Month:
                    return this.GetBestMonthUnitDisplayFormat(cache);
                case GanttTimescaleUnit.Quarter:
                    return this.QuarterFormat.LongFormat;
                case GanttTimescaleUnit.HalfYear:
                    return this.HalfFormat.LongFormat;
                case GanttTimescaleUnit.Year:
                    return this.YearFormat.LongFormat;
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Needs no graphics cache because months always use the abbreviated format on this ruler.
        /// Week again maps to the day format, and unlisted units throw.
        /// </summary>
        protected internal string GetRulerDisplayFormat(GanttTimescaleUnit unit) {
            switch(unit) {
                case GanttTimescaleUnit.Millisecond:
                    return this.MillisecondFormat.Format;
                case GanttTimescaleUnit.Second:
                    return this.SecondFormat.Format;
                case GanttTimescaleUnit.Minute:
                    return this.MinuteFormat.Format;
                case GanttTimescaleUnit.Hour:
                    return this.HourFormat.Format;
                case GanttTimescaleUnit.Day:
                case GanttTimescaleUnit.Week:
                    return this.DayFormat.Format;
                case GanttTimescaleUnit.Month:
                    return this.MonthFormat.AbbreviatedFormat;
                case GanttTimescaleUnit.Quarter:
                    return this.QuarterFormat.Format;
                case GanttTimescaleUnit.HalfYear:
                    return this.HalfFormat.Format;
                case GanttTimescaleUnit.Year:
                    return this.YearFormat.Format;
                default:
                    throw new NotImplementedException();
            }
        }
    }


    public static class GanttTimeSpanHelper {
        public static long TimeSpanToTicks(TimeSpan span) {
            return span.Ticks;
        }
        public static long HoursToTicks(int hours) {
            // The int is promoted to long before multiplying, so large hour counts do not overflow
            // int. Example: 2 hours gives 2 × 36,000,000,000 = 72,000,000,000 ticks.
            return hours * TimeSpan.TicksPerHour;
        }
        public static long MinutesToTicks(int minutes) {
            // One minute is 600,000,000 ticks, so 3 minutes gives 1,800,000,000 ticks, which is
            // already past int's range and is held safely in the long result.
            return minutes * TimeSpan.TicksPerMinute;
        }
        /// <summary>
        /// Returns TimeSpan.TicksPerDay, which is 864,000,000,000.
        /// </summary>
        public static long TicksPerDay { get { return TimeSpan.TicksPerDay; } } 
    }
}
