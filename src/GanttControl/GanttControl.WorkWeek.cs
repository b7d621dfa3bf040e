/*
 * Owns the working-time rules: a workweek rule, a collection of exception rules, and a
 * ScheduleCalculator built from both, which the control uses for date arithmetic outside manual
 * mode. A change to either rule set replaces the calculator. Once tasks are loaded, it also reruns
 * the scheduling strategy on every task, widens the chart range and relayouts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using Base = DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.About;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Editors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Policies;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Extensions;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Utils.Behaviors;
using DevExpress.Data.Selection;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;
using DevExpress.Utils.DirectXPaint;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGantt.Printing;
using DevExpress.Printing;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.ToolboxIcons;
using DevExpress.XtraPrinting;
using DevExpress.Data.Printing;
using DevExpress.Utils.Design.DataAccess;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.Data.Access;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.Data.Helpers;
using DevExpress.Utils.Design;
using DevExpress.Data.Helpers.Observables;
using DevExpress.XtraGantt.Scrolling;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		WorkWeekRule workWeekCore;
		DevExpress.XtraGantt.Exceptions.ExceptionRuleCollection exceptionsCore;
		/// <summary>
		/// Replaced on every rule change, never updated in place.
		/// </summary>
		DevExpress.XtraGantt.Scheduling.ScheduleCalculator scheduleCalculatorCore;
		/// <summary>
		/// Virtual so a derived control can supply another calculator; the constructor calls it
		/// after both rule objects exist.
		/// </summary>
		protected virtual DevExpress.XtraGantt.Scheduling.ScheduleCalculator CreatesScheduleCalculator() {
			return new DevExpress.XtraGantt.Scheduling.ScheduleCalculator(WorkWeek, Exceptions);
		}
		protected internal DevExpress.XtraGantt.Scheduling.ScheduleCalculator ScheduleCalculator { get { return scheduleCalculatorCore; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("DevExpress.XtraGantt.Design.TypeEditors.WorkWeekRuleEditor, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor)),
		Description("Provides access to a rule that specifies work hours for a workweek."),
		DXCategory("Behavior")]
		public WorkWeekRule WorkWeek { get { return workWeekCore; } }
		/// <summary>
		/// The workweek is serialized only when the rule reports that it should be.
		/// </summary>
		bool ShouldSerializeWorkWeek() {
			return WorkWeek.ShouldSerialize();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Collection, true, false, true, 1002, XtraSerializationFlags.DefaultValue),
		Editor("DevExpress.XtraGantt.Design.TypeEditors.ExceptionRulesEditor, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor)),
		Description("Provides access to rules that specify exceptions to the regular workweek schedule."),
		DXCategory("Behavior")]
		public DevExpress.XtraGantt.Exceptions.ExceptionRuleCollection Exceptions { get { return exceptionsCore; } }
		/// <summary>
		/// Exceptions are serialized only when there is at least one.
		/// </summary>
		bool ShouldSerializeExceptions() {
			return Exceptions.Count > 0;
		}
		protected virtual WorkWeekRule CreateWorkWeekRule() {
			return new WorkWeekRule(this);
		}
		protected virtual DevExpress.XtraGantt.Exceptions.ExceptionRuleCollection CreateExceptionRuleCollection() {
			return new DevExpress.XtraGantt.Exceptions.ExceptionRuleCollection(this);
		}
		/// <summary>
		/// The action and the changed rule are not inspected; any change triggers a full
		/// reschedule.
		/// </summary>
		protected internal virtual void OnExceptionRuleCollectionChanged(DevExpress.Utils.CollectionChangedAction action, DevExpress.XtraGantt.Base.Scheduling.ExceptionRule exception) {
			OnScheduleChanged();
		}
		protected internal virtual void OnWorkWeekRuleChanged(WorkDayOfWeek day) {
			OnScheduleChanged();
		}
		/// <summary>
		/// The calculator is replaced even before tasks load, so the first load already uses the
		/// new rules.
		/// </summary>
		void OnScheduleChanged() {
			scheduleCalculatorCore = CreatesScheduleCalculator();
			if(!TasksAreLoaded)
				return;
			foreach(GanttControlTask task in Tasks) {
				SchedulingStrategy.Calculate(task, task.Node.Id);
				UpdateChartStartAndFinish(task);
			}
			LayoutChanged();
		}
	}
}
