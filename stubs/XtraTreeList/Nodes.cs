// Stand-in for the tree list's nodes, node iterators and filtering service (the maker's suite, which cannot be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes {
	public class TreeListNode {
		protected TreeListNodes owner;
		TreeListNodes nodes;
		internal bool expanded;
		public TreeListNode() { Id = -1; }
		protected internal TreeListNode(int id, TreeListNodes owner) {
			Id = id;
			this.owner = owner;
		}
		public int Id { get; internal set; }
		internal TreeListNodes Owner { get { return owner; } }
		public TreeList TreeList { get { return owner?.TreeList; } }
		public TreeListNode ParentNode { get { return owner?.ParentNode; } }
		public TreeListNodes Nodes { get { return nodes ?? (nodes = CreateNodes(TreeList)); } }
		protected virtual TreeListNodes CreateNodes(TreeList treeList) { return new TreeListNodes(treeList, this); }
		/// <summary>
		/// HasChildren is read-only here and is true only once child nodes exist, whereas in the
		/// suite it can also be set, so that a node shows an expand button before its children are
		/// loaded.
		/// </summary>
		public bool HasChildren { get { return nodes != null && nodes.Count > 0; } }
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
		public TreeListNode RootNode { get { return ParentNode == null ? this : ParentNode.RootNode; } }
		public bool Expanded {
			get { return expanded; }
			set {
				if(expanded == value)
					return;
				expanded = value;
				TreeList?.OnNodeExpandedChanged();
			}
		}
		public TreeListNode PrevNode { get { int i = owner.IndexOf(this); return i > 0 ? owner[i - 1] : null; } }
		public TreeListNode NextNode { get { int i = owner.IndexOf(this); return i + 1 < owner.Count ? owner[i + 1] : null; } }
		public TreeListNode PrevVisibleNode { get { return TreeList.GetVisibleNode(this, -1); } }
		public TreeListNode NextVisibleNode { get { return TreeList.GetVisibleNode(this, 1); } }
		public bool HasAsParent(TreeListNode node) {
			for(TreeListNode parent = ParentNode; parent != null; parent = parent.ParentNode)
				if(parent == node)
					return true;
			return false;
		}
		public object GetValue(object columnID) { return TreeList.GetRowCellValue(this, columnID); }
		public void Assign(TreeListNode node) { Expanded = node.Expanded; }
		internal void MoveTo(TreeListNodes nodes) {
			owner?.list.Remove(this);
			owner = nodes;
			nodes.list.Add(this);
		}
	}
	public class TreeListNodes : IEnumerable<TreeListNode> {
		internal readonly List<TreeListNode> list = new List<TreeListNode>();
		readonly TreeList treeList;
		public TreeListNodes(TreeList treeList, TreeListNode parentNode) {
			this.treeList = treeList;
			ParentNode = parentNode;
		}
		public TreeList TreeList { get { return treeList ?? ParentNode?.TreeList; } }
		public TreeListNode ParentNode { get; }
		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }
		public TreeListNode FirstNode { get { return Count > 0 ? list[0] : null; } }
		public TreeListNode LastNode { get { return Count > 0 ? list[Count - 1] : null; } }
		public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
		public TreeListNode Add(object nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }
		public void Remove(TreeListNode node) { TreeList.DeleteNode(node); }
		internal void Collect(List<TreeListNode> result, Func<TreeListNode, bool> canVisitChildren) {
			foreach(TreeListNode node in list) {
				result.Add(node);
				if(node.HasChildren && canVisitChildren(node))
					node.Nodes.Collect(result, canVisitChildren);
			}
		}
		public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
	public class TreeListNodesIterator {
		readonly TreeList treeList;
		public TreeListNodesIterator(TreeList treeList) { this.treeList = treeList; }
		public IEnumerable<TreeListNode> All { get { return Collect(treeList.Nodes, node => true); } }
		public void DoLocal(Action<TreeListNode> action, TreeListNodes nodes) { Collect(nodes, node => true).ForEach(action); }
		internal static List<TreeListNode> Collect(TreeListNodes nodes, Func<TreeListNode, bool> canVisitChildren) {
			List<TreeListNode> result = new List<TreeListNode>();
			nodes.Collect(result, canVisitChildren);
			return result;
		}
	}
	public class DefaultNodesIterator {
		List<TreeListNode> nodes;
		int index;
		public Func<TreeListNode, bool> CanVisitFullyVisibleChildren { get { return node => node.Expanded; } }
		public TreeListNode Current { get { return nodes[index]; } }
		public void Prepare(TreeListNodes nodes, Func<TreeListNode, bool> canVisitChildren, Func<TreeListNode, bool> condition) {
			this.nodes = TreeListNodesIterator.Collect(nodes, canVisitChildren);
			if(condition != null)
				this.nodes.RemoveAll(node => !condition(node));
			index = -1;
		}
		public bool MoveNextVisible() { return ++index < nodes.Count; }
		public void Clear() { nodes = null; }
	}
}
namespace DevExpress.XtraTreeList.Internal.Filtering {
	public class TreeListFilteringService {
		public DefaultNodesIterator Iterator { get; } = new DefaultNodesIterator();
	}
}
