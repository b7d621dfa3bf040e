/*
 * Overrides the base ruler calculator's visible date range so the printed ruler spans ViewInfo's
 * StartDate through FinishDate.
 */
using System;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGantt.ViewInfo {
	using DevExpress.XtraGantt.Printing;
	public class PrintTimescaleRulerCalculator : TimescaleRulerCalculator {
		public PrintTimescaleRulerCalculator(GanttChartViewInfo viewInfo) : base(viewInfo) { }		
		protected internal override DateTime GetStartVisibleDate() {
			return ViewInfo.StartDate;
		}
		/// <summary>
		/// The end of the range, read from the same ViewInfo as the start.
		/// </summary>
		protected internal override DateTime GetFinishVisibleDate() {
			return ViewInfo.FinishDate;
		}
	}
}
