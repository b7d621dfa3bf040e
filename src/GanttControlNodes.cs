/*
 * Typed node and node-collection classes for a Gantt control built on the tree list. Both types
 * shadow the tree-list navigation members with versions that return GanttControlNode or
 * GanttControlNodes by casting the base results. A node creates its child collection as
 * GanttControlNodes, which lets Nodes use a hard cast. Task values such as dates, durations,
 * progress, predecessors and text are not stored on the node. Each getter asks the owning
 * GanttControl by the node's Id and yields null when the node's tree list is not a GanttControl.
 */
namespace DevExpress.XtraGantt {
    using System;
    using DevExpress.Utils;
    using DevExpress.XtraTreeList;
    using System.ComponentModel;
    using DevExpress.XtraTreeList.Internal;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraGantt.Scheduling;
    using System.Collections.Generic;

    /// <summary>
    /// The shadowed members use "as", so a node that is not a GanttControlNode comes back as null
    /// rather than throwing.
    /// </summary>
    public class GanttControlNodes : TreeListNodes {
        public GanttControlNodes(TreeList treeList) : base(treeList, null) { }
        public GanttControlNodes(TreeList treeList, GanttControlNode parentNode) : base(treeList, parentNode) { }

        [Description("Gets the parent node for nodes in this collection."), DefaultValue(null)]
        public new GanttControlNode ParentNode { get { return base.ParentNode as GanttControlNode; } }

        [Description("Gets the element at the specified index.")]
        public new GanttControlNode this[int index] { get { return base[index] as GanttControlNode; } }

        [Description("Gets the first element in the collection.")]
        public new GanttControlNode FirstNode { get { return base.FirstNode as GanttControlNode; } }

        [Description("Gets the last element in the collection.")]
        public new GanttControlNode LastNode { get { return base.LastNode as GanttControlNode; } }

        public GanttControlNode Add(
            object nodeData
        ) {
            return base.Add(
                nodeData
            ) as GanttControlNode;
        }

        /// <summary>
        /// An object[] argument binds to this overload, and a single non-array value binds to the
        /// one above. Either overload returns null if the base creates a node that is not a
        /// GanttControlNode.
        /// </summary>
        public GanttControlNode Add(
            params object[] nodeData
        ) {
            return base.Add(
                nodeData
            ) as GanttControlNode;
        }

        /// <summary>
        /// Null when the collection belongs to a plain tree list or to no tree list at all.
        /// </summary>
        public GanttControl GanttControl { get { return TreeList as GanttControl; } }
        new TreeList TreeList { get { return base.TreeList; } }

        public void Remove(GanttControlNode node) {
            base.Remove(node);
        }

        public int IndexOf(GanttControlNode node) {
            return base.IndexOf(node);
        }

        new void Remove(TreeListNode node) { base.Remove(node); }
        new void IndexOf(TreeListNode node) { base.IndexOf(node); }
    }

    public class GanttControlNode : TreeListNode {
        public GanttControlNode() { }
        protected internal GanttControlNode(int id, GanttControlNodes owner) : base(id, owner) { }

        /// <summary>
        /// Child collections are built with no tree list and with this node as their parent. The
        /// hard cast in Nodes depends on this override returning GanttControlNodes, so an override
        /// that returns another collection type makes Nodes throw.
        /// </summary>
        [
        Browsable(false),
        DXBrowsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        protected override TreeListNodes CreateNodes(TreeList treeList) { return new GanttControlNodes(null, this); }

        [Browsable(false), Description("Provides access to a collection of child nodes.")]
        public virtual new GanttControlNodes Nodes { get { return (GanttControlNodes)base.Nodes; } }

        /// <summary>
        /// Reads the parent from the owning collection and casts it directly. A node that is in no
        /// collection returns null.
        /// </summary>
        [Browsable(false)]
        [Description("Gets the node that is the parent node for the current node.")]
        public new GanttControlNode ParentNode {
            get {
                if(owner != null) return (GanttControlNode)owner.ParentNode;
                return null;
            }
        }

        [Description("Returns the parent node at the root level."), Browsable(false)]
        public virtual new GanttControlNode RootNode { get { return base.RootNode as GanttControlNode; } }

        [Browsable(false), Description("Gets the first child node.")]
        public virtual new GanttControlNode FirstNode { get { return Nodes.FirstNode; } }

        [Browsable(false), Description("Gets the last child node.")]
        public virtual new GanttControlNode LastNode { get { return Nodes.LastNode; } }

        [Browsable(false), Description("Gets the previous node at the same level.")]
        public virtual new GanttControlNode PrevNode { get { return base.PrevNode as GanttControlNode; } }

        [Browsable(false), Description("Returns the next node at the same level.")]
        public virtual new GanttControlNode NextNode { get { return base.NextNode as GanttControlNode; } }

        [Browsable(false), Description("Returns the previous visible node.")]
        public virtual new GanttControlNode PrevVisibleNode { get { return base.PrevVisibleNode as GanttControlNode; } }

        [Browsable(false), Description("Returns the next visible node.")]
        public virtual new GanttControlNode NextVisibleNode { get { return base.NextVisibleNode as GanttControlNode; } }

        /// <summary>
        /// Each node starts with its own empty dependency lists. The getters are read-only, but the
        /// lists stay mutable for code in this assembly.
        /// </summary>
        internal List<GanttControlDependency> Successors { get; } = new List<GanttControlDependency>();
        internal List<GanttControlDependency> Predecessors { get; } = new List<GanttControlDependency>();

        public GanttControl GanttControl { get { return TreeList as GanttControl; } }
        new TreeList TreeList { get { return base.TreeList; } }

        /// <summary>
        /// Returns null both when the node is not attached to a GanttControl and when the control
        /// yields no value, so null alone does not show which case applies.
        /// </summary>
        public DateTime? GetStartDate() {
            return GanttControl?.GetStartDate(Id);
        }
        public DateTime? GetFinishDate() {
            return GanttControl?.GetFinishDate(Id);
        }
        public TimeSpan? GetDuration() {
            return GanttControl?.GetDuration(Id);
        }

        public DateTime? GetBaselineStartDate() {
            return GanttControl?.GetBaselineStartDate(Id);
        }
        public DateTime? GetBaselineFinishDate() {
            return GanttControl?.GetBaselineFinishDate(Id);
        }
        public TimeSpan? GetBaselineDuration() {
            return GanttControl?.GetBaselineDuration(Id);
        }

        public object GetProgress() {
            return GanttControl?.GetProgress(Id);
        }

        public object GetPredecessors() {
            return GanttControl?.GetPredecessors(Id);
        }

        public string GetText() {
            return GanttControl?.GetText(Id);
        }

        internal object Key { get; set; }
        /// <summary>
        /// This public overload takes a GanttControlNode, and the private TreeListNode overload
        /// below forwards to the same base method.
        /// </summary>
        public new bool HasAsParent(GanttControlNode node) { return base.HasAsParent(node); }
        new bool HasAsParent(TreeListNode node) { return base.HasAsParent(node); }
        public virtual void Assign(GanttControlNode node) {
            base.Assign(node);
        }
        new void Assign(TreeListNode node) {
            base.Assign(node);
        }
        /// <summary>
        /// Only the control reference is null-guarded; the Tasks lookup by Id then behaves as the
        /// control defines it.
        /// </summary>
        internal Scheduling.GanttControlTask GetTask() {
            return GanttControl?.Tasks[Id];
        }
    }

}
