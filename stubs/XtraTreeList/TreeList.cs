// Stand-in for the tree list's core: data binding, nodes, columns, values, focus, options, appearances, life cycle (the maker's suite, which cannot be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.DPI;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Internal.Filtering;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Printing;

namespace DevExpress.XtraTreeList {
	public partial class TreeList : Control, ISupportInitialize {
		static readonly object cellValueChanged = new object(), focusedNodeChanged = new object(), propertiesChanged = new object();
		object dataSource;
		string dataMember = string.Empty, keyFieldName = "ID", parentFieldName = "ParentID", childListFieldName = string.Empty;
		TreeListData data;
		TreeListNodes nodes;
		TreeListNode focusedNode, modifiedNode;
		List<TreeListNode> visibleNodes;
		TreeListNodesIterator nodesIterator;
		TreeListAppearanceCollection appearance;
		TreeListPrinter printer;
		UserLookAndFeel elementsLookAndFeel;
		int lockUpdate, lockInit, lockListChanged, lockSourceEvents;
		bool loaded, autoColumns;
		public TreeList() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			lockUpdate++;
			Columns = new TreeListColumnCollection(this);
			data = new UnboundListData(this);
			CreateAllOptions();
			lockUpdate--;
		}
		protected override void Dispose(bool disposing) {
			if(disposing)
				SubscribeSource(false);
			base.Dispose(disposing);
		}
		#region Life cycle
		public void BeginInit() { lockInit++; }
		public void EndInit() {
			if(--lockInit > 0)
				return;
			if(dataSource != null)
				LoadDataSource();
			LayoutChanged();
			CheckLoaded();
		}
		protected internal bool IsIniting { get { return lockInit > 0; } }
		protected internal bool IsInitialized { get { return !IsIniting; } }
		internal bool IsLockUpdate { get { return lockUpdate > 0 || lockInit > 0; } }
		public virtual void BeginUpdate() { lockUpdate++; }
		public virtual void EndUpdate() {
			if(lockUpdate > 0 && --lockUpdate == 0)
				LayoutChanged();
		}
		public virtual void CancelUpdate() {
			if(lockUpdate > 0)
				lockUpdate--;
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			CheckLoaded();
		}
		void CheckLoaded() {
			if(loaded || IsIniting || !IsHandleCreated)
				return;
			loaded = true;
			OnLoaded();
		}
		protected virtual void OnLoaded() { LayoutChanged(); }
		protected internal bool IsDesignMode { get { return DesignMode; } }
		protected internal ScaleHelper ScaleDPI { get; } = new ScaleHelper();
		public event EventHandler PropertiesChanged {
			add { Events.AddHandler(propertiesChanged, value); }
			remove { Events.RemoveHandler(propertiesChanged, value); }
		}
		protected internal void OnPropertyChanged() { (Events[propertiesChanged] as EventHandler)?.Invoke(this, EventArgs.Empty); }
		#endregion
		#region Options and appearances
		public TreeListOptionsBehavior OptionsBehavior { get; private set; }
		public TreeListOptionsCustomization OptionsCustomization { get; private set; }
		public TreeListOptionsView OptionsView { get; private set; }
		public TreeListOptionsPrint OptionsPrint { get; private set; }
		protected virtual void CreateAllOptions() {
			OptionsBehavior = CreateOptionsBehavior();
			OptionsCustomization = CreateOptionsCustomization();
			OptionsView = CreateOptionsView();
			OptionsPrint = new TreeListOptionsPrint();
			foreach(BaseOptions options in new BaseOptions[] { OptionsBehavior, OptionsCustomization, OptionsView, OptionsPrint })
				options.Changed += (s, e) => LayoutChanged();
		}
		protected virtual TreeListOptionsBehavior CreateOptionsBehavior() { return new TreeListOptionsBehavior(this); }
		protected virtual TreeListOptionsCustomization CreateOptionsCustomization() { return new TreeListOptionsCustomization(); }
		protected virtual TreeListOptionsView CreateOptionsView() { return new TreeListOptionsView(this); }
		protected internal bool IsAutoWidth { get { return OptionsView.AutoWidth; } }
		public TreeListAppearanceCollection Appearance {
			get {
				if(appearance == null) {
					appearance = CreateAppearances();
					foreach(AppearanceObject item in appearance.Items)
						item.Changed += (s, e) => LayoutChanged();
				}
				return appearance;
			}
		}
		protected virtual TreeListAppearanceCollection CreateAppearances() { return new TreeListAppearanceCollection(this); }
		internal TreeListPrinter Printer { get { return printer ?? (printer = CreatePrinter()); } }
		protected virtual TreeListPrinter CreatePrinter() { return new TreeListPrinter(this); }
		public TreeListPrintAppearanceCollection AppearancePrint { get { return Printer.AppearancePrint; } }
		public UserLookAndFeel ElementsLookAndFeel { get { return elementsLookAndFeel ?? (elementsLookAndFeel = CreateElementsLookAndFeel()); } }
		protected virtual UserLookAndFeel CreateElementsLookAndFeel() { return new UserLookAndFeel(this); }
		#endregion
		#region Data binding
		[AttributeProvider(typeof(IListSource)), DefaultValue(null)]
		public object DataSource {
			get { return dataSource; }
			set {
				if(dataSource == value)
					return;
				dataSource = value;
				LoadDataSource();
			}
		}
		public string DataMember {
			get { return dataMember; }
			set {
				dataMember = value ?? string.Empty;
				if(dataSource != null)
					LoadDataSource();
			}
		}
		public string KeyFieldName {
			get { return keyFieldName; }
			set {
				if(keyFieldName == value)
					return;
				keyFieldName = value ?? string.Empty;
				ServiceColumnChanged(ServiceColumnEnum.KeyColumn, keyFieldName);
			}
		}
		public string ParentFieldName {
			get { return parentFieldName; }
			set {
				if(parentFieldName == value)
					return;
				parentFieldName = value ?? string.Empty;
				ServiceColumnChanged(ServiceColumnEnum.ParentColumn, parentFieldName);
			}
		}
		public string ChildListFieldName {
			get { return childListFieldName; }
			set {
				childListFieldName = value ?? string.Empty;
				if(!IsUnboundMode)
					LoadDataSource();
			}
		}
		public string ImageIndexFieldName { get; set; } = "ImageIndex";
		public string CheckBoxFieldName { get; set; } = string.Empty;
		public string PreviewFieldName { get; set; } = string.Empty;
		public string HierarchyFieldName { get; set; } = string.Empty;
		public string TreeViewFieldName { get; set; } = string.Empty;
		public string AutoFillFieldName { get; set; } = string.Empty;
		public TreeListColumn HierarchyColumn { get { return Columns[HierarchyFieldName]; } set { HierarchyFieldName = value?.FieldName ?? string.Empty; } }
		public TreeListColumn TreeViewColumn { get { return Columns[TreeViewFieldName]; } set { TreeViewFieldName = value?.FieldName ?? string.Empty; } }
		public TreeListColumn AutoFillColumn { get { return Columns[AutoFillFieldName]; } set { AutoFillFieldName = value?.FieldName ?? string.Empty; } }
		public virtual bool EnableDynamicLoading { get; set; } = true;
		public TreeListData Data { get { return data; } }
		protected internal bool IsUnboundMode { get { return data is UnboundListData; } }
		protected internal DataColumnInfo GetDataColumnInfo(string fieldName) { return data.GetDataColumnInfo(fieldName); }
		public object GetRow(int nodeID) { return data.DataList[nodeID]; }
		protected virtual ListData CreateListData(IList data) { return new ListData(this, data); }
		protected virtual HierarchicalListData CreateHierarchicalListData(IList data) { return new HierarchicalListData(this, data); }
		protected virtual void ServiceColumnChanged(ServiceColumnEnum servColumn, string columnName) {
			if(!IsUnboundMode)
				LoadDataSource(true);
		}
		protected virtual void LoadDataSource(bool reload = false, bool canLoadNodes = false) {
			if(IsIniting && !canLoadNodes)
				return;
			HashSet<int> expanded = reload ? new HashSet<int>(NodesIterator.All.Where(node => node.Expanded).Select(node => node.Id)) : null;
			int focusedId = reload && focusedNode != null ? focusedNode.Id : -1;
			lockUpdate++;
			try {
				SubscribeSource(false);
				IList list = dataSource == null ? null : ListBindingHelper.GetList(dataSource, dataMember) as IList;
				if(list == null)
					data = new UnboundListData(this);
				else if(childListFieldName.Length > 0 && ListBindingHelper.GetListItemProperties(list).Find(childListFieldName, false) != null)
					data = CreateHierarchicalListData(list);
				else
					data = CreateListData(list);
				data.PopulateColumns();
				OnColumnInfosPopulated();
				LoadNodes(expanded, focusedId);
				SubscribeSource(true);
			}
			finally {
				lockUpdate--;
			}
			LayoutChanged();
		}
		void SubscribeSource(bool subscribe) {
			IBindingList list = data?.List as IBindingList;
			if(list == null)
				return;
			list.ListChanged -= OnSourceListChanged;
			if(subscribe)
				list.ListChanged += OnSourceListChanged;
		}
		protected virtual void OnColumnInfosPopulated() {
			if(IsUnboundMode || Columns.Count > 0 && !autoColumns)
				return;
			Columns.Clear();
			int visibleIndex = 0;
			foreach(DataColumnInfo info in data.Columns) {
				bool service = info.Name == keyFieldName || info.Name == parentFieldName;
				Columns.Add(new TreeListColumn { FieldName = info.Name, Caption = info.Caption, VisibleIndex = service ? -1 : visibleIndex++ });
			}
			autoColumns = true;
		}
		void LoadNodes(HashSet<int> expanded, int focusedId) {
			OnNodesLoading();
			focusedNode = modifiedNode = null;
			Selection.Clear();
			Nodes.list.Clear();
			int[] parents = data.GetParentIndices();
			TreeListNode[] created = new TreeListNode[parents.Length];
			for(int i = 0; i < parents.Length; i++)
				CreateNodeCore(i, parents, created);
			foreach(TreeListNode node in created) {
				node.MoveTo(node.Owner);
				node.expanded = expanded != null && expanded.Contains(node.Id);
			}
			focusedNode = focusedId >= 0 && focusedId < created.Length ? created[focusedId] : Nodes.FirstNode;
			if(focusedNode != null)
				Selection.SelectNode(focusedNode);
			ClearVisibleIndicesCache();
			OnNodesLoaded();
		}
		TreeListNode CreateNodeCore(int id, int[] parents, TreeListNode[] created) {
			if(created[id] == null) {
				int parent = parents[id];
				parents[id] = -1;
				TreeListNodes owner = parent < 0 ? Nodes : CreateNodeCore(parent, parents, created).Nodes;
				if(created[id] == null)
					created[id] = CreateNode(id, owner);
			}
			return created[id];
		}
		protected virtual void OnNodesLoading() { }
		protected virtual void OnNodesLoaded() { }
		protected internal void BeginLockListChanged() { lockListChanged++; }
		protected internal void CancelLockListChanged() { lockListChanged--; }
		void OnSourceListChanged(object sender, ListChangedEventArgs e) {
			if(lockSourceEvents > 0)
				return;
			bool hierarchical = data is HierarchicalListData;
			if(e.ListChangedType == ListChangedType.ItemChanged) {
				if(lockListChanged == 0)
					OnSourceItemChanged(data.DataList.IndexOf(((IList)sender)[e.NewIndex]), e.PropertyDescriptor);
			}
			else if(e.ListChangedType == ListChangedType.ItemAdded && !hierarchical)
				OnRowAdded(e.NewIndex, null, true);
			else if(e.ListChangedType == ListChangedType.ItemDeleted && !hierarchical)
				OnRowDeleted(e.NewIndex);
			else
				LoadDataSource(true);
		}
		protected virtual void OnSourceItemChanged(int id, PropertyDescriptor descriptor) {
			TreeListNode node = FindNodeById(id);
			if(node != null && (descriptor == null || descriptor.Name == keyFieldName || descriptor.Name == parentFieldName)) {
				TreeListNode parent = FindNodeById(data.GetParentIndices()[id]), oldParent = node.ParentNode;
				if(parent != oldParent && (parent == null || !parent.HasAsParent(node))) {
					node.MoveTo(parent == null ? Nodes : parent.Nodes);
					OnNodeParentChanged(node, oldParent);
				}
			}
			LayoutChanged();
		}
		protected virtual void OnNodeParentChanged(TreeListNode node, TreeListNode oldParent, bool dragDrop = false) {
			ClearVisibleIndicesCache();
			LayoutChanged();
		}
		TreeListNode FindNodeById(int id) { return id < 0 ? null : NodesIterator.All.FirstOrDefault(node => node.Id == id); }
		TreeListNode OnRowAdded(int id, TreeListNode parent, bool findParent) {
			foreach(TreeListNode item in NodesIterator.All)
				if(item.Id >= id)
					item.Id++;
			if(findParent)
				parent = FindNodeById(data.GetParentIndices()[id]);
			TreeListNodes owner = parent == null ? Nodes : parent.Nodes;
			TreeListNode node = CreateNode(id, owner);
			node.MoveTo(owner);
			ClearVisibleIndicesCache();
			OnAfterAddingNode(node);
			LayoutChanged();
			return node;
		}
		void OnRowDeleted(int id) {
			TreeListNode node = FindNodeById(id);
			if(node == null)
				return;
			TreeListNode newFocus = focusedNode == node ? node.NextVisibleNode ?? node.PrevVisibleNode : null;
			while(node.HasChildren)
				node.Nodes.FirstNode.MoveTo(Nodes);
			node.Owner.list.Remove(node);
			foreach(TreeListNode item in NodesIterator.All)
				if(item.Id > id)
					item.Id--;
			Selection.Remove(node);
			ClearVisibleIndicesCache();
			OnAfterDeletingNodes(new int[] { id });
			if(focusedNode == node)
				FocusedNode = newFocus;
			LayoutChanged();
		}
		protected virtual void OnAfterAddingNode(TreeListNode node) { }
		protected virtual void OnAfterDeletingNodes(IEnumerable<int> ids) { }
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) {
			object row;
			lockSourceEvents++;
			try {
				row = data.AddRow(nodeData as object[] ?? new object[] { nodeData }, parentNode);
			}
			finally {
				lockSourceEvents--;
			}
			return OnRowAdded(data.DataList.IndexOf(row), parentNode, false);
		}
		public void DeleteNode(TreeListNode node) {
			while(node.HasChildren)
				DeleteNode(node.Nodes.LastNode);
			lockSourceEvents++;
			try {
				data.RemoveRow(node.Id);
			}
			finally {
				lockSourceEvents--;
			}
			OnRowDeleted(node.Id);
		}
		#endregion
		#region Nodes
		public TreeListNodes Nodes { get { return nodes ?? (nodes = CreateNodes()); } }
		protected virtual TreeListNodes CreateNodes() { return new TreeListNodes(this, null); }
		protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner) { return new TreeListNode(nodeID, owner); }
		public TreeListNodesIterator NodesIterator { get { return nodesIterator ?? (nodesIterator = new TreeListNodesIterator(this)); } }
		protected internal TreeListFilteringService FilteringService { get; } = new TreeListFilteringService();
		internal IList<TreeListNode> VisibleNodes { get { return visibleNodes ?? (visibleNodes = TreeListNodesIterator.Collect(Nodes, node => node.Expanded)); } }
		protected virtual void ClearVisibleIndicesCache() { visibleNodes = null; }
		public int GetVisibleIndexByNode(TreeListNode node) { return GetVisibleIndexByNodeCore(node); }
		protected virtual int GetVisibleIndexByNodeCore(TreeListNode node) { return VisibleNodes.IndexOf(node); }
		internal TreeListNode GetVisibleNode(TreeListNode node, int delta) {
			int index = VisibleNodes.IndexOf(node);
			if(index < 0)
				return null;
			index += delta;
			return index >= 0 && index < VisibleNodes.Count ? VisibleNodes[index] : null;
		}
		internal void OnNodeExpandedChanged() {
			ClearVisibleIndicesCache();
			LayoutChanged();
		}
		public void ExpandAll() { SetExpanded(true); }
		public void CollapseAll() { SetExpanded(false); }
		void SetExpanded(bool expanded) {
			foreach(TreeListNode node in NodesIterator.All)
				node.expanded = expanded;
			OnNodeExpandedChanged();
		}
		#endregion
		#region Columns and values
		public TreeListColumnCollection Columns { get; }
		internal IList<TreeListColumn> VisibleColumns { get { return Columns.Where(column => column.Visible).OrderBy(column => column.visibleIndex).ToList(); } }
		internal void SetColumnVisibleIndex(TreeListColumn column, int index) {
			List<TreeListColumn> visible = VisibleColumns.Where(item => item != column).ToList();
			if(index >= 0)
				visible.Insert(Math.Min(index, visible.Count), column);
			column.visibleIndex = -1;
			for(int i = 0; i < visible.Count; i++)
				visible[i].visibleIndex = i;
			LayoutChanged();
		}
		internal void OnColumnsChanged() {
			if(IsUnboundMode) {
				data.PopulateColumns();
				OnColumnInfosPopulated();
			}
			LayoutChanged();
		}
		public object GetRowCellValue(TreeListNode node, object columnID) { return data.GetValue(node.Id, columnID); }
		public void SetRowCellValue(TreeListNode node, object columnID, object value) {
			SetNodeValue(node, columnID, value, !IsFocusedNodeDataModified);
			RaiseCellValueChanged(new CellValueChangedEventArgs(Columns[data.GetColumnNameByColumnID(columnID)], node, value, false));
			LayoutChanged();
		}
		protected virtual void SetNodeValue(TreeListNode node, object columnId, object val, bool initEdit) {
			if(initEdit)
				modifiedNode = node;
			data.SetValue(data.DataList[node.Id], data.GetDataColumnInfo(data.GetColumnNameByColumnID(columnId)), val);
		}
		protected internal bool IsFocusedNodeDataModified { get { return modifiedNode != null && modifiedNode == focusedNode; } }
		protected virtual void PostEditor(bool causeValidation) { modifiedNode = null; }
		public event CellValueChangedEventHandler CellValueChanged {
			add { Events.AddHandler(cellValueChanged, value); }
			remove { Events.RemoveHandler(cellValueChanged, value); }
		}
		protected internal void RaiseCellValueChanged(CellValueChangedEventArgs e) { (Events[cellValueChanged] as CellValueChangedEventHandler)?.Invoke(this, e); }
		#endregion
		#region Focus and selection
		public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
		public TreeListNode FocusedNode {
			get { return focusedNode; }
			set {
				if(value == focusedNode)
					return;
				TreeListNode oldNode = focusedNode;
				SetFocusedNodeCore(value);
				Selection.Clear();
				if(value != null) {
					Selection.SelectNode(value);
					MakeNodeVisible(value);
				}
				RaiseFocusedNodeChanged(oldNode, value);
			}
		}
		protected internal void SetFocusedNodeCore(TreeListNode node) {
			focusedNode = node;
			if(IsHandleCreated)
				RefreshRowsInfo();
		}
		protected internal void SetFocusedRowIndexCore(int rowIndex) {
			if(rowIndex >= 0 && rowIndex < VisibleNodes.Count)
				MakeNodeVisible(VisibleNodes[rowIndex]);
		}
		public event FocusedNodeChangedEventHandler FocusedNodeChanged {
			add { Events.AddHandler(focusedNodeChanged, value); }
			remove { Events.RemoveHandler(focusedNodeChanged, value); }
		}
		protected internal void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode node) {
			(Events[focusedNodeChanged] as FocusedNodeChangedEventHandler)?.Invoke(this, new FocusedNodeChangedEventArgs(oldNode, node));
		}
		#endregion
		#region Printing
		public void Print() { PrintCore(); }
		public void PrintDialog() { PrintDialogCore(); }
		public void ShowPrintPreview() { ShowPrintPreviewCore(); }
		public void ShowRibbonPrintPreview() { ShowRibbonPrintPreviewCore(); }
		protected virtual void PrintCore() {
			using(PrintDocument document = CreatePrintDocument())
				document.Print();
		}
		protected virtual void PrintDialogCore() {
			using(PrintDocument document = CreatePrintDocument())
			using(System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog { Document = document })
				if(dialog.ShowDialog(this) == DialogResult.OK)
					document.Print();
		}
		/// <summary>
		/// This opens the Windows Forms PrintPreviewDialog over that single bitmap page. DevExpress
		/// opens its own print preview of the laid-out document instead.
		/// </summary>
		protected virtual void ShowPrintPreviewCore() {
			using(PrintDocument document = CreatePrintDocument())
			using(PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
				dialog.ShowDialog(this);
		}
		/// <summary>
		/// This shows the same Windows Forms preview as ShowPrintPreviewCore. DevExpress opens a
		/// ribbon-style preview form here.
		/// </summary>
		protected virtual void ShowRibbonPrintPreviewCore() { ShowPrintPreviewCore(); }
		/// <summary>
		/// Each print route prints one page holding a bitmap of the control as it is now drawn,
		/// clipped to its current width and height. DevExpress instead prints the tree list through
		/// its XtraPrinting library, laying out all nodes and columns across as many pages as they
		/// need.
		/// </summary>
		PrintDocument CreatePrintDocument() {
			PrintDocument document = new PrintDocument();
			document.PrintPage += (s, e) => {
				using(Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height))) {
					DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
					e.Graphics.DrawImage(bitmap, e.MarginBounds.Location);
				}
			};
			return document;
		}
		#endregion
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
	public class CellValueChangedEventArgs : EventArgs {
		public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value, bool changedByUser) {
			Column = column;
			Node = node;
			Value = value;
			ChangedByUser = changedByUser;
		}
		public TreeListColumn Column { get; }
		public TreeListNode Node { get; }
		public object Value { get; }
		public bool ChangedByUser { get; }
	}
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
	public class FocusedNodeChangedEventArgs : EventArgs {
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) {
			OldNode = oldNode;
			Node = node;
		}
		public TreeListNode OldNode { get; }
		public TreeListNode Node { get; }
	}
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
	public class PopupMenuShowingEventArgs : EventArgs {
		public PopupMenuShowingEventArgs(TreeListHitInfo hitInfo) { HitInfo = hitInfo; }
		public TreeListHitInfo HitInfo { get; }
	}
	public class CustomDrawNodeCellEventArgs : EventArgs { }
	public class TreeListMultiSelection : List<TreeListNode> {
		public void SelectNode(TreeListNode node) {
			if(!Contains(node))
				Add(node);
		}
		public void UnselectAll() { Clear(); }
	}
}
