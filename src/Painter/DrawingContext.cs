/*
 * Separates on-screen drawing from printing; Regular is the zero default.
 */
namespace DevExpress.XtraGantt.Painter {
    internal enum DrawingContext {
        Regular,
        Printing
    }
}
