/*
 * Prints a Gantt control through the tree list printer, taking print appearances from a
 * Gantt-specific collection. The as-cast hands that collection null if the tree list is not a
 * GanttControl.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Printing;

namespace DevExpress.XtraGantt.Printing {
    public class GanttControlPrinter : TreeListPrinter {
        public GanttControlPrinter(GanttControl gantt) : base(gantt) { 
        }
        protected override TreeListPrintAppearanceCollection CreatePrintAppearance(TreeList gantt) {
            return new GanttControlPrintAppearanceCollection(gantt as GanttControl);
        }
    }
}
