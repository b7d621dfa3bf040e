/*
 * Ribbon page category whose caption is looked up from GanttLocalizer each time DefaultText is
 * read, so it follows the current localization.
 */
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Ribbon {
    public class GanttChartToolsRibbonPageCategory: GanttRibbonPageCategory {
        public override string DefaultText {
            get { return GanttLocalizer.GetString(GanttStringId.ChartToolsRibbonPageCategoryCaption); }
        }
    }
}
