using DevExpress.XtraBars.Commands;

namespace DevExpress.XtraGantt.Ribbon {
    /// <summary>
    /// Closes the generic base over GanttControl and GanttCommandId and adds nothing.
    /// </summary>
    public abstract class GanttCommandBarCheckItem : ControlCommandBarCheckItem<GanttControl, GanttCommandId> {
    }
}
