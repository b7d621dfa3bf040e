using DevExpress.XtraBars.Commands;

namespace DevExpress.XtraGantt.Ribbon.Internal {
    /// <summary>
    /// Closes the generic base over GanttControl and GanttCommandId and adds nothing.
    /// </summary>
    class GanttBarController : ControlCommandBarControllerBase<GanttControl, GanttCommandId> {
    }
}
