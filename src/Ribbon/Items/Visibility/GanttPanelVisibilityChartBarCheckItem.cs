/*
 * Check item tied to SetChartPanelVisibility; the builder places it third in the panel visibility
 * sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttPanelVisibilityChartBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetChartPanelVisibility; }
        }
    }
}
