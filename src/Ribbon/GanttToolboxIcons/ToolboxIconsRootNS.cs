using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraGantt.ToolboxIcons {
	class ToolboxIconsRootNS {
	}
}
