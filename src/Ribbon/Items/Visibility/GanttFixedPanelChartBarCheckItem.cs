/*
 * Check item tied to SetChartFixedPanel; the builder places it third in the fixed panel sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttFixedPanelChartBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetChartFixedPanel; }
        }
    }
}
