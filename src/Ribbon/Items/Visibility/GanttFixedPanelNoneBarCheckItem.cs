/*
 * Check item tied to SetNoneFixedPanel; the builder places it second in the fixed panel sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttFixedPanelNoneBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetNoneFixedPanel; }
        }
    }
}
