using System;

namespace DevExpress.XtraGantt.Chart {
	public enum GanttChartItemType { Task, SummaryTask, Milestone, TextLabel, TaskDependency, Progress, SummaryTaskProgress, Baseline, SummaryTaskBaseline, MilestoneBaseline, DependencyEditingPointRight, DependencyEditingPointLeft, InteractionTooltip }
}
