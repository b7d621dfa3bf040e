/*
 * Holds the three mapping objects that tie data-source fields to task values: chart fields (dates,
 * duration, progress, text, tooltip, predecessors and baselines), the tree's key and parent
 * fields, and the dependency-source fields. When a chart mapping changes, OnChartMappingsChanged
 * either rebuilds the scheduling strategy or re-reads the affected value into every loaded task,
 * then relayouts. A dependency mapping change reloads the dependency source. The typed field
 * readers used throughout the control, and the timescale ruler height and count settings, are here
 * too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using Base = DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.About;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Editors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Policies;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Extensions;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Utils.Behaviors;
using DevExpress.Data.Selection;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;
using DevExpress.Utils.DirectXPaint;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGantt.Printing;
using DevExpress.Printing;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraGantt.Internal;
using System.Linq;
using DevExpress.XtraGantt.ToolboxIcons;
using DevExpress.XtraPrinting;
using DevExpress.Data.Printing;
using DevExpress.Utils.Design.DataAccess;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.Data.Access;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.Data.Helpers;
using DevExpress.Utils.Design;
using DevExpress.Data.Helpers.Observables;
using DevExpress.XtraGantt.Scrolling;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		GanttChartMappings chartMappings;
		TreeListMappings treeListMappings;
		GanttDependencyMappings dependencyMappings;
		/// <summary>
		/// Created by CreateChartMappings during CreateAllOptions; the designer serializes its
		/// content rather than the object itself.
		/// </summary>
		[Description("Provides access to settings specified based on data source field names: task captions, task start and finish dates, task progress, etc."), Category("Options"),
#pragma warning disable DX1006
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public GanttChartMappings ChartMappings { get { return chartMappings; } }
#pragma warning restore DX1006
		/// <summary>
		/// Attribute carrying the designer's binding suggestions, applied to GanttControl itself.
		/// Each entry names a mapping property path, a caption and a description. The suggest
		/// variants add candidate field names separated by semicolons, plus an expected type or
		/// null.
		/// </summary>
		[
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("TreeListMappings.KeyFieldName", "Key Field", "The key field of the data source bound to the Tree List control", "Id;Key", null),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("TreeListMappings.ParentFieldName", "Parent Field", "The data source field identifying the parent record in this data source.", "ParentId;ParentKey", null),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("ChartMappings.StartDateFieldName", "StartDate Field", "The data source field identifying the task's start date.", "Start;StartDate;StartTime", typeof(DateTime)),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("ChartMappings.FinishDateFieldName", "FinishDate Field", "The data source field identifying the task's finish date.", "End;EndDate;EndTime;Finish;FinishDate;FinishTime", typeof(DateTime)),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("ChartMappings.ProgressFieldName", "Progress Field", "The data source field identifying the task's progress.", "Progress", null),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.CustomBindingProperty("ChartMappings.BaselineStartDateFieldName", "Baseline StartDate Field", "The data source field that specifies a task's baseline start date. The baseline start field shows the planned beginning date for a task."),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.CustomBindingProperty("ChartMappings.BaselineFinishDateFieldName", "Baseline FinishDate Field", "The data source field that specifies a task's baseline finish date. The baseline finish field shows the planned completion date for a task"),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.CustomBindingProperty("ChartMappings.BaselineDurationFieldName", "Baseline Duration Field", "The data source field that specifies a task's baseline duration. The baseline duration field shows the original span of time planned to complete a task"),
		DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("ChartMappings.PredecessorsFieldName", "Predecessors Field", "The data source field that specifies a task's predecessors. This field contains ID keys for predecessor tasks on which the current task depends.", "Predecessors;PredecessorIds", null)
		 ]
		protected class GanttCustomBindingPropertiesAttribute : DevExpress.Utils.Design.DataAccess.CustomBindingPropertiesAttribute { }
		/// <summary>
		/// Virtual factories let a derived control supply its own mapping types; CreateAllOptions
		/// calls all three.
		/// </summary>
		protected virtual GanttChartMappings CreateChartMappings() {
			return new GanttChartMappings(this);
		}
		bool ShouldSerializeChartMappings() { return ChartMappings.ShouldSerializeCore(this); }
		void ResetChartMappings() { ChartMappings.Reset(); }
		/// <summary>
		/// Switches on the changed property's name. The date and duration mappings pick a new
		/// strategy from the columns now present, but only after initialization, and rerun it over
		/// every task while widening the chart range. The baseline mappings rebuild the baseline
		/// strategy and recalculate baselines the same way. The progress, text and tooltip mappings
		/// re-read one value per task. The predecessors mapping rebuilds every dependency. Any
		/// other name is ignored, and nothing relayouts before tasks are loaded.
		/// </summary>
		protected internal virtual void OnChartMappingsChanged(object sender, BaseOptionChangedEventArgs e) {
			switch(e.Name) {
				case "StartDateFieldName":
				case "FinishDateFieldName":
				case "DurationFieldName":
					if(this.IsInitialized) {
						// The strategy is replaced before the loop so every task uses the new
						// field set.
						schedulingStrategyCore = CreateSchedulingStrategy();
						if(this.TasksAreLoaded) {
							foreach(GanttControlTask task in Tasks) {
								SchedulingStrategy.Calculate(task, task.Node.Id);
								UpdateChartStartAndFinish(task);
							}
							this.LayoutChanged();
						}
					}
					break;
				case "BaselineStartDateFieldName":
				case "BaselineFinishDateFieldName":
				case "BaselineDurationFieldName":
					if(IsInitialized) {
						baselineSchedulingStrategyCore = CreateBaselineSchedulingStrategy();
						if(TasksAreLoaded) {
							foreach(GanttControlTask task in Tasks) {
								SchedulingStrategy.CalculateBaseline(task, task.Node.Id);
								UpdateChartStartAndFinish(task);
							}
							LayoutChanged();
						}
					}
					break;
				case "ProgressFieldName":
					if(this.TasksAreLoaded) {
						foreach(GanttControlTask task in Tasks) {
							// CalcProgress divides the stored percentage by 100.
							task.Progress = CalcProgress(task.Node.Id);
						}
						this.LayoutChanged();
					}
					break;
				case "TextFieldName":
					if(this.TasksAreLoaded) {
						foreach(GanttControlTask task in Tasks) {
							task.Text = GetText(task.Node.Id);
						}
						this.LayoutChanged();
					}
					break;
				case "InteractionTooltipTextFieldName":
					if(this.TasksAreLoaded) {
						foreach(GanttControlTask task in Tasks) {
							task.TooltipText = GetTooltipText(task.Node.Id);
						}
						this.LayoutChanged();
					}
					break;
				case "PredecessorsFieldName":
					// Skipped in simple mode, where there is no key field to resolve predecessor
					// keys against.
					if(this.TasksAreLoaded && !IsSimpleMode) {
						ClearDependenciesInTasks();
						CreateAllDependencies();
						this.LayoutChanged();
					}
					break;
			}
		}
		/// <summary>
		/// Any dependency mapping change reloads descriptors and rebuilds every dependency.
		/// </summary>
		protected internal void OnDependencyMappingsChanged() {
			OnDependencySourceReloaded();
		}
		/// <summary>
		/// Only a change of key column with loaded tasks, in unbound or server mode, is handled.
		/// IsSimpleMode is assigned inside the condition. If the new key field has no data column,
		/// dependencies and the key cache are cleared and the method returns. Otherwise the key
		/// cache is rebuilt from all nodes and dependencies are recreated.
		/// </summary>
		protected override void ServiceColumnChanged(XtraTreeList.Internal.ServiceColumnEnum servColumn, string columnName) {
			base.ServiceColumnChanged(servColumn, columnName);
			if(!TasksAreLoaded)
				return;
			if(servColumn == XtraTreeList.Internal.ServiceColumnEnum.KeyColumn) {
				if(IsUnboundMode || base.Data.DataType == XtraTreeList.Internal.DataType.ServerMode) {
					if(((IsSimpleMode = Data.GetDataColumnInfo(TreeListMappings.KeyFieldName) == null))) {
						dependencies.Clear();
						if(nodeByKey != null)
							nodeByKey.Clear();
						ClearDependenciesInTasks();
						return;
					} else {
						CreateNodeByKeyCache(Data.DataList.Count, NodesIterator.All);
						CreateAllDependencies();
						LayoutChanged();
					}
				}
			}
		}
		/// <summary>
		/// Its KeyFieldName decides at load whether tasks are loaded with keys and dependencies or
		/// in simple mode.
		/// </summary>
		[Description("Provides access to options specified based on data source field names and tree list column object."), Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public TreeListMappings TreeListMappings { get { return treeListMappings; } }
		protected virtual TreeListMappings CreateTreeListMappings() {
			return new TreeListMappings(this);
		}
		bool ShouldSerializeTreeListMappings() { return TreeListMappings.ShouldSerializeCore(this); }
		void ResetTreeListMappings() { TreeListMappings.Reset(); }
		[Description("Provides access to data source field names that specify dependencies between tasks (dependency type, time lag, predecessor, and successor)."), Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public GanttDependencyMappings DependencyMappings { get { return dependencyMappings; } }
		protected virtual GanttDependencyMappings CreateDependencyMappings() {
			return new GanttDependencyMappings(this);
		}
		bool ShouldSerializeDependencyMappings() { return DependencyMappings.ShouldSerializeCore(this); }
		void ResetDependencyMappings() { DependencyMappings.Reset(); }
		#region Mapped values
		/// <summary>
		/// Each reader returns null or the type's default when the field is unmapped or empty,
		/// holds DBNull, or holds another type; nothing is converted.
		/// </summary>
		public DateTime? GetStartDate(int id) {
			return GetValue<DateTime?>(id, ChartMappings.StartDateFieldName);
		}
		public DateTime? GetFinishDate(int id) {
			return GetValue<DateTime?>(id, ChartMappings.FinishDateFieldName);
		}
		public TimeSpan? GetDuration(int id) {
			return GetValue<TimeSpan?>(id, ChartMappings.DurationFieldName);
		}
		/// <summary>
		/// Node overloads read by node.Id, the same index Tasks uses.
		/// </summary>
		public DateTime? GetStartDate(GanttControlNode node) {
			return GetStartDate(node.Id);
		}
		public DateTime? GetFinishDate(GanttControlNode node) {
			return GetFinishDate(node.Id);
		}
		public TimeSpan? GetDuration(GanttControlNode node) {
			return GetDuration(node.Id);
		}
		public DateTime? GetBaselineStartDate(int id) {
			return GetValue<DateTime?>(id, ChartMappings.BaselineStartDateFieldName);
		}
		public DateTime? GetBaselineFinishDate(int id) {
			return GetValue<DateTime?>(id, ChartMappings.BaselineFinishDateFieldName);
		}
		public TimeSpan? GetBaselineDuration(int id) {
			return GetValue<TimeSpan?>(id, ChartMappings.BaselineDurationFieldName);
		}
		public DateTime? GetBaselineStartDate(GanttControlNode node) {
			return GetBaselineStartDate(node.Id);
		}
		public DateTime? GetBaselineFinishDate(GanttControlNode node) {
			return GetBaselineFinishDate(node.Id);
		}
		public TimeSpan? GetBaselineDuration(GanttControlNode node) {
			return GetBaselineDuration(node.Id);
		}
		/// <summary>
		/// Progress comes back raw as object; CalcProgress turns it into a fraction from 0 to 1.
		/// </summary>
		public object GetProgress(int id) {
			return GetValue<object>(id, ChartMappings.ProgressFieldName);
		}
		public object GetProgress(GanttControlNode node) {
			return GetProgress(node.Id);
		}
		/// <summary>
		/// May be a string of separated keys, a collection of keys or a single key;
		/// ParseDependencies handles all three.
		/// </summary>
		public object GetPredecessors(int id) {
			return GetValue<object>(id, ChartMappings.PredecessorsFieldName);
		}
		public object GetPredecessors(TreeListNode node) {
			return GetPredecessors(node.Id);
		}
		public string GetText(int id) {
			return GetValue<string>(id, ChartMappings.TextFieldName);
		}
		public string GetText(TreeListNode node) {
			return GetText(node.Id);
		}
		public string GetTooltipText(int id) {
			return GetValue<string>(id, ChartMappings.InteractionTooltipTextFieldName);
		}
		/// <summary>
		/// Same as GetText: a node's name is its mapped text.
		/// </summary>
		public string GetName(TreeListNode node) {
			return GetText(node.Id);
		}
		/// <summary>
		/// Checks the type only and does no conversion, so a start field holding text yields null
		/// rather than a parsed date. With T as object, any non-null value is returned unchanged.
		/// </summary>
		T GetValue<T>(int id, string fieldName) {
			object value = Data.GetValue(id, fieldName);
			if(value == null || value is DBNull)
				return default(T);
			if(value is T)
				return (T)value;
			return default(T);
		}
		#endregion
		/// <summary>
		/// Height and both indents default to -1; their setters clamp lower values to -1.
		/// </summary>
		int timescaleRulerHeight;
		int timescaleLeftIndent;
		int timescaleRightIndent;
		[Description("Gets or sets the timescale ruler height."),
		 DXCategory("Appearance"),
		 DefaultValue(-1),
		 XtraSerializableProperty(XtraSerializationFlags.AutoScaleY)]
		public virtual int TimescaleRulerHeight {
			get { return timescaleRulerHeight; }
			// Values below -1 become -1; a real change notifies listeners and relayouts.
			set {
				if(value < -1)
					value = -1;
				if(TimescaleRulerHeight == value)
					return;
				timescaleRulerHeight = value;
				OnPropertyChanged();
				LayoutChanged();
			}
		}
		int timescaleRulerCount = 2;
		[
		 DXCategory("Appearance"),
		 DefaultValue(2),
		 Description("Gets or sets the number of rulers in the timescale.")
		]
		public virtual int TimescaleRulerCount {
			get { return timescaleRulerCount; }
			// Clamped to the range 1 to 3: 0 becomes 1 and 5 becomes 3.
			set {
				value = Math.Max(1, Math.Min(3, value));
				if(TimescaleRulerCount == value)
					return;
				timescaleRulerCount = value;
				OnTimescaleRulerCountChanged();
			}
		}
		/// <summary>
		/// Rulers are reinitialised before relayout so the layout sees the new count.
		/// </summary>
		protected void OnTimescaleRulerCountChanged() {
			ViewInfo.ChartViewInfo.Rulers.Init();
			OnPropertyChanged();
			LayoutChanged();
		}
		/// <summary>
		/// Exposes the inherited filtering service to other Gantt classes in the assembly.
		/// </summary>
		internal DevExpress.XtraTreeList.Internal.Filtering.TreeListFilteringService GanttFilteringService { get { return base.FilteringService; } } 
	}
}
