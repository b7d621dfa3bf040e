/*
 * Ribbon page group whose caption is read from GanttLocalizer on every DefaultText call, following
 * the current localization.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttSplitViewRibbonPageGroup : GanttRibbonPageGroup {
        public override string DefaultText {
            get { return GanttLocalizer.GetString(GanttStringId.SplitViewRibbonPageGroupCaption); }
        }
    }
}
