/*
 * Says which chart layer a hit test found: none, a task or a dependency; None is zero.
 */
namespace DevExpress.XtraGantt.ViewInfo {
    internal enum ChartHitTestLayer {
        None,
        Task,
        Dependency
    }
}
