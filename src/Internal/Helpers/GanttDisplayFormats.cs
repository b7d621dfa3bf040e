/*
 * Date format strings for each timescale unit, each in a short and a long form. A format is read
 * from the localizer on first use and falls back to a built-in default when the localized string
 * is null or empty. The result is cached until Reset. The month format adds abbreviated forms and
 * the widest pixel width of its long form across the twelve months, measured once with the ruler
 * font. The quarter and half-year defaults are composite patterns with numbered placeholders
 * rather than DateTime patterns.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Internal.Helpers {
	public abstract class GanttDisplayFormat {
		readonly GanttStringId formatId, longFormatId;
		readonly string defaultFormat, defaultLongFormat;
		/// <summary>
		/// Lazy caches; null means the string has not been resolved yet.
		/// </summary>
		string format, longFormat;
		protected GanttDisplayFormat(GanttChartViewInfo viewInfo, GanttStringId formatId, string defaultFormat, GanttStringId longFormatId, string defaultLongFormat) {
			ViewInfo = viewInfo;
			this.formatId = formatId;
			this.defaultFormat = defaultFormat;
			this.longFormatId = longFormatId;
			this.defaultLongFormat = defaultLongFormat;
		}
		protected GanttChartViewInfo ViewInfo { get; }
		public string Format { get { return format ?? (format = GetFormat(formatId, defaultFormat)); } }
		public string LongFormat { get { return longFormat ?? (longFormat = GetFormat(longFormatId, defaultLongFormat)); } }
		public virtual void Reset() {
			// Clearing the caches makes the next read pick up changed localization.
			format = longFormat = null;
		}
		protected static string GetFormat(GanttStringId id, string defaultFormat) {
			string res = GanttLocalizer.GetString(id);
			// An empty localized string counts as missing, so the default is used instead.
			return string.IsNullOrEmpty(res) ? defaultFormat : res;
		}
	}
	public class GanttMillisecondDisplayFormat : GanttDisplayFormat {
		public GanttMillisecondDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.MillisecondFormat, "fff", GanttStringId.LongMillisecondFormat, "HH:mm:ss.fff") { }
	}
	public class GanttSecondDisplayFormat : GanttDisplayFormat {
		public GanttSecondDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.SecondFormat, "ss", GanttStringId.LongSecondFormat, "T") { }
	}
	public class GanttMinuteDisplayFormat : GanttDisplayFormat {
		public GanttMinuteDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.MinuteFormat, "mm", GanttStringId.LongMinuteFormat, "g") { }
	}
	public class GanttHourDisplayFormat : GanttDisplayFormat {
		public GanttHourDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.HourFormat, "%H", GanttStringId.LongHourFormat, "g") { }
	}
	public class GanttDayDisplayFormat : GanttDisplayFormat {
		public GanttDayDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.DayFormat, "%d", GanttStringId.LongDayFormat, "D") { }
	}
	public class GanttMonthDisplayFormat : GanttDisplayFormat {
		string abbreviatedFormat, abbreviatedLongFormat;
		/// <summary>
		/// -1 marks the width as not measured yet; a measured width is never negative.
		/// </summary>
		int longFormatWidth = -1;
		public GanttMonthDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.MonthFormat, "MMMM", GanttStringId.LongMonthFormat, "Y") { }
		public string AbbreviatedFormat { get { return abbreviatedFormat ?? (abbreviatedFormat = GetFormat(GanttStringId.ShortMonthFormat, "MMM")); } }
		public string AbbreviatedLongFormat { get { return abbreviatedLongFormat ?? (abbreviatedLongFormat = GetFormat(GanttStringId.MonthYearFormat, "MMM yyyy")); } }
		public int GetLongFormatWidth(GraphicsCache cache) {
			if(longFormatWidth < 0) {
				Font font = ViewInfo.GanttViewInfo.PaintAppearance.ChartTimescaleRuler.GetFont();
				// Every month is measured because month names differ in length, and the largest
				// rounded-up width is kept. Starting from -1 is safe because Max replaces it with
				// the first measured width.
				for(int month = 1; month <= 12; month++)
					longFormatWidth = Math.Max(longFormatWidth, Size.Ceiling(cache.Graphics.MeasureString(new DateTime(2000, month, 1).ToString(LongFormat), font)).Width);
			}
			return longFormatWidth;
		}
		public override void Reset() {
			base.Reset();
			abbreviatedFormat = abbreviatedLongFormat = null;
			// The cached width depends on LongFormat, so it is reset together with the formats.
			longFormatWidth = -1;
		}
	}
	public class GanttQuarterDisplayFormat : GanttDisplayFormat {
		/// <summary>
		/// The defaults are composite format strings with numbered placeholders, not DateTime
		/// patterns.
		/// </summary>
		public GanttQuarterDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.QuarterFormat, "Q{0}", GanttStringId.LongQuarterFormat, "Qtr {0}, {1}") { }
	}
	public class GanttHalfDisplayFormat : GanttDisplayFormat {
		public GanttHalfDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.HalfYearFormat, "H{0}", GanttStringId.LongHalfYearFormat, "Half {0}, {1}") { }
	}
	public class GanttYearDisplayFormat : GanttDisplayFormat {
		/// <summary>
		/// The short and long forms share one id and one default, so both yield the same text.
		/// </summary>
		public GanttYearDisplayFormat(GanttChartViewInfo viewInfo) : base(viewInfo, GanttStringId.YearFormat, "yyyy", GanttStringId.YearFormat, "yyyy") { }
	}
}
