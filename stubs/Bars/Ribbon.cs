// Stand-in for DevExpress.XtraBars.Ribbon and .Docking (the maker's suite, which cannot be had here).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon {
	public enum RibbonControlStyle { Default, Office2013 }
	public enum RibbonQuickAccessToolbarLocation { Default, Above, Below }
	public class RibbonPageGroup : Component {
		public string Text { get; set; }
		public List<BarItem> ItemLinks { get; } = new List<BarItem>();
	}
	public class RibbonPageGroupCollection : List<RibbonPageGroup> {
	}
	public class RibbonPage : Component {
		public string Text { get; set; }
		public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
	}
	public class RibbonPageCollection : List<RibbonPage> {
	}
	public class RibbonPageCategory : Component {
		public string Text { get; set; }
		public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
	}
	public class RibbonPageCategoryCollection : List<RibbonPageCategory> {
	}
	public class RibbonStatusBar : Control {
		public RibbonStatusBar(RibbonControl ribbon) {
			Dock = DockStyle.Bottom;
			Height = 22;
		}
	}
	/// <summary>
	/// Unlike the DevExpress ribbon, which draws its own pages and follows later changes to them,
	/// this stub shows each page as a plain tab of labels and item views, rebuilt only when EndInit
	/// calls LayoutPages.
	/// </summary>
	public class RibbonControl : TabControl, ISupportInitialize {
		public RibbonControl() {
			Height = 100;
		}
		public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
		public RibbonPageCategoryCollection PageCategories { get; } = new RibbonPageCategoryCollection();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public RibbonControlStyle RibbonStyle { get; set; }
		public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
		public RibbonStatusBar StatusBar { get; set; }
		public void BeginInit() {
			SuspendLayout();
		}
		public void EndInit() {
			ResumeLayout();
			LayoutPages();
		}
		internal void LayoutPages() {
			while(TabPages.Count > 0)
				TabPages[0].Dispose();
			foreach(RibbonPage page in Pages.Concat(PageCategories.SelectMany(category => category.Pages))) {
				TabPage tab = new TabPage(page.Text);
				FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
				foreach(RibbonPageGroup group in page.Groups) {
					groups.Controls.Add(new Label { Text = group.Text + ":", AutoSize = true });
					foreach(BarItem item in group.ItemLinks)
						groups.Controls.Add(BarItemView.Create(item));
				}
				tab.Controls.Add(groups);
				TabPages.Add(tab);
			}
		}
	}
}
namespace DevExpress.XtraBars.Docking {
	public class DockManager : Component {
		public Form Form { get; set; }
	}
	public class DockPanel : Control {
		public DockManager DockManager { get; set; }
	}
	public class ControlContainer : Control {
		public DockPanel Panel { get { return Parent as DockPanel; } }
	}
}
