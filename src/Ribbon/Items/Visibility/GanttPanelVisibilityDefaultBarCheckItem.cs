/*
 * Check item tied to SetDefaultPanelVisibility; the builder places it first in the panel
 * visibility sub-menu.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttPanelVisibilityDefaultBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.SetDefaultPanelVisibility; }
        }
    }
}
