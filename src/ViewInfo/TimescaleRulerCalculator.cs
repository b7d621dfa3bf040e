/*
 * Builds the timescale header rulers. EnsureRulers decides which rulers exist: the main ruler from
 * the main ruler options, plus coarser ones up to TimescaleRulerCount. Calc divides the header
 * band into equal rows, with the main ruler at the bottom, and fills each ruler with columns
 * aligned to unit boundaries across the visible span. Positions come from GanttChartViewInfo's
 * date-to-position mapping, so Calc must run after that view info has set its range and offset.
 */
using System;
using System.Drawing;
using System.Globalization;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.Internal.Helpers;

namespace DevExpress.XtraGantt.ViewInfo {
	public class TimescaleRulerCalculator {
		const long TicksPerMonth = 26297460000000L;
		/// <summary>
		/// The table is indexed by (int)GanttTimescaleUnit. Entries from Month upward are multiples
		/// of TicksPerMonth; they size zoom levels and ruler choices, while those rulers' column
		/// edges follow calendar months.
		/// </summary>
		static readonly long[] unitTicks = { TimeSpan.TicksPerMillisecond, TimeSpan.TicksPerSecond, TimeSpan.TicksPerMinute, TimeSpan.TicksPerHour, TimeSpan.TicksPerDay, 7 * TimeSpan.TicksPerDay, TicksPerMonth, 3 * TicksPerMonth, 6 * TicksPerMonth, 12 * TicksPerMonth };
		readonly GanttDateTimeFormatHelper formatHelper;
		internal static long GetUnitTicks(GanttTimescaleUnit unit) {
			return unitTicks[(int)unit];
		}
		public TimescaleRulerCalculator(GanttChartViewInfo viewInfo) {
			ViewInfo = viewInfo;
			formatHelper = new GanttDateTimeFormatHelper(viewInfo);
		}
		public GanttChartViewInfo ViewInfo { get; }
		GanttControl Control { get { return ViewInfo.GanttControl; } }
		protected internal virtual DateTime GetStartVisibleDate() {
			return ViewInfo.GetDateByPosition(ViewInfo.ContentBounds.Left);
		}
		protected internal virtual DateTime GetFinishVisibleDate() {
			return ViewInfo.GetDateByPosition(ViewInfo.ContentBounds.Right);
		}
		/// <summary>
		/// Returns the pixel width of one unit at the current zoom.
		/// </summary>
		public double GetTimescaleUnitWidth(GanttTimescaleUnit unit) {
			DateTime start = ViewInfo.StartDate;
			return ViewInfo.GetPositionByDate(start.AddTicks(unitTicks[(int)unit])) - ViewInfo.GetPositionByDate(start);
		}
		public void ResetMaskCache() {
			formatHelper.Reset();
		}
		/// <summary>
		/// Shifts the offset so date lands on the left edge. The clamp in CalcViewInfo may stop it
		/// short near either end.
		/// </summary>
		public void SetStartVisibleDate(DateTime date) {
			ViewInfo.SetContentOffsetInternal(ViewInfo.ContentOffset + ViewInfo.ContentBounds.Left - ViewInfo.GetPositionByDate(date));
			ViewInfo.GanttViewInfo.UpdateChart();
		}
		public int CalcRulersHeight(GraphicsCache cache) {
			EnsureRulers();
			int height = Control.TimescaleRulerHeight;
			// A height of 0 or less selects automatic sizing: font height plus skin margins plus 6
			// scaled pixels per ruler. The result is multiplied by the ruler count.
			if(height <= 0)
				height = ViewInfo.GanttViewInfo.PaintAppearance.ChartTimescaleRuler.GetFont().Height + ViewInfo.GetHeaderSkinElement().ContentMargins.Height + Control.ScaleDPI.ScaleVertical(6);
			return height * ViewInfo.Rulers.Count;
		}
		void EnsureRulers() {
			GanttControlOptionsMainTimeRuler options = Control.OptionsMainTimeRuler;
			GanttTimescaleRulerCollection rulers = ViewInfo.Rulers;
			// The rulers are rebuilt, and RequestTimescaleRulers raised, only when the unit, count
			// or ruler count changes.
			string key = options.Unit + "," + options.Count + "," + Control.TimescaleRulerCount;
			if(rulers.Key == key)
				return;
			rulers.Clear();
			rulers.Key = key;
			GanttTimescaleUnit unit = options.Unit;
			rulers.Add(new GanttTimescaleRuler(unit, options.Count));
			long size = unitTicks[(int)unit] * options.Count;
			// A coarser unit is added only if one of it is longer than the previous ruler's span.
			// For example, Hour×12 adds Day, then Week. Day×10 skips Week, because 7 days ≤ 10
			// days, and adds Month. The loop stops at Year or at the requested count.
			while(rulers.Count < Control.TimescaleRulerCount && unit < GanttTimescaleUnit.Year) {
				unit++;
				if(unitTicks[(int)unit] <= size)
					continue;
				rulers.Add(new GanttTimescaleRuler(unit));
				size = unitTicks[(int)unit];
			}
			Control.RaiseRequestTimescaleRulers(new RequestTimescaleRulersEventArgs(ViewInfo));
		}
		public virtual void Calc(GraphicsCache cache) {
			EnsureRulers();
			GanttTimescaleRulerCollection rulers = ViewInfo.Rulers;
			Rectangle bounds = ViewInfo.ContentBounds, content = ViewInfo.TimescaleContentBounds;
			DateTime start = GetStartVisibleDate(), finish = GetFinishVisibleDate();
			int headerHeight = content.Top - bounds.Top, count = rulers.Count;
			for(int i = 0; i < count; i++) {
				// Ruler 0 takes the bottom slice. For example, a 60 px header with 3 rulers gives
				// rows 40..60, 20..40 and 0..20. The main ruler's columns extend down to
				// content.Bottom, so they span the chart body.
				int top = bounds.Top + headerHeight * (count - 1 - i) / count, bottom = bounds.Top + headerHeight * (count - i) / count;
				CalcColumns(cache, rulers[i], i == 0, start, finish, top, bottom, i == 0 ? content.Bottom : bottom);
			}
		}
		void CalcColumns(GraphicsCache cache, GanttTimescaleRuler ruler, bool main, DateTime start, DateTime finish, int top, int headerBottom, int bottom) {
			string format = main ? formatHelper.GetRulerDisplayFormat(ruler.Unit) : formatHelper.GetTopRulerDisplayFormat(cache, ruler.Unit);
			SkinPaddingEdges margins = ViewInfo.GetHeaderSkinElement().ContentMargins;
			ruler.ColumnsCore.Clear();
			// The first index is aligned down to a multiple of Count. Hour indexes count from
			// DateTime tick 0, so Count 6 yields columns starting at 00:00, 06:00, 12:00 and
			// 18:00.
			long index = GetUnitIndex(start, ruler.Unit);
			index -= index % ruler.Count;
			for(DateTime date = GetUnitDate(index, ruler.Unit); date < finish;) {
				index += ruler.Count;
				DateTime next = GetUnitDate(index, ruler.Unit);
				// Position and bounds are clipped to the visible span, while the column itself
				// keeps its full date and next.
				double left = ViewInfo.GetPositionByDate(date < start ? start : date), right = ViewInfo.GetPositionByDate(next > finish ? finish : next);
				GanttTimescaleColumn column = new GanttTimescaleColumn(date, next);
				column.Text = FormatDate(date, ruler.Unit, format);
				// A column counts as work time unless the schedule calculator reports its span as
				// non-work.
				column.IsWorkTime = !Control.ScheduleCalculator.CheckNonWorkDay(date, next);
				column.Bounds = new RectangleF((float)left, top, (float)(right - left), bottom - top);
				column.VisibleBounds = Rectangle.FromLTRB((int)Math.Round(left), top, (int)Math.Round(right), bottom);
				Rectangle header = column.VisibleHeaderBounds = new Rectangle(column.VisibleBounds.X, top, column.VisibleBounds.Width, headerBottom - top);
				column.TextBounds = new RectangleF(header.X + margins.Left, header.Y + margins.Top, header.Width - margins.Width, header.Height - margins.Height);
				ruler.ColumnsCore.Add(column);
				date = next;
			}
		}
		static string FormatDate(DateTime date, GanttTimescaleUnit unit, string format) {
			// The format receives a period number and the year. For example, August gives
			// (8−1)/3+1 = 3 as a quarter, and (8−1)/6+1 = 2 as a half-year.
			if(unit == GanttTimescaleUnit.Quarter || unit == GanttTimescaleUnit.HalfYear)
				return string.Format(format, (date.Month - 1) / (unit == GanttTimescaleUnit.Quarter ? 3 : 6) + 1, date.Year);
			return date.ToString(format);
		}
		static int FirstDayOfWeek { get { return (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek; } }
		static long GetUnitIndex(DateTime date, GanttTimescaleUnit unit) {
			// Counts whole days from DateTime tick 0, shifted by 8 − FirstDayOfWeek, then divided
			// by 7. GetUnitDate reverses this. For example, FirstDayOfWeek 0 starts weeks at day
			// counts 6, 13 and 20; FirstDayOfWeek 1 starts them at 0, 7 and 14.
			if(unit == GanttTimescaleUnit.Week)
				return (date.Ticks / TimeSpan.TicksPerDay + 8 - FirstDayOfWeek) / 7;
			// Months since year 0 are divided by the unit's length in months: 1, 3, 6 or 12.
			if(unit >= GanttTimescaleUnit.Month)
				return (date.Year * 12L + date.Month - 1) / (unitTicks[(int)unit] / TicksPerMonth);
			return date.Ticks / unitTicks[(int)unit];
		}
		static DateTime GetUnitDate(long index, GanttTimescaleUnit unit) {
			if(unit == GanttTimescaleUnit.Week)
				return new DateTime((index * 7 - 8 + FirstDayOfWeek) * TimeSpan.TicksPerDay);
			if(unit >= GanttTimescaleUnit.Month) {
				// The index is converted back into a month count and split into a year and a
				// month. The first day of that month is returned.
				long months = index * (unitTicks[(int)unit] / TicksPerMonth);
				return new DateTime((int)(months / 12), (int)(months % 12) + 1, 1);
			}
			return new DateTime(index * unitTicks[(int)unit]);
		}
	}
}
