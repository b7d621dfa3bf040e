/*
 * Check item tied to SetTreePanelVisibility; the builder places it fourth in the panel visibility
 * sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttPanelVisibilityTreeBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetTreePanelVisibility; }
        }
    }
}
