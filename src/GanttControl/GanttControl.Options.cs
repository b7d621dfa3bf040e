/*
 * Swaps in the Gantt option sets, view info, painter, handler and look-and-feel by overriding the
 * tree list's factory methods. New properties then re-expose these objects under their Gantt types
 * by casting the base objects. The option flags are combined into the permission checks used
 * before chart edits. When the chart is shown, the tree's client width is narrowed to the splitter
 * position, and the print view info and print painter are created on first use.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using Base = DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.About;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Editors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Policies;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Extensions;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Utils.Behaviors;
using DevExpress.Data.Selection;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;
using DevExpress.Utils.DirectXPaint;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGantt.Printing;
using DevExpress.Printing;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.ToolboxIcons;
using DevExpress.XtraPrinting;
using DevExpress.Data.Printing;
using DevExpress.Utils.Design.DataAccess;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.Data.Access;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.Data.Helpers;
using DevExpress.Utils.Design;
using DevExpress.Data.Helpers.Observables;
using DevExpress.XtraGantt.Scrolling;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		/// <summary>
		/// Uses as, so a base OptionsView of another type would give null rather than throw;
		/// CreateOptionsView below makes it the Gantt type.
		/// </summary>
		[Description("Provides access to options that specify the view: visibility of particular visual elements, animations, etc."), Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public new GanttControlOptionsView OptionsView { get { return base.OptionsView as GanttControlOptionsView; } }
		/// <summary>
		/// Called by the base class when it builds its option objects.
		/// </summary>
		protected override DevExpress.XtraTreeList.TreeListOptionsView CreateOptionsView() {
			return new GanttControlOptionsView(this);
		}
		[Description("Provides access to a set of options that specify the behavior of the control."), Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public new GanttControlOptionsBehavior OptionsBehavior { get { return base.OptionsBehavior as GanttControlOptionsBehavior; } }
		protected override DevExpress.XtraTreeList.TreeListOptionsBehavior CreateOptionsBehavior() {
			return new GanttControlOptionsBehavior(this);
		}
		[Description("Provides access to a set of options that specify the customization facilities of the control."), Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public new GanttControlOptionsCustomization OptionsCustomization { get { return base.OptionsCustomization as GanttControlOptionsCustomization; } }
		protected override DevExpress.XtraTreeList.TreeListOptionsCustomization CreateOptionsCustomization() {
			return new GanttControlOptionsCustomization();
		}
		/// <summary>
		/// Only an explicit DefaultBoolean.True counts; Default and False both disable the feature.
		/// The control must also be editable and not read-only, and it must have a key field (not
		/// simple mode), since dependencies are resolved by key.
		/// </summary>
		internal bool AllowModifyDependencies() {
			return OptionsCustomization.AllowModifyDependencies == DefaultBoolean.True && !OptionsBehavior.ReadOnly && OptionsBehavior.Editable && !IsSimpleMode;
		}
		/// <summary>
		/// Same rule for moving and resizing tasks, without the key-field condition.
		/// </summary>
		internal bool AllowModifyTasks() {
			return OptionsCustomization.AllowModifyTasks == DefaultBoolean.True && !OptionsBehavior.ReadOnly && OptionsBehavior.Editable;
		}
		/// <summary>
		/// Same rule for dragging progress.
		/// </summary>
		internal bool AllowModifyProgress() {
			return OptionsCustomization.AllowModifyProgress == DefaultBoolean.True && !OptionsBehavior.ReadOnly && OptionsBehavior.Editable;
		}
		/// <summary>
		/// Reads IsAllowAutoScheduling, which also records a pending batch reschedule while auto
		/// scheduling is locked, so calling this has that side effect.
		/// </summary>
		internal bool RescheduleTasks() {
			return IsAllowAutoScheduling && !OptionsBehavior.ReadOnly && OptionsBehavior.Editable;
		}
		protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo() {
			return new GanttControlViewInfo(this);
		}
		protected override DevExpress.XtraTreeList.Painter.TreeListPainter CreatePainter() {
			return new Painter.GanttControlPainter();
		}
		protected override DevExpress.XtraTreeList.Handler.TreeListHandler CreateHandler() {
			return new GanttControlHandler(this);
		}
		/// <summary>
		/// Sealed. While the chart panel is shown the tree gets exactly SplitterPosition pixels;
		/// only a tree-only layout uses the full base width.
		/// </summary>
		protected sealed override int ClientWidth {
			get {
				if(OptionsSplitter.PanelVisibility != GanttPanelVisibility.Tree)
					return SplitterPosition;
				return base.ClientWidth;
			}
		}
		/// <summary>
		/// Casts the base view info, which CreateViewInfo makes a GanttControlViewInfo.
		/// </summary>
		[Browsable(false)]
		public new GanttControlViewInfo ViewInfo { get { return (GanttControlViewInfo)base.ViewInfo; } }
		protected internal new Handler.GanttControlHandler Handler { get { return (Handler.GanttControlHandler)base.Handler; } }
		protected internal new Painter.GanttControlPainter Painter { get { return (Painter.GanttControlPainter)base.Painter; } }
		Printing.GanttControlPrintViewInfo printViewInfo;
		Printing.GanttControlPrintPainter printPainter;
		/// <summary>
		/// Built on first use, so nothing is allocated for printing until a print view is needed.
		/// </summary>
		internal Printing.GanttControlPrintViewInfo PrintViewInfo {
			get {
				if(printViewInfo == null) {
					printViewInfo = CreatePrintViewInfo();
				}
				return printViewInfo;
			}
		}
		protected virtual Printing.GanttControlPrintViewInfo CreatePrintViewInfo() {
			return new Printing.GanttControlPrintViewInfo(this);
		}
		internal Printing.GanttControlPrintPainter PrintPainter {
			get {
				if(printPainter == null) {
					printPainter = CreatePrintPainter();
				}
				return printPainter;
			}
		}
		/// <summary>
		/// The painter is linked to this control before it is cached.
		/// </summary>
		protected virtual Printing.GanttControlPrintPainter CreatePrintPainter() {
			var res = new Printing.GanttControlPrintPainter();
			res.CreatePaintLink(this);
			return res;
		}
		/// <summary>
		/// The cast matches the type returned by CreateElementsLookAndFeel; DPI and skin handlers
		/// use it to clear the cache.
		/// </summary>
		internal Internal.ViewInfo.GanttControlEmbeddedLookAndFeel ElementsLookAndFeelInternal { get { return (Internal.ViewInfo.GanttControlEmbeddedLookAndFeel)ElementsLookAndFeel; } }
		protected override DevExpress.LookAndFeel.UserLookAndFeel CreateElementsLookAndFeel() {
			return new Internal.ViewInfo.GanttControlEmbeddedLookAndFeel(this);
		}
	}
}
