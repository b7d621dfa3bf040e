/*
 * Generates command bars for a Gantt control at run time, using the Gantt bar controller and the
 * Gantt generation manager factory. The target container is picked by the base ChooseBarContainer
 * from the ribbons found around the control and the bar manager given to the constructor.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Commands;
using DevExpress.XtraBars.Commands.Design;
using DevExpress.XtraBars.Ribbon;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGantt.Ribbon.Internal {
    public class GanttRunTimeBarsGenerator : RunTimeBarsGenerator<GanttControl, GanttCommandId> {
        /// <summary>
        /// May be null, in which case only ribbons are offered as candidates.
        /// </summary>
        BarManager barManager;
        GanttControl gantt;
        public GanttRunTimeBarsGenerator(GanttControl gantt, BarManager barManager) : base(gantt) { 
            this.gantt = gantt;
            this.barManager = barManager;
        }
        public override Component GetBarContainer() {
            List<Component> options = new List<Component>();
            // Walks up from the control's parent to the top-level control. At each level only
            // direct children are checked, so a ribbon nested deeper is missed. Candidates are
            // listed starting from the nearest ancestor.
            for (Control ctrl = gantt.Parent; ctrl != null; ctrl = ctrl.Parent) {
                for(int i = 0; i < ctrl.Controls.Count; i++) {
                    Control control = ctrl.Controls[i];
                    if (control is RibbonControl)
                        options.Add(control);
                }
            }
            // The bar manager, when there is one, is added after all the ribbons.
            if (barManager != null)
                options.Add(barManager);
            return ChooseBarContainer(options);
        }
        protected override ControlCommandBarControllerBase<GanttControl, GanttCommandId> CreateBarController() {
            return new GanttBarController();
        }

        protected override BarGenerationManagerFactory<GanttControl, GanttCommandId> CreateBarGenerationManagerFactory() {
            return new GanttBarGenerationManagerFactory();
        }
    }
}
