/*
 * Decides which dependency lines are drawn. The visible row indices of each dependency's two tasks
 * are cached on the dependency, and only dependencies with both ends on visible rows get chart
 * layout, which is recomputed after each rebuild of the rows.
 */
using System;
using System.Collections.Generic;
namespace DevExpress.XtraGantt {
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraGantt.Chart.Item.Dependency;
	using DevExpress.XtraGantt.Scheduling;
	public partial class GanttControl {
		/// <summary>
		/// Cleared whenever visible indices change; while it is false, CalcDependencies refreshes
		/// each dependency's cached indices.
		/// </summary>
		bool DependenciesAreReady;
		internal void CalcDependencies(GanttControlViewInfo viewInfo) {
			if(!TasksAreLoaded || IsSimpleMode)
				return;
			CalcVisibleIndices();
			List<GanttControlDependency> dependencies = Dependencies;
			Func<int, GanttControlTask> unsafeGetObject = Tasks.UnsafeGetObject;
			int topVisibleRowIndex = TopVisibleNodeIndex;
			int bottomVisibleRowIndex = viewInfo.RowsInfo.Count - 1;
			for(int i = 0; i < dependencies.Count; i++) {
				GanttControlDependency dependency = dependencies[i];
				if(dependency != null && dependency.Successor != null && dependency.Predecessor != null) {
					if(!DependenciesAreReady) {
						UpdateDependencyVisibleIndex(dependency);
					}
					if(dependency.Visible) {
						viewInfo.ChartViewInfo.CalcDependencyInfo(topVisibleRowIndex, bottomVisibleRowIndex, dependency, unsafeGetObject);
					}
				}
			}
			DependenciesAreReady = true;
		}
		/// <summary>
		/// A line is shown only when both tasks have a visible row (index above -1) and the rows
		/// differ. A task inside a collapsed parent has -1, which hides its lines. Example: rows 3
		/// and 7 give a visible line.
		/// </summary>
		internal void UpdateDependencyVisibleIndex(GanttControlDependency dependency) {
			int predecessorVisibleIndex = visibleIndicesCache[dependency.Predecessor.Id];
			int successorVisibleIndex = visibleIndicesCache[dependency.Successor.Id];
			dependency.Visible = predecessorVisibleIndex != successorVisibleIndex && predecessorVisibleIndex > -1 && successorVisibleIndex > -1;
			dependency.PredecessorVisibleIndex = predecessorVisibleIndex;
			dependency.SuccessorVisibleIndex = successorVisibleIndex;
		}
		/// <summary>
		/// Dependency layout is recomputed after the base rebuilds rows, since the rows decide
		/// which ends are visible.
		/// </summary>
		protected override void RecreateRowsInfoCore() {
			base.RecreateRowsInfoCore();
			ViewInfo.ChartViewInfo.CalcDependencies(ViewInfo);
		}
	}
}
