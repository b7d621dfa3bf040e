/*
 * Base for Gantt commands. Caption and description come from optional localizer ids. The UI state
 * is always enabled and visible, with Checked taken from IsChecked. Executing runs ExecuteCore,
 * then asks the control to refresh its command UI on idle. ShowHorzLinesCommand toggles an option,
 * and EmptyCommand shows as disabled and does nothing.
 */
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt {
	public abstract class GanttCommandBase : Command {
		readonly GanttStringId? caption, description;
		protected GanttCommandBase(GanttControl control, GanttStringId? caption = null, GanttStringId? description = null) {
			Control = control;
			this.caption = caption;
			this.description = description;
		}
		public GanttControl Control { get; private set; }
		public override string MenuCaption { get { return GetString(caption); } }
		public override string Description { get { return GetString(description); } }
		protected virtual bool IsChecked { get { return false; } }
		static string GetString(GanttStringId? id) {
			// A missing id yields an empty string, never null.
			return id.HasValue ? GanttLocalizer.GetString(id.Value) : string.Empty;
		}
		public override void UpdateUIState(ICommandUIState state) {
			state.Enabled = true;
			state.Visible = true;
			state.Checked = IsChecked;
		}
		public override void ForceExecute(ICommandUIState state) {
			ExecuteCore();
			// The refresh is queued after the change, so the checked state reflects the new value.
			Control.UpdateUICommandsOnIdle();
		}
		protected virtual void ExecuteCore() {
		}
	}
	public class EmptyCommand : GanttCommandBase {
		public EmptyCommand(GanttControl control) : base(control) { }
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// The base state is applied first, then only Enabled is overridden.
			state.Enabled = false;
		}
	}
	public class ShowHorzLinesCommand : GanttCommandBase {
		public ShowHorzLinesCommand(GanttControl control) : base(control, GanttStringId.ShowHorzLinesCaption, GanttStringId.ShowHorzLinesDescription) { }
		protected override bool IsChecked { get { return Control.OptionsView.ShowHorzLines; } }
		protected override void ExecuteCore() {
			// The new value is the negation of the current option, so each execution flips
			// horizontal lines on or off.
			Control.OptionsView.ShowHorzLines = !IsChecked;
		}
	}
}
