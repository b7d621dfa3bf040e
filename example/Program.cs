/*
 * Builds a small project in memory and shows it in a Gantt control under a ribbon. Five tasks and
 * three links are held in BindingLists and assigned as the control's sources. The mapping strings
 * tell the control which TaskItem properties hold the key, parent, text, dates and progress.
 * Editing of tasks, progress and links is switched on, the ribbon bars are generated, and then the
 * message loop starts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGantt;
using DevExpress.XtraGantt.Ribbon.Internal;

namespace GanttExample {
	public class TaskItem {
		public int ID { get; set; }
		/// <summary>
		/// ParentID defaults to 0 and no task has ID 0, so task 1, which leaves it unset, has no
		/// parent in the list and becomes the one root row.
		/// </summary>
		public int ParentID { get; set; }
		public string Name { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime FinishDate { get; set; }
		public double Progress { get; set; }
	}
	public class DependencyItem {
		public int PredecessorID { get; set; }
		public int SuccessorID { get; set; }
		/// <summary>
		/// Type is never set in the sample data, so every link keeps the enum's default member.
		/// </summary>
		public DependencyType Type { get; set; }
		public TimeSpan Lag { get; set; }
	}
	static class Program {
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			// Every task date is an offset from this one moment, so changing it shifts the whole
			// plan.
			DateTime start = new DateTime(2026, 12, 7, 8, 0, 0);
			// Build ends on day 6 and Test starts on day 7, which matches the one-day Lag on the
			// 3→4 link. Ship starts and finishes at the same moment, so it has zero length.
			var tasks = new BindingList<TaskItem> {
				new TaskItem { ID = 1, Name = "Release", StartDate = start, FinishDate = start.AddDays(10) },
				new TaskItem { ID = 2, ParentID = 1, Name = "Design", StartDate = start, FinishDate = start.AddDays(2), Progress = 100 },
				new TaskItem { ID = 3, ParentID = 1, Name = "Build", StartDate = start.AddDays(2), FinishDate = start.AddDays(6), Progress = 40 },
				new TaskItem { ID = 4, ParentID = 1, Name = "Test", StartDate = start.AddDays(7), FinishDate = start.AddDays(9) },
				new TaskItem { ID = 5, ParentID = 1, Name = "Ship", StartDate = start.AddDays(10), FinishDate = start.AddDays(10) },
			};
			// Links name tasks by the same ID values that KeyFieldName maps.
			var dependencies = new BindingList<DependencyItem> {
				new DependencyItem { PredecessorID = 2, SuccessorID = 3 },
				new DependencyItem { PredecessorID = 3, SuccessorID = 4, Lag = TimeSpan.FromDays(1) },
				new DependencyItem { PredecessorID = 4, SuccessorID = 5 },
			};
			var form = new Form { Text = "GanttControl", Width = 1100, Height = 600 };
			var gantt = new GanttControl { Dock = DockStyle.Fill };
			var ribbon = new RibbonControl { Dock = DockStyle.Top };
			// The Fill-docked chart is added before the Top-docked ribbon, so it sits at the front
			// of the z-order. WinForms docks the ribbon first, and the chart fills only the space
			// left below it.
			form.Controls.Add(gantt);
			form.Controls.Add(ribbon);
			// The mapping values are property names passed as strings, so a renamed TaskItem
			// property must be renamed here too.
			gantt.TreeListMappings.KeyFieldName = "ID";
			gantt.TreeListMappings.ParentFieldName = "ParentID";
			gantt.ChartMappings.TextFieldName = "Name";
			gantt.ChartMappings.StartDateFieldName = "StartDate";
			gantt.ChartMappings.FinishDateFieldName = "FinishDate";
			gantt.ChartMappings.ProgressFieldName = "Progress";
			gantt.DataSource = tasks;
			gantt.DependencySource = dependencies;
			// ExpandAll is called after both sources are assigned, so the nodes built from them
			// are the ones it expands.
			gantt.ExpandAll();
			gantt.OptionsCustomization.AllowModifyTasks = DefaultBoolean.True;
			gantt.OptionsCustomization.AllowModifyProgress = DefaultBoolean.True;
			gantt.OptionsCustomization.AllowModifyDependencies = DefaultBoolean.True;
			// The generator is created after all options are set and before Application.Run, with
			// null as its second argument.
			new GanttRunTimeBarsGenerator(gantt, null).AddNewBars();
			Application.Run(form);
		}
	}
}
