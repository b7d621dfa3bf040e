/*
 * Connects a separate list of dependency records to the task tree. A
 * DependencySourceDataController, created on first use, watches that list. A new list or a Reset
 * rebuilds all dependencies from the mapped predecessor, successor, type and lag fields.
 * Single-item adds, moves, deletes and edits patch the Dependencies list and the nodes'
 * Predecessors and Successors in place. Node keys are resolved through the nodeByKey cache built
 * during task loading, and Dependencies is kept in the same order as the source list.
 */
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Data.Selection;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils.Serializing;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		DependencySourceDataController dependencyDataController;
		object dependencySource;
		[DXCategory("Data"),
		Description("Gets or sets the data source that contains values that specify dependencies between tasks."),
		AttributeProvider(typeof(IListSource)),
		DefaultValue(null)]
		public object DependencySource {
			get { return dependencySource; }
			set {
				if(dependencySource == value)
					return;
				dependencySource = value;
				// The controller's ListSourceChanged and ListChanged events, wired in
				// DependencyDataController, drive all later updates.
				DependencyDataController.SetListSource(null, DependencySource, string.Empty);
			}
		}
		void ResetDependencySource() {
			DependencySource = null;
		}
		bool ShouldSerializeDependencySource() {
			return DependencySource != null;
		}
		/// <summary>
		/// Tasks are loaded here only once the control is initialized; before that, LoadDataSource
		/// loads them.
		/// </summary>
		protected override void OnNodesLoaded() {
			base.OnNodesLoaded();
			if(IsInitialized)
				LoadTasks();
		}
		/// <summary>
		/// Created on first use with both change handlers attached once; DestroyDataController
		/// detaches them.
		/// </summary>
		protected DependencySourceDataController DependencyDataController {
			get {
				if(dependencyDataController == null) {
					dependencyDataController = new DependencySourceDataController();
					dependencyDataController.ListSourceChanged += OnDependencySourceChanged;
					dependencyDataController.ListChanged += OnDependencySourceListChanged;
				}
				return dependencyDataController;
			}
		}
		/// <summary>
		/// Applies one edited field of a source item to an existing dependency. Because isUpdated
		/// is or-assigned inside each condition, a match on an earlier descriptor makes every later
		/// block run as well, so a successor edit also re-reads predecessor, type and lag. When the
		/// new successor equals the predecessor, the dependency is unlinked from both nodes rather
		/// than becoming a self-link. Visibility is refreshed if any block ran.
		/// </summary>
		void AssignDependency(object item, GanttControlDependency dependency, PropertyDescriptor descriptor) {
			bool isUpdated = false;
			if(isUpdated |= (descriptor == DependencyDataController.SuccIdDescriptor)) {
				var newSuccessor = GetSuccessor(item);
				var predecessor = GetPredecessor(item);
				dependency.Successor.Predecessors.Remove(dependency);
				if(newSuccessor != predecessor) {
				newSuccessor.Predecessors.Add(dependency);
				} else {
					dependency.Predecessor.Successors.Remove(dependency);
				}
				dependency.Successor = newSuccessor;
			}
			if(isUpdated |= (descriptor == DependencyDataController.PredIdDescriptor)) {
				var successor = GetSuccessor(item);
				var newPredecessor = GetPredecessor(item);
				if(newPredecessor != dependency.Predecessor) {
					dependency.Predecessor.Successors.Remove(dependency);
					if(successor != newPredecessor) {
						newPredecessor.Successors.Add(dependency);
					} else {
						dependency.Successor.Predecessors.Remove(dependency);
					}
					dependency.Predecessor = newPredecessor;
				}
			}
			if(isUpdated |= (descriptor == DependencyDataController.DependencyTypeDescriptor)) {
				dependency.Type = this.GetDependencyType(item);
			}
			if(isUpdated |= (descriptor == DependencyDataController.LagDescriptor)) {
				dependency.Lag = this.GetLag(item);
			}
			if(isUpdated)
				UpdateDependencyVisibleIndex(dependency);
		}
		/// <summary>
		/// Returns null when the predecessor field is not mapped or its key is not in nodeByKey.
		/// </summary>
		GanttControlNode GetPredecessor(object item) {
			if(DependencyDataController.PredIdDescriptor == null)
				return null; 
			GanttControlNode node = null;
			nodeByKey.TryGetValue(DependencyDataController.PredIdDescriptor.GetValue(item), out node);
			return node;
		}
		GanttControlNode GetSuccessor(object item) {
			if(DependencyDataController.SuccIdDescriptor == null)
				return null;
			GanttControlNode node = null;
			nodeByKey.TryGetValue(DependencyDataController.SuccIdDescriptor.GetValue(item), out node);
			return node;
		}
		/// <summary>
		/// Unmapped fields and values that are not TimeSpan give a zero lag.
		/// </summary>
		TimeSpan GetLag(object item) {
			if(DependencyDataController.LagDescriptor == null)
				return TimeSpan.Zero;
			var value = DependencyDataController.LagDescriptor.GetValue(item) as TimeSpan?;
			if (!value.HasValue)
				return TimeSpan.Zero;
			return value.Value;
		}
		/// <summary>
		/// With no type mapping every dependency is FinishToStart.
		/// </summary>
		DependencyType GetDependencyType(object item) {
			if(DependencyDataController.DependencyTypeDescriptor == null)
				return DependencyType.FinishToStart; 
			return (DependencyType)DependencyDataController.DependencyTypeDescriptor.GetValue(item);
		}
		/// <summary>
		/// ListChangedType values above ItemChanged are the property-descriptor notifications,
		/// which are ignored. The indices in e refer to the source list; they address Dependencies
		/// directly because both lists are kept in the same order.
		/// </summary>
		void OnDependencySourceListChanged(object sender, ListChangedEventArgs e) {
			if(e.ListChangedType > ListChangedType.ItemChanged) {
				return;
			}
			if(e.ListChangedType == ListChangedType.Reset) {
				OnDependencySourceReloaded();
				return;
			}
			if(e.ListChangedType == ListChangedType.ItemMoved) {
				var item = Dependencies[e.OldIndex];
				Dependencies.RemoveAt(e.OldIndex);
				Dependencies.Insert(e.NewIndex, item);
			}
			// AddPredecessor appends at the end, so the new dependency is moved to e.NewIndex to
			// keep the two lists aligned. Example: a record inserted at index 2 of a five-item
			// list lands at Dependencies[2].
			if(e.ListChangedType == ListChangedType.ItemAdded) {
				var newItem = DependencyDataController.ListSource[e.NewIndex];
				AddPredecessor(GetSuccessor(newItem), GetPredecessor(newItem), GetDependencyType(newItem), GetLag(newItem));
				var added = Dependencies[Dependencies.Count - 1];
				Dependencies.RemoveAt(Dependencies.Count - 1);
				Dependencies.Insert(e.NewIndex, added);
				UpdateDependencyVisibleIndex(added);
			}
			// Read for the delete and change branches; for a delete, NewIndex is the removed
			// position.
			var dependency = Dependencies[e.NewIndex];
			if(e.ListChangedType == ListChangedType.ItemDeleted) {
				dependency.Successor.Predecessors.Remove(dependency);
				dependency.Predecessor.Successors.Remove(dependency);
				Dependencies.RemoveAt(e.NewIndex);
			}
			if(e.ListChangedType == ListChangedType.ItemChanged) {
				var item = DependencyDataController.ListSource[e.NewIndex];
				AssignDependency(item, dependency, e.PropertyDescriptor);
			}
		}
		void OnDependencySourceChanged(object sender, EventArgs e) {
			OnDependencySourceReloaded();
		}
		/// <summary>
		/// Descriptors are reloaded first so the Get helpers read the current mappings. The rebuild
		/// runs only when tasks are loaded and a key field exists. Clearing DependenciesAreReady
		/// makes the next CalcDependencies recompute visibility for every dependency.
		/// </summary>
		void OnDependencySourceReloaded() {
			DependencyDataController.LoadDescriptors(DependencyMappings.PredecessorFieldName, DependencyMappings.SuccessorFieldName, DependencyMappings.TypeFieldName, DependencyMappings.LagFieldName);
			if(TasksAreLoaded && !IsSimpleMode) {
				Dependencies.Clear();
				for(int i = 0; i < Tasks.Count; i++) {
					GanttControlNode node = Tasks[i].Node;
					node.Successors.Clear();
					node.Predecessors.Clear();
				}
				CreateAllDependencies();
				DependenciesAreReady = false;
				this.LayoutChanged();
			}
		}
		internal void SetLag(object arg, TimeSpan lag) {
		}
		/// <summary>
		/// Called from Dispose; the handlers are detached before disposing so no late list
		/// notification reaches the control.
		/// </summary>
		void DestroyDataController() {
			if(dependencyDataController != null) {
				dependencyDataController.ListSourceChanged -= OnDependencySourceChanged;
				dependencyDataController.ListChanged -= OnDependencySourceListChanged;
				dependencyDataController.Dispose();
			}
		}
	}
}
