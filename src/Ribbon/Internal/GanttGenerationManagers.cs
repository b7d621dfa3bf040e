using DevExpress.XtraBars.Commands;
using DevExpress.XtraGantt.Localization;
using System.ComponentModel;

namespace DevExpress.XtraGantt.Ribbon.Internal {
    /// <summary>
    /// Puts the split-view items in a group on the view page of the chart-tools category.
    /// </summary>
    class GanttRibbonGenerationManager : RibbonGenerationManager<GanttControl, GanttCommandId> {
        public GanttRibbonGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<GanttControl, GanttCommandId> barController) : base(creator, container, barController) {
        }
        public override void AddNewBars() {
            AddPageGroup<GanttChartToolsRibbonPageCategory, GanttViewRibbonPage, GanttSplitViewRibbonPageGroup>(new GanttSplitViewBarItemBuilder());
        }
    }
    /// <summary>
    /// Without a ribbon, the same builder fills a single bar titled with the localized split-view
    /// caption.
    /// </summary>
    class GanttBarGenerationManager : BarGenerationManager<GanttControl, GanttCommandId> {
        public GanttBarGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<GanttControl, GanttCommandId> barController) : base(creator, container, barController) {
        }
        public override void AddNewBars() {
            AddBar(GanttLocalizer.GetString(GanttStringId.SplitViewRibbonPageGroupCaption), new GanttSplitViewBarItemBuilder());
        }
    }
}
