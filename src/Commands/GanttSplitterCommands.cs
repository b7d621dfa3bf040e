/*
 * Commands that change the splitter options of the control. One command toggles resizing. Two
 * choose commands carry only a caption and a description, and executing them runs the empty base
 * ExecuteCore. Two abstract bases let each concrete command write one fixed PanelVisibility or
 * FixedPanel value. For those setters, IsChecked compares the current option with the stored
 * value, so within a group the command that matches the current option shows as checked.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt {
	public class ChangeAllowResizeCommand : GanttCommandBase {
		public ChangeAllowResizeCommand(GanttControl control) : base(control, GanttStringId.ChangeAllowResizeCaption, GanttStringId.ChangeAllowResizeDescription) { }
		/// <summary>
		/// The checked state mirrors AllowResize, and executing flips it.
		/// </summary>
		protected override bool IsChecked { get { return Control.OptionsSplitter.AllowResize; } }
		protected override void ExecuteCore() {
			Control.OptionsSplitter.AllowResize = !IsChecked;
		}
	}
	/// <summary>
	/// Has no ExecuteCore override, so executing only triggers the idle UI refresh.
	/// </summary>
	public class ChoosePanelVisibilityCommand : GanttCommandBase {
		public ChoosePanelVisibilityCommand(GanttControl control) : base(control, GanttStringId.ChoosePanelVisibilityCaption, GanttStringId.ChoosePanelVisibilityDescription) { }
	}
	public class ChooseFixedPanelCommand : GanttCommandBase {
		public ChooseFixedPanelCommand(GanttControl control) : base(control, GanttStringId.ChooseFixedPanelCaption, GanttStringId.ChooseFixedPanelDescription) { }
	}
	public abstract class SetPanelVisibilityCommandBase : GanttCommandBase {
		/// <summary>
		/// The visibility this command writes, fixed at construction.
		/// </summary>
		readonly GanttPanelVisibility visibility;
		protected SetPanelVisibilityCommandBase(GanttControl control, GanttPanelVisibility visibility, GanttStringId caption, GanttStringId description) : base(control, caption, description) {
			this.visibility = visibility;
		}
		protected override bool IsChecked { get { return Control.OptionsSplitter.PanelVisibility == visibility; } }
		/// <summary>
		/// Executing while already checked writes the same value again. The command never clears a
		/// choice; another command in the group must be chosen instead.
		/// </summary>
		protected override void ExecuteCore() {
			Control.OptionsSplitter.PanelVisibility = visibility;
		}
	}
	public class SetDefaultPanelVisibilityCommand : SetPanelVisibilityCommandBase {
		public SetDefaultPanelVisibilityCommand(GanttControl control) : base(control, GanttPanelVisibility.Default, GanttStringId.DefaultPanelVisibilityCaption, GanttStringId.DefaultPanelVisibilityDescription) { }
	}
	public class SetBothPanelsVisibilityCommand : SetPanelVisibilityCommandBase {
		public SetBothPanelsVisibilityCommand(GanttControl control) : base(control, GanttPanelVisibility.Both, GanttStringId.BothPanelsVisibilityCaption, GanttStringId.BothPanelsVisibilityDescription) { }
	}
	public class SetChartPanelVisibilityCommand : SetPanelVisibilityCommandBase {
		public SetChartPanelVisibilityCommand(GanttControl control) : base(control, GanttPanelVisibility.Chart, GanttStringId.ChartPanelVisibilityCaption, GanttStringId.ChartPanelVisibilityDescription) { }
	}
	public class SetTreePanelVisibilityCommand : SetPanelVisibilityCommandBase {
		public SetTreePanelVisibilityCommand(GanttControl control) : base(control, GanttPanelVisibility.Tree, GanttStringId.TreePanelVisibilityCaption, GanttStringId.TreePanelVisibilityDescription) { }
	}
	public abstract class SetFixedPanelCommandBase : GanttCommandBase {
		/// <summary>
		/// The fixed panel this command writes, fixed at construction.
		/// </summary>
		readonly GanttFixedPanel panel;
		protected SetFixedPanelCommandBase(GanttControl control, GanttFixedPanel panel, GanttStringId caption, GanttStringId description) : base(control, caption, description) {
			this.panel = panel;
		}
		protected override bool IsChecked { get { return Control.OptionsSplitter.FixedPanel == panel; } }
		/// <summary>
		/// Like the visibility setters, this only assigns and never toggles back.
		/// </summary>
		protected override void ExecuteCore() {
			Control.OptionsSplitter.FixedPanel = panel;
		}
	}
	public class SetDefaultFixedPanelCommand : SetFixedPanelCommandBase {
		public SetDefaultFixedPanelCommand(GanttControl control) : base(control, GanttFixedPanel.Default, GanttStringId.DefaultFixedPanelCaption, GanttStringId.DefaultFixedPanelDescription) { }
	}
	public class SetNoneFixedPanelCommand : SetFixedPanelCommandBase {
		public SetNoneFixedPanelCommand(GanttControl control) : base(control, GanttFixedPanel.None, GanttStringId.NoneFixedPanelCaption, GanttStringId.NoneFixedPanelDescription) { }
	}
	public class SetChartFixedPanelCommand : SetFixedPanelCommandBase {
		public SetChartFixedPanelCommand(GanttControl control) : base(control, GanttFixedPanel.Chart, GanttStringId.ChartFixedPanelCaption, GanttStringId.ChartFixedPanelDescription) { }
	}
	public class SetTreeFixedPanelCommand : SetFixedPanelCommandBase {
		public SetTreeFixedPanelCommand(GanttControl control) : base(control, GanttFixedPanel.Tree, GanttStringId.TreeFixedPanelCaption, GanttStringId.TreeFixedPanelDescription) { }
	}
}
