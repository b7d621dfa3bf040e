/*
 * Check item tied to SetDefaultFixedPanel; the builder places it first in the fixed panel
 * sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttFixedPanelDefaultBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetDefaultFixedPanel; }
        }
    }
}
