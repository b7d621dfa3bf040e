/*
 * Implements the command-aware control contract so commands can run against the Gantt control.
 * Commands come from a repository that is built on first use. Requests to refresh command UI are
 * merged into a single BeginInvoke call, which raises UpdateUI when the message loop reaches it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraTreeList;
namespace DevExpress.XtraGantt {
	public partial class GanttControl :ICommandAwareControl<GanttCommandId>, IServiceProvider {
		object commandsRepositoryLocker = new object();
		EventHandler beforeDispose;
		EventHandler updateUI;
		GanttControlCommandsRepository commandsRepositoryCore;
		/// <summary>
		/// Set by UpdateUICommandsOnIdle and cleared after UpdateUI has fired.
		/// </summary>
		bool shouldUpdateUICommandsOnIdle;
		/// <summary>
		/// True while a BeginInvoke of OnGanttIdle is pending, so repeated requests queue only one
		/// call.
		/// </summary>
		bool idleScheduled;
		#region ICommandAwareControl<GanttCommandId> Members
		/// <summary>
		/// No keyboard handler is supplied through this interface.
		/// </summary>
		CommandBasedKeyboardHandler<GanttCommandId> DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.KeyboardHandler {
			get {
				return null;
			}
		}
		event EventHandler DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.BeforeDispose {
			add { beforeDispose += value; }
			remove { beforeDispose -= value; }
		}
		event EventHandler DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.UpdateUI {
			add { updateUI += value; }
			remove { updateUI -= value; }
		}
		void DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.CommitImeContent() {
		}
		/// <summary>
		/// Double-checked locking: the outer test skips the lock once the repository exists, and
		/// the inner test stops two threads from each building one.
		/// </summary>
		GanttControlCommandsRepository Commands {
			get {
				if(commandsRepositoryCore == null) {
					lock(commandsRepositoryLocker) {
						if(commandsRepositoryCore == null)
							commandsRepositoryCore = new GanttControlCommandsRepository(this);
					}
				}
				return commandsRepositoryCore;
			}
		}
		Command DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.CreateCommand(GanttCommandId id) {
			return Commands.GetCommand(id);
		}
		void DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.Focus() {
			Focus();
		}
		bool DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>.HandleException(Exception e) {
			return false;
		}
		#endregion
		/// <summary>
		/// Nothing is queued before the window handle exists, because BeginInvoke needs it. In that
		/// case the flag stays set until a later scheduled idle call.
		/// </summary>
		protected internal void UpdateUICommandsOnIdle() {
			shouldUpdateUICommandsOnIdle = true;
			ScheduleIdle();
		}
		void ScheduleIdle() {
			if(!idleScheduled && IsHandleCreated) {
				idleScheduled = true;
				BeginInvoke(new System.Action(OnGanttIdle));
			}
		}
		/// <summary>
		/// idleScheduled is cleared first, so a request made during UpdateUI handlers can queue a
		/// fresh call.
		/// </summary>
		protected virtual void OnGanttIdle() {
			idleScheduled = false;
			if(shouldUpdateUICommandsOnIdle) {
				RaiseUpdateUI();
				shouldUpdateUICommandsOnIdle = false;
			}
		}
		object IServiceProvider.GetService(Type serviceType) {
			return GetService(serviceType);
		}
		protected void RaiseUpdateUI() {
			OnUpdateUI();
		}
		protected void RaiseBeforeDispose() {
			OnBeforeDispose();
		}
		protected virtual void OnUpdateUI() {
			RaiseEvent(updateUI);
		}
		protected virtual void OnBeforeDispose() {
			RaiseEvent(beforeDispose);
		}
		void RaiseEvent(System.EventHandler handler) {
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
