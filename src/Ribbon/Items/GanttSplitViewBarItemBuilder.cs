/*
 * Builds the split-view bar items in order: an allow-resize check item, then a panel visibility
 * sub-menu and a fixed panel sub-menu, each holding four check items.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Commands;
using System.Collections.Generic;

namespace DevExpress.XtraGantt.Ribbon {
    class GanttSplitViewBarItemBuilder : CommandBasedBarItemBuilder {
        public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
            items.Add(new GanttAllowResizeBarCheckItem());
            var panelSubItem = new GanttPanelVisibilityBarSubItem();
            items.Add(panelSubItem);
            // Children are attached through the IBarSubItem interface. Each sub-item is added to
            // the list before its children are attached to it.
            IBarSubItem container = panelSubItem;

            // The visibility choices are added in the order Default, Both, Chart, Tree.
            container.AddBarItem(new GanttPanelVisibilityDefaultBarCheckItem());
            container.AddBarItem(new GanttPanelVisibilityBothBarCheckItem());
            container.AddBarItem(new GanttPanelVisibilityChartBarCheckItem());
            container.AddBarItem(new GanttPanelVisibilityTreeBarCheckItem());

            var fixedPanelSubItem = new GanttFixedPanelBarSubItem();
            items.Add(fixedPanelSubItem);
            IBarSubItem fixedPanelContainer = fixedPanelSubItem;
            // The fixed panel choices are added in the order Default, None, Chart, Tree.
            fixedPanelContainer.AddBarItem(new GanttFixedPanelDefaultBarCheckItem());
            fixedPanelContainer.AddBarItem(new GanttFixedPanelNoneBarCheckItem());
            fixedPanelContainer.AddBarItem(new GanttFixedPanelChartBarCheckItem());
            fixedPanelContainer.AddBarItem(new GanttFixedPanelTreeBarCheckItem());
        }
    }
}
