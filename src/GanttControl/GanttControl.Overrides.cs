/*
 * Adds the Gantt options and mappings, DPI scaling of the ruler and splitter, and skin-change
 * handling on top of the tree list's own.
 */
using System;
using DevExpress.Utils.DPI;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		/// <summary>
		/// Base options come first, then the splitter options and the three mapping objects.
		/// </summary>
		protected override void CreateAllOptions() {
			base.CreateAllOptions();
			optionsSplitter = CreateOptionsSplitter();
			chartMappings = CreateChartMappings();
			treeListMappings = CreateTreeListMappings();
			dependencyMappings = CreateDependencyMappings();
		}
		/// <summary>
		/// The ruler height is scaled vertically and the splitter position horizontally.
		/// </summary>
		protected override void OnScaleTreeListCore(ScaleHelper scaleHelper) {
			base.OnScaleTreeListCore(scaleHelper);
			TimescaleRulerHeight = scaleHelper.ScaleVertical(TimescaleRulerHeight);
			SplitterPosition = scaleHelper.ScaleHorizontal(SplitterPosition);
			OptionsSplitter.Scale(scaleHelper);
		}
		/// <summary>
		/// A skin change clears cached ruler masks and element looks, then rechecks zoom against
		/// the main ruler's unit and count.
		/// </summary>
		protected override void OnLookAndFeel_StyleChanged(object sender, EventArgs e) {
			base.OnLookAndFeel_StyleChanged(sender, e);
			this.ViewInfo.ChartViewInfo.RulerCalculator.ResetMaskCache();
			this.ElementsLookAndFeelInternal.ClearCache();
			CheckZoom(false);
		}
		protected internal void CheckZoom(bool isLoading = false) {
			this.ViewInfo.ChartViewInfo.CheckZoom(new GanttZoomInfo(OptionsMainTimeRuler.Unit, OptionsMainTimeRuler.Count), isLoading);
		}
	}
}
