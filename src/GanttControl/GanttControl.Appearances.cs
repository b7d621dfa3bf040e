/*
 * Replaces the tree list's appearance collections with Gantt types: the base class builds its
 * collection through CreateAppearances, which is overridden here, and Appearance and
 * AppearancePrint cast the base objects to the Gantt classes.
 */
using System.ComponentModel;
using DevExpress.Utils.Serializing;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		[Description("Provides access to appearance settings."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
		XtraSerializablePropertyId(1)]
		public new GanttControlAppearanceCollection Appearance { get { return (GanttControlAppearanceCollection)base.Appearance; } }
		/// <summary>
		/// Called by the base class when it builds appearances; the cast in Appearance depends on
		/// this returning the Gantt type.
		/// </summary>
		protected override XtraTreeList.TreeListAppearanceCollection CreateAppearances() {
			return new GanttControlAppearanceCollection(this);
		}
		void ResetAppearancePrint() { AppearancePrint.Reset(); }
		/// <summary>
		/// The getter casts the base print appearances, so they must be a
		/// GanttControlPrintAppearanceCollection or InvalidCastException is thrown.
		/// </summary>
		[Description("Provides access to appearance settings applied when the control is printed."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Printing"),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
		XtraSerializablePropertyId(1)]
		public new GanttControlPrintAppearanceCollection AppearancePrint { get { return (GanttControlPrintAppearanceCollection)base.AppearancePrint; } }
	}
}
