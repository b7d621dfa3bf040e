/*
 * Bar check item identified by the ChangeAllowResize Gantt command.
 */
namespace DevExpress.XtraGantt.Ribbon {
    public class GanttAllowResizeBarCheckItem : GanttCommandBarCheckItem {
        protected override GanttCommandId CommandId {
            get { return GanttCommandId.ChangeAllowResize; }
        }
    }
}
