/*
 * Check item tied to SetBothPanelsVisibility; the builder places it second in the panel visibility
 * sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttPanelVisibilityBothBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetBothPanelsVisibility; }
        }
    }
}
