/*
 * Check item tied to SetTreeFixedPanel; the builder places it fourth in the fixed panel sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttFixedPanelTreeBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetTreeFixedPanel; }
        }
    }
}
