// Stand-in for the tree list's data layer: bound, hierarchical and unbound rows and their column infos (the maker's suite, which cannot be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Internal {
	public enum DataType { Unbound, List, ServerMode }
	public enum ServiceColumnEnum { KeyColumn, ParentColumn }
}
namespace DevExpress.XtraTreeList.Data {
	public class DataColumnInfo {
		public DataColumnInfo(PropertyDescriptor descriptor) { Descriptor = descriptor; }
		public PropertyDescriptor Descriptor { get; }
		public string Name { get { return Descriptor.Name; } }
		public string Caption { get { return Descriptor.DisplayName; } }
		public Type Type { get { return Descriptor.PropertyType; } }
		public bool ReadOnly { get { return Descriptor.IsReadOnly; } }
		internal object Convert(object value) {
			Type type = Nullable.GetUnderlyingType(Type) ?? Type;
			if(TreeListData.IsNull(value))
				return typeof(DataRowView).IsAssignableFrom(Descriptor.ComponentType) ? DBNull.Value : null;
			if(type.IsInstanceOfType(value))
				return value;
			return type.IsEnum ? Enum.ToObject(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
	public class DataColumnInfoCollection : IEnumerable<DataColumnInfo> {
		readonly List<DataColumnInfo> list = new List<DataColumnInfo>();
		public int Count { get { return list.Count; } }
		public DataColumnInfo this[int index] { get { return list[index]; } }
		public DataColumnInfo this[string name] { get { return list.Find(info => info.Name == name); } }
		internal void Populate(PropertyDescriptorCollection descriptors) {
			list.Clear();
			foreach(PropertyDescriptor descriptor in descriptors)
				if(!IsDetailDescriptor(descriptor))
					list.Add(new DataColumnInfo(descriptor));
		}
		protected virtual bool IsDetailDescriptor(PropertyDescriptor descriptor) {
			return typeof(IList).IsAssignableFrom(descriptor.PropertyType) && descriptor.PropertyType != typeof(byte[]);
		}
		public IEnumerator<DataColumnInfo> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
	public class ListDataColumnInfoCollection : DataColumnInfoCollection {
		public ListDataColumnInfoCollection(ListData data) { Data = data; }
		protected ListData Data { get; }
	}
	public class HierarchicalListDataColumnInfoCollection : ListDataColumnInfoCollection {
		public HierarchicalListDataColumnInfoCollection(HierarchicalListData data) : base(data) { }
		protected override bool IsDetailDescriptor(PropertyDescriptor descriptor) {
			return base.IsDetailDescriptor(descriptor) || descriptor.Name == Data.TreeList.ChildListFieldName;
		}
	}
	public class TreeListData {
		DataColumnInfoCollection columns;
		protected internal TreeListData(TreeList treeList, IList list) {
			TreeList = treeList;
			List = list;
		}
		public TreeList TreeList { get; }
		internal IList List { get; }
		public virtual IList DataList { get { return List; } }
		public virtual DataType DataType { get { return DataType.List; } }
		public DataColumnInfoCollection Columns { get { return columns ?? (columns = CreateColumns()); } }
		protected virtual DataColumnInfoCollection CreateColumns() { return new DataColumnInfoCollection(); }
		internal virtual PropertyDescriptorCollection GetDescriptors() { return ListBindingHelper.GetListItemProperties(List); }
		internal void PopulateColumns() { Columns.Populate(GetDescriptors()); }
		public DataColumnInfo GetDataColumnInfo(string name) { return Columns[name]; }
		public string GetColumnNameByColumnID(object columnId) {
			if(columnId is TreeListColumn)
				return ((TreeListColumn)columnId).FieldName;
			if(columnId is DataColumnInfo)
				return ((DataColumnInfo)columnId).Name;
			if(columnId is int)
				return Columns[(int)columnId].Name;
			return columnId as string;
		}
		public object GetValue(int nodeId, object columnId) {
			DataColumnInfo info = Columns[GetColumnNameByColumnID(columnId)];
			return info == null ? null : info.Descriptor.GetValue(DataList[nodeId]);
		}
		internal void SetValue(object row, DataColumnInfo info, object value) {
			if(info != null)
				info.Descriptor.SetValue(row, info.Convert(value));
		}
		public static bool IsNull(object value) { return value == null || value is DBNull; }
		internal virtual int[] GetParentIndices() {
			int count = DataList.Count;
			int[] parents = new int[count];
			DataColumnInfo key = Columns[TreeList.KeyFieldName], parent = Columns[TreeList.ParentFieldName];
			Dictionary<object, int> rows = new Dictionary<object, int>();
			for(int i = 0; i < count && key != null; i++) {
				object value = key.Descriptor.GetValue(DataList[i]);
				if(!IsNull(value) && !rows.ContainsKey(value))
					rows.Add(value, i);
			}
			for(int i = 0; i < count; i++) {
				object value = parent?.Descriptor.GetValue(DataList[i]);
				int index;
				parents[i] = !IsNull(value) && rows.TryGetValue(value, out index) && index != i ? index : -1;
			}
			return parents;
		}
		internal virtual object AddRow(object[] values, TreeListNode parent) {
			IBindingList bindingList = List as IBindingList;
			object row = bindingList != null && bindingList.AllowNew ? bindingList.AddNew() : Activator.CreateInstance(ListBindingHelper.GetListItemType(List));
			if(bindingList == null || !bindingList.AllowNew)
				List.Add(row);
			for(int i = 0; i < values.Length && i < Columns.Count; i++)
				SetValue(row, Columns[i], values[i]);
			if(parent != null)
				SetValue(row, Columns[TreeList.ParentFieldName], GetValue(parent.Id, TreeList.KeyFieldName));
			(row as IEditableObject)?.EndEdit();
			(List as ICancelAddNew)?.EndNew(List.IndexOf(row));
			return row;
		}
		internal virtual void RemoveRow(int id) { List.RemoveAt(id); }
	}
	public class ListData : TreeListData {
		public ListData(TreeList treeList, IList list) : base(treeList, list) { }
		protected override DataColumnInfoCollection CreateColumns() { return new ListDataColumnInfoCollection(this); }
	}
	public class HierarchicalListData : ListData {
		readonly List<object> rows = new List<object>();
		readonly List<int> parents = new List<int>();
		readonly PropertyDescriptor children;
		public HierarchicalListData(TreeList treeList, IList list) : base(treeList, list) {
			children = ListBindingHelper.GetListItemProperties(list).Find(treeList.ChildListFieldName, false);
			Flatten(list, -1);
		}
		void Flatten(IList list, int parent) {
			foreach(object item in list) {
				rows.Add(item);
				parents.Add(parent);
				IList childList = children.GetValue(item) as IList;
				if(childList != null)
					Flatten(childList, rows.Count - 1);
			}
		}
		public override IList DataList { get { return rows; } }
		protected override DataColumnInfoCollection CreateColumns() { return new HierarchicalListDataColumnInfoCollection(this); }
		internal override int[] GetParentIndices() { return parents.ToArray(); }
		IList GetOwnerList(int parent) { return parent < 0 ? List : (IList)children.GetValue(rows[parent]); }
		internal override object AddRow(object[] values, TreeListNode parent) {
			object row = Activator.CreateInstance(ListBindingHelper.GetListItemType(List));
			for(int i = 0; i < values.Length && i < Columns.Count; i++)
				SetValue(row, Columns[i], values[i]);
			GetOwnerList(parent == null ? -1 : parent.Id).Add(row);
			rows.Add(row);
			parents.Add(parent == null ? -1 : parent.Id);
			return row;
		}
		internal override void RemoveRow(int id) {
			GetOwnerList(parents[id]).Remove(rows[id]);
			rows.RemoveAt(id);
			parents.RemoveAt(id);
			for(int i = 0; i < parents.Count; i++)
				if(parents[i] > id)
					parents[i]--;
		}
	}
	class UnboundListData : ListData {
		public UnboundListData(TreeList treeList) : base(treeList, new List<object>()) { }
		public override DataType DataType { get { return DataType.Unbound; } }
		internal override PropertyDescriptorCollection GetDescriptors() {
			TreeListColumnCollection columns = TreeList.Columns;
			return new PropertyDescriptorCollection(columns.Where(column => column.FieldName.Length > 0).Select(column => new UnboundColumnDescriptor(column.FieldName, columns.IndexOf(column))).ToArray());
		}
		internal override object AddRow(object[] values, TreeListNode parent) {
			List<object> row = new List<object>(values);
			List.Add(row);
			return row;
		}
	}
	class UnboundColumnDescriptor : PropertyDescriptor {
		readonly int index;
		public UnboundColumnDescriptor(string name, int index) : base(name, null) { this.index = index; }
		public override Type ComponentType { get { return typeof(List<object>); } }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType { get { return typeof(object); } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { SetValue(component, null); }
		public override bool ShouldSerializeValue(object component) { return false; }
		public override object GetValue(object component) {
			List<object> row = (List<object>)component;
			return index < row.Count ? row[index] : null;
		}
		public override void SetValue(object component, object value) {
			List<object> row = (List<object>)component;
			while(row.Count <= index)
				row.Add(null);
			row[index] = value;
		}
	}
}
