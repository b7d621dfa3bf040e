/*
 * Maps command ids to command objects for one control. The constructor stores the control, creates
 * an empty table and then calls the abstract RegisterCommands, which a subclass fills through
 * RegisterCommand; callers later look commands up by id with GetCommand. The Gantt subclass binds
 * each of its ids to a new command object built around the same GanttControl.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.Commands;

namespace DevExpress.XtraGantt {
	abstract class ControlCommandsRepository<TControl, TCommand, TCommandId>
		where TCommand : Command
		where TCommandId : struct {
		/// <summary>
		/// Keyed by command id, so each id maps to at most one command.
		/// </summary>
		readonly Dictionary<TCommandId, TCommand> commands;
		protected TControl Control { get; private set; }
		/// <summary>
		/// Control and the table must both be set before RegisterCommands runs, because an override
		/// reads Control and RegisterCommand writes into the table.
		/// </summary>
		public ControlCommandsRepository(TControl control) {
			Control = control;
			commands = new Dictionary<TCommandId, TCommand>();
			// This virtual call runs the subclass override before the subclass constructor body
			// has run.
			RegisterCommands();
		}
		protected abstract void RegisterCommands();
		protected virtual void UnregisterCommands() {
			commands.Clear();
		}
		/// <summary>
		/// An id that was never registered, or was unregistered, throws ArgumentException instead
		/// of returning null.
		/// </summary>
		public TCommand GetCommand(TCommandId id) {
			TCommand result;
			if(commands.TryGetValue(id, out result))
				return result;
			throw new ArgumentException("id");
		}
		/// <summary>
		/// Uses the indexer, so registering an id a second time replaces the earlier command
		/// without an error.
		/// </summary>
		protected void RegisterCommand(TCommandId id, TCommand command) {
			commands[id] = command;
		}
		/// <summary>
		/// Removing an id that is not present does nothing.
		/// </summary>
		protected void UnregisterCommand(TCommandId id) {
			commands.Remove(id);
		}
	}
	class GanttControlCommandsRepository : ControlCommandsRepository<GanttControl, GanttCommandBase, GanttCommandId> {
		public GanttControlCommandsRepository(GanttControl control) : base(control) { }
		/// <summary>
		/// Every command receives the same GanttControl instance that was passed to this
		/// repository.
		/// </summary>
		protected override void RegisterCommands() {
			RegisterCommand(GanttCommandId.Empty, new EmptyCommand(Control));
			RegisterCommand(GanttCommandId.ShowHorzLines, new ShowHorzLinesCommand(Control));
			RegisterCommand(GanttCommandId.ChangeAllowResize, new ChangeAllowResizeCommand(Control));
			RegisterCommand(GanttCommandId.ChoosePanelVisibility, new ChoosePanelVisibilityCommand(Control));
			RegisterCommand(GanttCommandId.SetDefaultPanelVisibility, new SetDefaultPanelVisibilityCommand(Control));
			RegisterCommand(GanttCommandId.SetBothPanelsVisibility, new SetBothPanelsVisibilityCommand(Control));
			RegisterCommand(GanttCommandId.SetChartPanelVisibility, new SetChartPanelVisibilityCommand(Control));
			RegisterCommand(GanttCommandId.SetTreePanelVisibility, new SetTreePanelVisibilityCommand(Control));
			RegisterCommand(GanttCommandId.ChooseFixedPanel, new ChooseFixedPanelCommand(Control));
			RegisterCommand(GanttCommandId.SetDefaultFixedPanel, new SetDefaultFixedPanelCommand(Control));
			RegisterCommand(GanttCommandId.SetNoneFixedPanel, new SetNoneFixedPanelCommand(Control));
			RegisterCommand(GanttCommandId.SetChartFixedPanel, new SetChartFixedPanelCommand(Control));
			RegisterCommand(GanttCommandId.SetTreeFixedPanel, new SetTreeFixedPanelCommand(Control));
		}
	}
}
