// Stand-in for the tree list's columns (the maker's suite, which cannot be had here).
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns {
	public class TreeListColumn {
		string fieldName = string.Empty, caption;
		int width = 100;
		internal int visibleIndex = -1;
		public TreeList TreeList { get; internal set; }
		public string FieldName {
			get { return fieldName; }
			set {
				fieldName = value ?? string.Empty;
				TreeList?.OnColumnsChanged();
			}
		}
		public string Caption {
			get { return caption ?? fieldName; }
			set {
				caption = value;
				TreeList?.LayoutChanged();
			}
		}
		public int Width {
			get { return width; }
			set {
				width = value;
				TreeList?.LayoutChanged();
			}
		}
		public bool Visible {
			get { return visibleIndex >= 0; }
			set {
				if(value != Visible)
					VisibleIndex = value ? int.MaxValue : -1;
			}
		}
		public int VisibleIndex {
			get { return visibleIndex; }
			set {
				if(TreeList == null)
					visibleIndex = value < 0 ? -1 : value;
				else
					TreeList.SetColumnVisibleIndex(this, value);
			}
		}
	}
	public class TreeListColumnCollection : Collection<TreeListColumn> {
		readonly TreeList treeList;
		public TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }
		public TreeListColumn this[string fieldName] { get { return this.FirstOrDefault(column => column.FieldName == fieldName); } }
		protected override void InsertItem(int index, TreeListColumn item) {
			base.InsertItem(index, item);
			item.TreeList = treeList;
			treeList.SetColumnVisibleIndex(item, item.visibleIndex);
			treeList.OnColumnsChanged();
		}
		protected override void RemoveItem(int index) {
			treeList.SetColumnVisibleIndex(this[index], -1);
			this[index].TreeList = null;
			base.RemoveItem(index);
			treeList.OnColumnsChanged();
		}
		protected override void ClearItems() {
			foreach(TreeListColumn column in this)
				column.TreeList = null;
			base.ClearItems();
			treeList.OnColumnsChanged();
		}
	}
}
