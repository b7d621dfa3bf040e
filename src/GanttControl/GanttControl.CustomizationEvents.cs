/*
 * Declares the chart customization events: scheduling, progress, timescale rulers, custom drawing,
 * display text, dependency layout, tooltips and context menus. They are stored in the inherited
 * Events list under the static keys declared with the class. Each Raise method looks up its
 * handler and calls it with args supplied by the caller. The dependency-layout event is the
 * exception: it reuses one args instance and copies the handler's results into the dependency
 * info. The drawing and menu raisers return the handler's Handled or Cancel flag.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
namespace DevExpress.XtraGantt {
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraGantt.Chart.Item.Dependency;
	using DevExpress.XtraGantt.Scheduling;
	public partial class GanttControl {
		/// <summary>
		/// Counts subscriptions so RaiseCustomCalcTaskDependency can return at once when there are
		/// none, without looking up Events.
		/// </summary>
		int customCalcTaskDependencyCountSubscriptions;
		/// <summary>
		/// One args object is reused for every dependency, which avoids an allocation per
		/// dependency on each layout pass.
		/// </summary>
		CustomCalcTaskDependencyEventArgs customCalcTaskDependencyEventArgs = new CustomCalcTaskDependencyEventArgs();
		#region CustomTaskScheduling
		/// <summary>
		/// Handlers live under the customTaskScheduling key; the control raises this while creating
		/// tasks and after each scheduled date change.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event CustomTaskSchedulingEventHandler CustomTaskScheduling {
			add { Events.AddHandler(customTaskScheduling, value); }
			remove { Events.RemoveHandler(customTaskScheduling, value); }
		}
		#endregion
		#region CustomTaskProgress
		/// <summary>
		/// Stored under customTaskProgress; SetProgress raises it before writing progress back to
		/// the data.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event CustomTaskProgressEventHandler CustomTaskProgress {
			add { Events.AddHandler(customTaskProgress, value); }
			remove { Events.RemoveHandler(customTaskProgress, value); }
		}
		#endregion
		#region RequestTimescaleRulers
		/// <summary>
		/// Handlers are kept in Events under requestTimescaleRulers, not in a delegate field.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when the chart is zoomed in / zoomed out. Allows you to customize the timescale rulers.")
		]
		public event RequestTimescaleRulersEventHandler RequestTimescaleRulers {
			add { Events.AddHandler(requestTimescaleRulers, value); }
			remove { Events.RemoveHandler(requestTimescaleRulers, value); }
		}
		/// <summary>
		/// Events returns null when nothing is subscribed, so with no handler the call does nothing
		/// and e keeps the values the caller set.
		/// </summary>
		internal void RaiseRequestTimescaleRulers(RequestTimescaleRulersEventArgs e) {
			RequestTimescaleRulersEventHandler handler = Events[requestTimescaleRulers] as RequestTimescaleRulersEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region CustomDrawTimescaleColumn
		/// <summary>
		/// Stored under customDrawTimescaleColumn.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires before a column in the chart area is displayed. Provides access to a drawing surface and allows you to draw the column manually.")
		]
		public event CustomDrawTimescaleColumnEventHandler CustomDrawTimescaleColumn {
			add { Events.AddHandler(customDrawTimescaleColumn, value); }
			remove { Events.RemoveHandler(customDrawTimescaleColumn, value); }
		}
		/// <summary>
		/// Virtual, so a derived control can step in before subscribers see the column.
		/// </summary>
		protected internal virtual void RaiseCustomDrawTimescaleColumn(CustomDrawTimescaleColumnEventArgs e) {
			CustomDrawTimescaleColumnEventHandler handler = Events[customDrawTimescaleColumn] as CustomDrawTimescaleColumnEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region CustomDrawTask
		/// <summary>
		/// Stored under customDrawTask; its raiser reports back whether a handler drew the task.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires before a task in the chart area is displayed. Provides access to a drawing surface and allows you to draw the task manually.")
		]
		public event CustomDrawTaskEventHandler CustomDrawTask {
			add { Events.AddHandler(customDrawTask, value); }
			remove { Events.RemoveHandler(customDrawTask, value); }
		}
		/// <summary>
		/// Returns e.Handled as the handler left it, or its initial value when no handler is
		/// attached.
		/// </summary>
		protected internal virtual bool RaiseCustomDrawChartTask(CustomDrawTaskEventArgs e) {
			CustomDrawTaskEventHandler handler = Events[customDrawTask] as CustomDrawTaskEventHandler;
			if(handler != null) {
				handler(this, e);
			}
			return e.Handled;
		}
		#endregion
		#region CustomDrawTaskDependency
		/// <summary>
		/// Stored under customDrawTaskDependency, separate from the layout event
		/// CustomCalcTaskDependency.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires before a task dependency line in the chart area is displayed. Provides access to a drawing surface and allows you to draw the task manually.")
		]
		public event CustomDrawTaskDependencyEventHandler CustomDrawTaskDependency {
			add { Events.AddHandler(customDrawTaskDependency, value); }
			remove { Events.RemoveHandler(customDrawTaskDependency, value); }
		}
		/// <summary>
		/// Same pattern as the task drawing raiser: the result is whatever Handled holds after the
		/// handlers ran.
		/// </summary>
		protected internal virtual bool RaiseCustomDrawTaskDependency(CustomDrawTaskDependencyEventArgs e) {
			CustomDrawTaskDependencyEventHandler handler = Events[customDrawTaskDependency] as CustomDrawTaskDependencyEventHandler;
			if(handler != null) {
				handler(this, e);
			}
			return e.Handled;
		}
		#endregion
		#region CustomTaskDisplayText
		/// <summary>
		/// Stored under customTaskDisplayText.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Allows you to specify the text displayed inside, to the left, and to the right of the task.")
		]
		public event CustomTaskDisplayTextEventHandler CustomTaskDisplayText {
			add { Events.AddHandler(customTaskDisplayText, value); }
			remove { Events.RemoveHandler(customTaskDisplayText, value); }
		}
		protected internal virtual void RaiseCustomTaskDisplayText(CustomTaskDisplayTextEventArgs e) {
			CustomTaskDisplayTextEventHandler handler = Events[customTaskDisplayText] as CustomTaskDisplayTextEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region CustomCalcTaskDependency
		/// <summary>
		/// Unlike the other events, subscriptions are also counted, so the raiser can skip the work
		/// when nobody listens.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event CustomCalcTaskDependencyEventHandler CustomCalcTaskDependency {
			// Each add raises the counter; remove lowers it but never below zero.
			add {
				Events.AddHandler(customCalcTaskDependency, value);
				customCalcTaskDependencyCountSubscriptions++;
			}
			remove {
				if(customCalcTaskDependencyCountSubscriptions > 0)
					customCalcTaskDependencyCountSubscriptions--;
				Events.RemoveHandler(customCalcTaskDependency, value);
			}
		}
		/// <summary>
		/// With at least one subscriber, the shared args are re-initialised with both tasks and the
		/// type, and the handler runs. Its ArrowBounds, RotateArrow and Lines are then written into
		/// dependencyInfo whether or not Handled was set. Lines are appended with AddRange, so any
		/// lines already in dependencyInfo stay. The result tells the caller whether the handler
		/// took over the layout.
		/// </summary>
		protected internal virtual bool RaiseCustomCalcTaskDependency(GanttTaskDependencyInfo dependencyInfo, GanttControlTask successorTask, GanttControlTask predecessorTask, DependencyType type) {
			if(customCalcTaskDependencyCountSubscriptions == 0)
				return false;
			customCalcTaskDependencyEventArgs.Initialize(successorTask, predecessorTask, type);
			((CustomCalcTaskDependencyEventHandler)Events[customCalcTaskDependency])(this, customCalcTaskDependencyEventArgs);
			dependencyInfo.ArrowBounds = customCalcTaskDependencyEventArgs.ArrowBounds;
			dependencyInfo.FlipType = customCalcTaskDependencyEventArgs.RotateArrow;
			dependencyInfo.Lines.AddRange(customCalcTaskDependencyEventArgs.Lines);
			return customCalcTaskDependencyEventArgs.Handled;
		}
		#endregion
		#region TaskToolTipShowing
		/// <summary>
		/// Stored under taskToolTipShowing.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a tooltip for a task is about to be shown.")
		]
		public event GanttTaskToolTipShowingEventHandler TaskToolTipShowing {
			add { Events.AddHandler(taskToolTipShowing, value); }
			remove { Events.RemoveHandler(taskToolTipShowing, value); }
		}
		internal void RaiseTaskToolTipShowing(GanttTaskToolTipShowingEventArgs e) {
			GanttTaskToolTipShowingEventHandler handler = Events[taskToolTipShowing] as GanttTaskToolTipShowingEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskPopupMenuShowing
		/// <summary>
		/// Stored under taskPopupMenuShowing; its raiser reports back the Cancel flag.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a context menu for a task is about to be shown.")
		]
		public event GanttTaskPopupMenuShowingEventHandler TaskPopupMenuShowing {
			add { Events.AddHandler(taskPopupMenuShowing, value); }
			remove { Events.RemoveHandler(taskPopupMenuShowing, value); }
		}
		/// <summary>
		/// Returns e.Cancel, so the caller learns whether a handler cancelled the task menu.
		/// </summary>
		internal bool RaiseTaskPopupMenuShowing(GanttTaskPopupMenuShowingEventArgs e) {
			GanttTaskPopupMenuShowingEventHandler handler = Events[taskPopupMenuShowing] as GanttTaskPopupMenuShowingEventHandler;
			if(handler != null) {
				handler(this, e);
			}
			return e.Cancel;
		}
		#endregion
		#region PopupMenuShowing
		/// <summary>
		/// Hides the inherited event. Its accessors ignore handlers, so subscribing here has no
		/// effect; tree list menus are offered through TreeListPopupMenuShowing instead.
		/// </summary>
		[
		 Description(""),
		 DXCategory("Behavior"),
		 Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)
		]
		public new event XtraTreeList.PopupMenuShowingEventHandler PopupMenuShowing {
			add { }
			remove { }
		}
		/// <summary>
		/// Uses its own key, onTreeListPopupMenuShowing, which the overridden raiser below reads.
		/// </summary>
		[
		 DXCategory("Behavior"),
		 Description("Allows you to customize the default menus for column headers, summary footers, and nodes.")
		]
		public event XtraTreeList.PopupMenuShowingEventHandler TreeListPopupMenuShowing {
			add { Events.AddHandler(onTreeListPopupMenuShowing, value); }
			remove { Events.RemoveHandler(onTreeListPopupMenuShowing, value); }
		}
		/// <summary>
		/// The base menu code calls this; it is redirected to the key that TreeListPopupMenuShowing
		/// subscribers are stored under.
		/// </summary>
		protected override void RaisePopupMenuShowing(XtraTreeList.PopupMenuShowingEventArgs e) {
			XtraTreeList.PopupMenuShowingEventHandler handler = (XtraTreeList.PopupMenuShowingEventHandler)Events[onTreeListPopupMenuShowing];
			if(handler != null) handler(this, e);
		}
		#endregion
	}
}
