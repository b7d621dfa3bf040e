/*
 * Declares the marker type used to locate the control's toolbox bitmap.
 */
namespace DevExpress.XtraGantt {
	namespace ToolboxIcons { 
		/// <summary>
		/// ToolboxBitmap(typeof(ToolboxIconsRootNS), "GanttControl") uses this type's namespace to
		/// find the icon resource.
		/// </summary>
		class ToolboxIconsRootNS {
		}
	}
}
