// Stand-in for the look-and-feel settings of the maker's suite (which cannot be had here).
using System;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel {
	public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
	public class UserLookAndFeel : ISkinProviderEx {
		UserLookAndFeel parent;
		ActiveLookAndFeelStyle? style;
		public UserLookAndFeel() : this(null) { }
		public UserLookAndFeel(object ownerControl) { }
		public UserLookAndFeel ParentLookAndFeel {
			get { return parent; }
			set {
				if(parent == value) return;
				if(parent != null) parent.StyleChanged -= OnParentStyleChanged;
				parent = value;
				if(parent != null) parent.StyleChanged += OnParentStyleChanged;
				OnStyleChanged();
			}
		}
		/// <summary>
		/// The skin name comes only from the parent or a fixed name; DevExpress lets SetSkinStyle
		/// change it, but this stub has no setter.
		/// </summary>
		public string SkinName { get { return parent?.SkinName ?? "DevExpress Style"; } }
		public string ActiveSkinName { get { return SkinName; } }
		public ActiveLookAndFeelStyle Style {
			get { return style ?? parent?.Style ?? ActiveLookAndFeelStyle.Skin; }
			set { style = value; OnStyleChanged(); }
		}
		public ActiveLookAndFeelStyle ActiveStyle { get { return Style; } }
		public bool IsPrinting { get; private set; }
		public void EnablePrint(bool enable) { IsPrinting = enable; }
		public virtual void ClearCache() { }
		public event EventHandler StyleChanged;
		void OnParentStyleChanged(object sender, EventArgs e) { OnStyleChanged(); }
		protected virtual void OnStyleChanged() {
			ClearCache();
			StyleChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
