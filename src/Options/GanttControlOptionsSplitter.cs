/*
 * Stores the splitter settings of a gantt control: which panels are shown, which panel is fixed,
 * the splitter thickness and whether it can be dragged. All four setters go through the base
 * class's SetValue. OnChanged lets the base handle a change first and then forwards it to the
 * owning control.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraGantt.Options {
	public class GanttControlOptionsSplitter : GanttControlBaseOptions {
		GanttPanelVisibility panelVisibility = GanttPanelVisibility.Default;
		GanttFixedPanel fixedPanel = GanttFixedPanel.Default;
		int splitterThickness = 5;
		bool allowResize = true;
		public GanttControlOptionsSplitter(GanttControl gantt) : base(gantt) {
		}
		[XtraSerializableProperty, DefaultValue(GanttPanelVisibility.Default)]
		public GanttPanelVisibility PanelVisibility {
			get { return panelVisibility; }
			set { SetValue("PanelVisibility", value, ref panelVisibility); }
		}
		[XtraSerializableProperty, DefaultValue(GanttFixedPanel.Default)]
		public GanttFixedPanel FixedPanel {
			get { return fixedPanel; }
			set { SetValue("FixedPanel", value, ref fixedPanel); }
		}
		[XtraSerializableProperty, DefaultValue(5)]
		public int SplitterThickness {
			get { return splitterThickness; }
			// Values below 1 are raised to 1, so 0 or -3 both store 1.
			set { SetValue("SplitterThickness", value < 1 ? 1 : value, ref splitterThickness); }
		}
		[XtraSerializableProperty, DefaultValue(true)]
		public bool AllowResize {
			get { return allowResize; }
			set { SetValue("AllowResize", value, ref allowResize); }
		}
		/// <summary>
		/// DPI scaling writes the field directly instead of going through the setter, so the clamp
		/// to 1 is not reapplied.
		/// </summary>
		protected internal override void Scale(ScaleHelper scaleHelper) {
			splitterThickness = scaleHelper.ScaleHorizontal(splitterThickness);
		}
		/// <summary>
		/// The base handling runs before the control is notified.
		/// </summary>
		protected override void OnChanged(BaseOptionChangedEventArgs e) {
			base.OnChanged(e);
			GanttControl.OnOptionsSplitterChanged(this, e);
		}
	}
}
