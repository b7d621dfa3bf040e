/*
 * Model of the timescale. Each ruler has a unit and a count of at least 1, and keeps its columns
 * in an internal list exposed read-only. The ruler collection carries a Key and can visit every
 * column of every ruler in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraGantt.Internal {
	public class GanttTimescaleColumn {
		internal GanttTimescaleColumn(DateTime startDate, DateTime finishDate) {
			StartDate = startDate;
			FinishDate = finishDate;
		}
		public DateTime StartDate { get; }
		public DateTime FinishDate { get; }
		public string Text { get; internal set; }
		public bool IsWorkTime { get; internal set; }
		public RectangleF Bounds { get; internal set; }
		public RectangleF TextBounds { get; internal set; }
		public Rectangle VisibleBounds { get; internal set; }
		public Rectangle VisibleHeaderBounds { get; internal set; }
	}
	public class GanttTimescaleRuler {
		/// <summary>
		/// Filled from inside the assembly; outside code sees it only through Columns.
		/// </summary>
		internal readonly List<GanttTimescaleColumn> ColumnsCore = new List<GanttTimescaleColumn>();
		public GanttTimescaleRuler(GanttTimescaleUnit unit, int count = 1) {
			Unit = unit;
			// A count below 1, such as 0 or -3, becomes 1.
			Count = Math.Max(1, count);
		}
		public GanttTimescaleUnit Unit { get; }
		public int Count { get; }
		public IReadOnlyList<GanttTimescaleColumn> Columns { get { return ColumnsCore; } }
	}
	public class GanttTimescaleRulerCollection : List<GanttTimescaleRuler> {
		internal string Key { get; set; }
		public void Init() {
			// Init empties the rulers and clears Key together.
			Clear();
			Key = null;
		}
		public void ForEachColumn(Action<GanttTimescaleColumn> action) {
			// Rulers are visited in list order, and each ruler's columns in their stored order.
			foreach(GanttTimescaleRuler ruler in this)
				ruler.ColumnsCore.ForEach(action);
		}
	}
}
