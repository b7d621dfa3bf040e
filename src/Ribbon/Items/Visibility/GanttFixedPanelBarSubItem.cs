/*
 * Sub-menu item tied to the ChooseFixedPanel command; the builder puts the four fixed panel check
 * items in it.
 */
namespace DevExpress.XtraGantt.Ribbon {
    public class GanttFixedPanelBarSubItem : GanttCommandBarSubItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.ChooseFixedPanel; }
        }
    }
}
