/*
 * Supplies Gantt-specific ribbon and bar generation managers to the shared bar generation
 * framework, one for the ribbon layout and one for the classic bar layout. Both overrides pass the
 * creator, container and bar controller through unchanged.
 */
using DevExpress.XtraBars.Commands;
using DevExpress.XtraBars.Commands.Design;
using DevExpress.XtraBars.Commands.Internal;
using System.ComponentModel;

namespace DevExpress.XtraGantt.Ribbon.Internal {
    public class GanttBarGenerationManagerFactory : BarGenerationManagerFactory<GanttControl, GanttCommandId> {
        protected override RibbonGenerationManager<GanttControl, GanttCommandId> CreateRibbonGenerationManagerInstance(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<GanttControl, GanttCommandId> barController) {
            return new GanttRibbonGenerationManager(creator, container, barController);
        }

        protected override BarGenerationManager<GanttControl, GanttCommandId> CreateBarGenerationManagerInstance(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<GanttControl, GanttCommandId> barController) {
            return new GanttBarGenerationManager(creator, container, barController);
        }
    }
}
