/*
 * Declares the interaction events for editing tasks in the chart: moving a task and changing its
 * finish date, progress or dependencies, each with started, ongoing, completed, canceled and done
 * variants where present. Handlers are stored in the inherited Events list under static keys. The
 * internal Raise methods let the chart's interaction code fire them; each does nothing when no
 * handler is attached and passes the caller's args object through, so values a handler sets can be
 * read afterwards.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
namespace DevExpress.XtraGantt {
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraTreeList;
	public partial class GanttControl {
		#region TaskDependencyModificationCompleted
		/// <summary>
		/// Stored under taskDependencyModificationCompleted; it uses
		/// TaskDependencyModificationEventHandler, the same handler type as
		/// TaskDependencyModification.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskDependencyModificationEventHandler TaskDependencyModificationCompleted {
			add { Events.AddHandler(taskDependencyModificationCompleted, value); }
			remove { Events.RemoveHandler(taskDependencyModificationCompleted, value); }
		}
		/// <summary>
		/// Takes the cancel-variant args that the caller built; after the call the caller can read
		/// any flag a handler set.
		/// </summary>
		internal void RaiseTaskDependencyModificationCompleted(TaskDependencyModificationCancelEventArgs e) {
			TaskDependencyModificationEventHandler handler = Events[taskDependencyModificationCompleted] as TaskDependencyModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskDependencyModification
		/// <summary>
		/// Shares its handler type with the completed event above, so one method can handle both.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskDependencyModificationEventHandler TaskDependencyModification {
			add { Events.AddHandler(taskDependencyModification, value); }
			remove { Events.RemoveHandler(taskDependencyModification, value); }
		}
		/// <summary>
		/// Same flow as the completed raiser; with no subscriber the args come back untouched.
		/// </summary>
		internal void RaiseTaskDependencyModification(TaskDependencyModificationCancelEventArgs e) {
			TaskDependencyModificationEventHandler handler = Events[taskDependencyModification] as TaskDependencyModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskDependencyModified
		/// <summary>
		/// Uses TaskDependencyModifiedEventHandler with plain TaskDependencyModificationEventArgs,
		/// not the cancel variant.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a task's dependency is successfully modified. This event only fires when a user modifies a task in the chart. When the user modifies a task in the task list, the event does not fire.")
		]
		public event TaskDependencyModifiedEventHandler TaskDependencyModified {
			add { Events.AddHandler(taskDependencyModified, value); }
			remove { Events.RemoveHandler(taskDependencyModified, value); }
		}
		/// <summary>
		/// Internal, so only chart interaction code in this assembly fires it.
		/// </summary>
		internal void RaiseTaskDependencyModified(TaskDependencyModificationEventArgs e) {
			TaskDependencyModifiedEventHandler handler = Events[taskDependencyModified] as TaskDependencyModifiedEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskDependencyModificationCanceled
		/// <summary>
		/// Its handlers receive the same args type as TaskDependencyModified.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskDependencyModificationCanceledEventHandler TaskDependencyModificationCanceled {
			add { Events.AddHandler(taskDependencyModificationCanceled, value); }
			remove { Events.RemoveHandler(taskDependencyModificationCanceled, value); }
		}
		/// <summary>
		/// The as-cast yields null for an empty entry, so the call is a no-op then.
		/// </summary>
		internal void RaiseTaskDependencyModificationCanceled(TaskDependencyModificationEventArgs e) {
			TaskDependencyModificationCanceledEventHandler handler = Events[taskDependencyModificationCanceled] as TaskDependencyModificationCanceledEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskMoveCanceled
		/// <summary>
		/// Has a dedicated handler and args type, unlike the other move events.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskMoveCanceledEventHandler TaskMoveCanceled {
			add { Events.AddHandler(taskMoveCanceled, value); }
			remove { Events.RemoveHandler(taskMoveCanceled, value); }
		}
		/// <summary>
		/// Looks up taskMoveCanceled and calls handlers in subscription order.
		/// </summary>
		internal void RaiseTaskMoveCanceled(TaskMoveCanceledEventArgs e) {
			TaskMoveCanceledEventHandler handler = Events[taskMoveCanceled] as TaskMoveCanceledEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskMoveCompleted
		/// <summary>
		/// TaskMoveStarted, TaskMoving and TaskMoveCompleted all share TaskMovingEventHandler and
		/// TaskMovingEventArgs.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskMovingEventHandler TaskMoveCompleted {
			add { Events.AddHandler(taskMoveCompleted, value); }
			remove { Events.RemoveHandler(taskMoveCompleted, value); }
		}
		/// <summary>
		/// The caller owns the args; nothing is returned, so any outcome travels back in e.
		/// </summary>
		internal void RaiseTaskMoveCompleted(TaskMovingEventArgs e) {
			TaskMovingEventHandler handler = Events[taskMoveCompleted] as TaskMovingEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskMoveStarted
		/// <summary>
		/// Stored under taskMoveStarted, the first of the three move events sharing one handler
		/// type.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskMovingEventHandler TaskMoveStarted {
			add { Events.AddHandler(taskMoveStarted, value); }
			remove { Events.RemoveHandler(taskMoveStarted, value); }
		}
		/// <summary>
		/// Same lookup and call pattern, keyed by taskMoveStarted.
		/// </summary>
		internal void RaiseTaskMoveStarted(TaskMovingEventArgs e) {
			TaskMovingEventHandler handler = Events[taskMoveStarted] as TaskMovingEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskMoving
		/// <summary>
		/// Stored under taskMoving; it shares its args type with the start and completion events.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Repeatedly fires when a user moves a task. This event only fires when a user modifies a task in the chart. When the user modifies a task in the task list, the event does not fire.")
		]
		public event TaskMovingEventHandler TaskMoving {
			add { Events.AddHandler(taskMoving, value); }
			remove { Events.RemoveHandler(taskMoving, value); }
		}
		/// <summary>
		/// Because of the shared args type, one handler body can serve the whole move sequence.
		/// </summary>
		internal void RaiseTaskMoving(TaskMovingEventArgs e) {
			TaskMovingEventHandler handler = Events[taskMoving] as TaskMovingEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskMoved
		/// <summary>
		/// Uses TaskMovedEventHandler and TaskMovedEventArgs, separate from the TaskMoving family.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a task is successfully moved. This event only fires when a user modifies a task in the chart. When the user modifies a task in the task list, the event does not fire.")
		]
		public event TaskMovedEventHandler TaskMoved {
			add { Events.AddHandler(taskMoved, value); }
			remove { Events.RemoveHandler(taskMoved, value); }
		}
		/// <summary>
		/// Passes the caller's TaskMovedEventArgs on unchanged.
		/// </summary>
		internal void RaiseTaskMoved(TaskMovedEventArgs e) {
			TaskMovedEventHandler handler = Events[taskMoved] as TaskMovedEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskFinishModificationCanceled
		/// <summary>
		/// The event says FinishDate while its handler type says Finish; both refer to the
		/// taskFinishDateModificationCanceled key.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskFinishModificationCanceledEventHandler TaskFinishDateModificationCanceled {
			add { Events.AddHandler(taskFinishDateModificationCanceled, value); }
			remove { Events.RemoveHandler(taskFinishDateModificationCanceled, value); }
		}
		/// <summary>
		/// Fires handlers registered through TaskFinishDateModificationCanceled.
		/// </summary>
		internal void RaiseTaskFinishModificationCanceled(TaskFinishModificationCanceledEventArgs e) {
			TaskFinishModificationCanceledEventHandler handler = Events[taskFinishDateModificationCanceled] as TaskFinishModificationCanceledEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskFinishModificationCompleted
		/// <summary>
		/// The started, ongoing and completed finish-date events share
		/// TaskFinishModificationEventHandler.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskFinishModificationEventHandler TaskFinishDateModificationCompleted {
			add { Events.AddHandler(taskFinishDateModificationCompleted, value); }
			remove { Events.RemoveHandler(taskFinishDateModificationCompleted, value); }
		}
		/// <summary>
		/// Raised with TaskFinishModificationEventArgs, the same type as the other two finish-date
		/// events that share the handler.
		/// </summary>
		internal void RaiseTaskFinishModificationCompleted(TaskFinishModificationEventArgs e) {
			TaskFinishModificationEventHandler handler = Events[taskFinishDateModificationCompleted] as TaskFinishModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskFinishModification
		/// <summary>
		/// Stored under taskFinishDateModification.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskFinishModificationEventHandler TaskFinishDateModification {
			add { Events.AddHandler(taskFinishDateModification, value); }
			remove { Events.RemoveHandler(taskFinishDateModification, value); }
		}
		/// <summary>
		/// With no handler attached the args return as the caller built them.
		/// </summary>
		internal void RaiseTaskFinishModification(TaskFinishModificationEventArgs e) {
			TaskFinishModificationEventHandler handler = Events[taskFinishDateModification] as TaskFinishModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskFinishDateModified
		/// <summary>
		/// Has its own handler type, TaskFinishModifiedEventHandler, and its own args.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a task's finish date is successfully modified. This event only fires when a user modifies a task in the chart. When the user modifies a task in the task list, the event does not fire.")
		]
		public event TaskFinishModifiedEventHandler TaskFinishDateModified {
			add { Events.AddHandler(taskFinishDateModified, value); }
			remove { Events.RemoveHandler(taskFinishDateModified, value); }
		}
		/// <summary>
		/// Keyed by taskFinishDateModified.
		/// </summary>
		internal void RaiseTaskFinishDateModified(TaskFinishModifiedEventArgs e) {
			TaskFinishModifiedEventHandler handler = Events[taskFinishDateModified] as TaskFinishModifiedEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskFinishModificationStarted
		/// <summary>
		/// Third member of the shared finish-date handler group, stored under
		/// taskFinishDateModificationStarted.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskFinishModificationEventHandler TaskFinishDateModificationStarted {
			add { Events.AddHandler(taskFinishDateModificationStarted, value); }
			remove { Events.RemoveHandler(taskFinishDateModificationStarted, value); }
		}
		/// <summary>
		/// Keyed by taskFinishDateModificationStarted; same null-safe call.
		/// </summary>
		internal void RaiseTaskFinishDateModificationStarted(TaskFinishModificationEventArgs e) {
			TaskFinishModificationEventHandler handler = Events[taskFinishDateModificationStarted] as TaskFinishModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskProgressModificationCanceled
		/// <summary>
		/// Uses its own cancel-specific handler and args types.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskProgressModificationCanceledEventHandler TaskProgressModificationCanceled {
			add { Events.AddHandler(taskProgressModificationCanceled, value); }
			remove { Events.RemoveHandler(taskProgressModificationCanceled, value); }
		}
		/// <summary>
		/// Passes TaskProgressModificationCanceledEventArgs through unchanged.
		/// </summary>
		internal void RaiseTaskProgressModificationCanceled(TaskProgressModificationCanceledEventArgs e) {
			TaskProgressModificationCanceledEventHandler handler = Events[taskProgressModificationCanceled] as TaskProgressModificationCanceledEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskProgressModification
		/// <summary>
		/// TaskProgressModification, TaskProgressModificationStarted and
		/// TaskProgressModificationCompleted share TaskProgressModificationEventHandler.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskProgressModificationEventHandler TaskProgressModification {
			add { Events.AddHandler(taskProgressModification, value); }
			remove { Events.RemoveHandler(taskProgressModification, value); }
		}
		/// <summary>
		/// Keyed by taskProgressModification.
		/// </summary>
		internal void RaiseTaskProgressModification(TaskProgressModificationEventArgs e) {
			TaskProgressModificationEventHandler handler = Events[taskProgressModification] as TaskProgressModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskProgressModified
		/// <summary>
		/// Has its own handler and args, TaskProgressModifiedEventHandler and
		/// TaskProgressModifiedEventArgs.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("Fires when a task's progress is successfully modified. This event only fires when a user modifies a task in the chart. When the user modifies a task in the task list, the event does not fire.")
		]
		public event TaskProgressModifiedEventHandler TaskProgressModified {
			add { Events.AddHandler(taskProgressModified, value); }
			remove { Events.RemoveHandler(taskProgressModified, value); }
		}
		/// <summary>
		/// Keyed by taskProgressModified.
		/// </summary>
		internal void RaiseTaskProgressModified(TaskProgressModifiedEventArgs e) {
			TaskProgressModifiedEventHandler handler = Events[taskProgressModified] as TaskProgressModifiedEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskProgressModificationStarted
		/// <summary>
		/// Stored under taskProgressModificationStarted, within the shared progress handler group.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskProgressModificationEventHandler TaskProgressModificationStarted {
			add { Events.AddHandler(taskProgressModificationStarted, value); }
			remove { Events.RemoveHandler(taskProgressModificationStarted, value); }
		}
		/// <summary>
		/// Same null-safe call against the started key.
		/// </summary>
		internal void RaiseTaskProgressModificationStarted(TaskProgressModificationEventArgs e) {
			TaskProgressModificationEventHandler handler = Events[taskProgressModificationStarted] as TaskProgressModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
		#region TaskProgressModificationCompleted
		/// <summary>
		/// Last of the shared progress events, stored under taskProgressModificationCompleted.
		/// </summary>
		[
		 DXCategory("Events"),
		 Description("")
		]
		public event TaskProgressModificationEventHandler TaskProgressModificationCompleted {
			add { Events.AddHandler(taskProgressModificationCompleted, value); }
			remove { Events.RemoveHandler(taskProgressModificationCompleted, value); }
		}
		/// <summary>
		/// Keyed by taskProgressModificationCompleted.
		/// </summary>
		internal void RaiseTaskProgressModificationCompleted(TaskProgressModificationEventArgs e) {
			TaskProgressModificationEventHandler handler = Events[taskProgressModificationCompleted] as TaskProgressModificationEventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
	}
}
