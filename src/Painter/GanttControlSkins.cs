using DevExpress.Skins;
using DevExpress.XtraGantt.Chart;

namespace DevExpress.XtraGantt {
	/// <summary>
	/// Names of skin elements and skin properties. The milestone names come from enum member names,
	/// so they follow any rename of those members.
	/// </summary>
	public static class GanttControlSkins {
		public const string SkinTimescaleHeader = "TimescaleHeader", SkinChartFocusedRow = "ChartFocusedRow", SkinDependencyArrow = "DependencyArrow", SkinDependencyEditingPoint = "DependencyEditingPoint",
			SkinMilestone = nameof(GanttChartItemType.Milestone), SkinMilestoneBaseline = nameof(GanttChartItemType.MilestoneBaseline);
		public const string OptChartBackgroundColor = "ChartBackgroundColor", OptChartVerticalLineColor = "ChartVerticalLineColor", OptChartTextColor = "ChartTextColor",
			OptChartHolidayBackgroundColor = "ChartHolidayBackgroundColor", OptChartHolidayBackgroundOpacity = "ChartHolidayBackgroundOpacity", OptDependencyOpacity = "DependencyOpacity",
			OptInteractionTooltipValueFontSizeDelta = "InteractionTooltipValueFontSizeDelta", OptInteractionTooltipValueFontBold = "InteractionTooltipValueFontBold",
			OptInteractionTooltipValueFontColor = "InteractionTooltipValueFontColor", OptInteractionTooltipCaptionFontSizeDelta = "InteractionTooltipCaptionFontSizeDelta",
			OptInteractionTooltipCaptionFontBold = "InteractionTooltipCaptionFontBold", OptInteractionTooltipCaptionFontColor = "InteractionTooltipCaptionFontColor";
		/// <summary>
		/// Gantt skin lookups through this helper resolve against the common skin for the provider.
		/// </summary>
		public static Skin GetSkin(ISkinProviderEx provider) {
			return CommonSkins.GetSkin(provider);
		}
	}
}
