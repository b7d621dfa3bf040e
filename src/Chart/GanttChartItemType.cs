/*
 * Lists the kinds of chart items, from task shapes, progress and baselines to dependency editing
 * points and tooltips.
 */
using System;

namespace DevExpress.XtraGantt.Chart {
	public enum GanttChartItemType { Task, SummaryTask, Milestone, TextLabel, TaskDependency, TaskProgress, SummaryTaskProgress, Baseline, SummaryTaskBaseline, MilestoneBaseline, DependencyEditingPointRight, DependencyEditingPointLeft, InteractionTooltip }
}
