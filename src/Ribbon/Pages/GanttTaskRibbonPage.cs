/*
 * Command-based ribbon page whose caption is looked up from GanttLocalizer each time DefaultText
 * is read, so it stays localized.
 */
using DevExpress.XtraBars.Commands.Ribbon;
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttTaskRibbonPage : ControlCommandBasedRibbonPage {
        public override string DefaultText {
            get {
                return GanttLocalizer.GetString(GanttStringId.TaskRibbonPageCaption);
            }
        }
    }
}
