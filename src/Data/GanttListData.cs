/*
 * Adapts flat and hierarchical list data sources for a GanttControl. Each data class overrides
 * CreateColumns to build its own column info collection, and that collection reaches back through
 * Data to the owning GanttControl. There it reads ChartMappings.PredecessorsFieldName, so the
 * predecessors property is never classified as a detail descriptor, whatever the base rule says.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraGantt.Data {
	public class GanttListData : ListData {
		public GanttListData(GanttControl ganttControl, IList list)
			: base(ganttControl, list) {
		}
		/// <summary>
		/// The cast holds because the constructor only accepts a GanttControl and hands it to the
		/// base as the tree list.
		/// </summary>
		public GanttControl GanttControl { get { return (GanttControl)(TreeList); } }
		protected override DataColumnInfoCollection CreateColumns() {
			return new GanttListDataColumnInfoCollection(this);
		}
	}
	public class GanttListDataColumnInfoCollection : ListDataColumnInfoCollection {
		public GanttListDataColumnInfoCollection(GanttListData data) : base(data) { }
		protected new GanttListData Data { get { return (GanttListData)(base.Data); } }
		protected override bool IsDetailDescriptor(PropertyDescriptor descriptor) {
			// The match is by exact property name, read on every call, so changing
			// PredecessorsFieldName later changes the result. Every other descriptor keeps the
			// base answer.
			return base.IsDetailDescriptor(descriptor) && descriptor.Name != Data.GanttControl.ChartMappings.PredecessorsFieldName;
		}
	}
	public class GanttHierarchicalListData : HierarchicalListData {
		public GanttHierarchicalListData(GanttControl ganttControl, IList list)
			: base(ganttControl, list) {
		}
		/// <summary>
		/// Same cast as the flat list version; the constructor guarantees TreeList is a
		/// GanttControl.
		/// </summary>
		public GanttControl GanttControl { get { return (GanttControl)(TreeList); } }
		protected override DataColumnInfoCollection CreateColumns() {
			return new GanttHierarchicalListDataColumnInfoCollection(this);
		}
	}
	public class GanttHierarchicalListDataColumnInfoCollection : HierarchicalListDataColumnInfoCollection {
		public GanttHierarchicalListDataColumnInfoCollection(GanttHierarchicalListData data) : base(data) { }
		protected new GanttHierarchicalListData Data { get { return (GanttHierarchicalListData)(base.Data); } }
		protected override bool IsDetailDescriptor(PropertyDescriptor descriptor) {
			// Mirrors the flat list rule so both data shapes treat the predecessors field alike.
			return base.IsDetailDescriptor(descriptor) && descriptor.Name != Data.GanttControl.ChartMappings.PredecessorsFieldName;
		}
	}
}
