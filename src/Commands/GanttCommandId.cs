/*
 * Identifiers for the Gantt commands. Empty is listed first, so it is the enum's default value.
 */
namespace DevExpress.XtraGantt {
	public enum GanttCommandId {
		Empty,
		ShowHorzLines,
		ChangeAllowResize,
		ChoosePanelVisibility,
		SetDefaultPanelVisibility,
		SetBothPanelsVisibility,
		SetChartPanelVisibility,
		SetTreePanelVisibility,
		ChooseFixedPanel,
		SetDefaultFixedPanel,
		SetNoneFixedPanel,
		SetChartFixedPanel,
		SetTreeFixedPanel
	}
}
