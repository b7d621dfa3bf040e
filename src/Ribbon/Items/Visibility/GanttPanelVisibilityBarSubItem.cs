/*
 * Sub-menu item tied to the ChoosePanelVisibility command; the builder puts the four panel
 * visibility check items in it.
 */
namespace DevExpress.XtraGantt.Ribbon {
    public class GanttPanelVisibilityBarSubItem : GanttCommandBarSubItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.ChoosePanelVisibility; }
        }
    }
}
