/*
 * Two interfaces that connect a Gantt control with a range control client. The control provides
 * its whole range, an item update and range change handling. The client receives its owner, the
 * task items and the whole date range.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Chart.Item.Task;

namespace DevExpress.XtraGantt {
	public interface IGanttControl {
		IGanttRangeControlClient RangeControlClient { get; set; }
		RangeControlRange GetWholeRange();
		void UpdateItems();
		void OnClientRangeChanged(RangeControlRangeEventArgs e);
	}
	public interface IGanttRangeControlClient {
		IGanttControl Owner { set; }
		IEnumerable<GanttChartTaskInfo> Items { set; }
		void SetWholeRange(DateTime start, DateTime finish);
	}
}
