// Stand-in for the tree list's printer and print appearances (the maker's suite, which cannot be had here).
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Printing {
	public class TreeListPrintAppearanceCollection : TreeListAppearanceCollection {
		public TreeListPrintAppearanceCollection(TreeList treeList) : base(treeList) { }
		public AppearanceObject Lines { get; } = new AppearanceObject(null, null, "Lines");
	}
	public class TreeListPrinter {
		public TreeListPrinter(TreeList treeList) { AppearancePrint = CreatePrintAppearance(treeList); }
		public TreeListPrintAppearanceCollection AppearancePrint { get; }
		protected virtual TreeListPrintAppearanceCollection CreatePrintAppearance(TreeList treeList) { return new TreeListPrintAppearanceCollection(treeList); }
	}
}
