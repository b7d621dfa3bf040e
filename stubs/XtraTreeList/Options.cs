// Stand-in for the tree list's options and appearance collection (the maker's suite, which cannot be had here).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraTreeList {
	public class BaseTreeListOptions : BaseOptions {
		protected void SetOption<T>(string name, ref T field, T value) {
			if(Equals(field, value))
				return;
			T oldValue = field;
			field = value;
			OnChanged(name, oldValue, value);
		}
	}
	public class TreeListOptionsBehavior : BaseTreeListOptions {
		bool editable = true, readOnly;
		public TreeListOptionsBehavior(TreeList treeList) { TreeList = treeList; }
		protected TreeList TreeList { get; }
		[DefaultValue(true)]
		public bool Editable { get { return editable; } set { SetOption("Editable", ref editable, value); } }
		[DefaultValue(false)]
		public bool ReadOnly { get { return readOnly; } set { SetOption("ReadOnly", ref readOnly, value); } }
	}
	/// <summary>
	/// Empty here, while the suite's class carries customization options such as AllowColumnMoving.
	/// </summary>
	public class TreeListOptionsCustomization : BaseTreeListOptions { }
	public class TreeListOptionsView : BaseTreeListOptions {
		bool showHorzLines = true, autoWidth = true;
		public TreeListOptionsView() { }
		public TreeListOptionsView(TreeList treeList) { TreeList = treeList; }
		protected TreeList TreeList { get; }
		[DefaultValue(true)]
		public bool ShowHorzLines { get { return showHorzLines; } set { SetOption("ShowHorzLines", ref showHorzLines, value); } }
		[DefaultValue(true)]
		public bool AutoWidth { get { return autoWidth; } set { SetOption("AutoWidth", ref autoWidth, value); } }
	}
	public class TreeListOptionsPrint : BaseTreeListOptions {
		bool usePrintStyles = true;
		[DefaultValue(true)]
		public bool UsePrintStyles { get { return usePrintStyles; } set { SetOption("UsePrintStyles", ref usePrintStyles, value); } }
	}
	/// <summary>
	/// Only six appearances exist here, fewer than in the suite's collection; Items, Reset and
	/// Combine find them by reflection over public AppearanceObject properties, so one added in a
	/// subclass takes part as well.
	/// </summary>
	public class TreeListAppearanceCollection {
		public TreeListAppearanceCollection() { }
		public TreeListAppearanceCollection(TreeList treeList) { TreeList = treeList; }
		protected TreeList TreeList { get; }
		public AppearanceObject Empty { get; } = new AppearanceObject(null, null, "Empty");
		public AppearanceObject Row { get; } = new AppearanceObject(null, null, "Row");
		public AppearanceObject FocusedRow { get; } = new AppearanceObject(null, null, "FocusedRow");
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject(null, null, "HeaderPanel");
		public AppearanceObject HorzLine { get; } = new AppearanceObject(null, null, "HorzLine");
		public AppearanceObject VertLine { get; } = new AppearanceObject(null, null, "VertLine");
		IEnumerable<PropertyInfo> Properties { get { return GetType().GetProperties().Where(p => typeof(AppearanceObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0); } }
		internal IEnumerable<AppearanceObject> Items { get { return Properties.Select(p => (AppearanceObject)p.GetValue(this)).Where(item => item != null).Distinct(); } }
		AppearanceObject GetAppearance(string name) { return Properties.Where(p => p.Name == name).Select(p => (AppearanceObject)p.GetValue(this)).FirstOrDefault(item => item != null); }
		public virtual void Reset() {
			foreach(AppearanceObject item in Items)
				item.Reset();
		}
		public void Combine(TreeListAppearanceCollection source, AppearanceDefaultInfo[] defaults) {
			foreach(PropertyInfo p in Properties) {
				AppearanceObject item = (AppearanceObject)p.GetValue(this);
				if(item != null)
					AppearanceHelper.Combine(item, new[] { source.GetAppearance(p.Name) }, defaults?.FirstOrDefault(d => d.Name == p.Name)?.DefaultAppearance);
			}
		}
	}
}
