/*
 * Plain settable record describing one task as test data, tying it to a parent task through
 * ParentID.
 */
using System;

namespace DevExpress.XtraGantt.Tests {
	public class TaskItem {
		public int ID { get; set; }
		public int ParentID { get; set; }
		public string Name { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime FinishDate { get; set; }
		public double Progress { get; set; }
		public string Predecessors { get; set; }
	}
}
