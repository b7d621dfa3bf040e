/*
 * Exposes the active skin name, look and feel, and skin provider of an embedded view.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;

namespace DevExpress.XtraGantt.Internal.ViewInfo {
	interface IEmbeddedLookAndFeel {
		string ActiveSkinName { get; }
		UserLookAndFeel ActiveLookAndFeel { get; }
		ISkinProviderEx SkinProviderEx { get; }
	}
}
