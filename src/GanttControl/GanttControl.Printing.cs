/*
 * Routes the tree list's print entry points to Gantt printing: a print through a dialog, a quick
 * print, and a modal preview form, plus overloads that take an explicit page size and margins.
 * Each call builds a fresh GanttPrintDocument and disposes it when printing ends. The preview
 * overloads first store the paper kind, margins and orientation in the page settings.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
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
		/// Base print-dialog entry point; Gantt printing replaces the tree list's own.
		/// </summary>
		protected override void PrintDialogCore() {
			ShowPrintDialog();
		}
		/// <summary>
		/// Base quick-print entry point, likewise redirected.
		/// </summary>
		protected override void PrintCore() {
			PrintQuick();
		}
		/// <summary>
		/// The dialog and the document live only for this call; the using blocks dispose both even
		/// if printing throws.
		/// </summary>
		internal void ShowPrintDialog() {
			using(PrintDialog printDialog = new PrintDialog())
			using(GanttPrintDocument doc = new GanttPrintDocument(this)) {
				PrintDocument(printDialog, doc);
			}
		}
		/// <summary>
		/// Same as above, with the page size and margins given to the document.
		/// </summary>
		internal void ShowPrintDialog(SizeF pageSize, MarginsF margins) {
			using(PrintDialog printDialog = new PrintDialog())
			using(GanttPrintDocument doc = new GanttPrintDocument(this, pageSize, margins)) {
				PrintDocument(printDialog, doc);
			}
		}
		/// <summary>
		/// Prints at once with no dialog.
		/// </summary>
		internal void PrintQuick() {
			using(GanttPrintDocument doc = new GanttPrintDocument(this)) {
				doc.Print();
			}
		}
		internal void PrintQuick(SizeF pageSize, MarginsF margins) {
			using(GanttPrintDocument doc = new GanttPrintDocument(this, pageSize, margins)) {
				doc.Print();
			}
		}
		/// <summary>
		/// Allows a page range to be chosen; printing happens only when the user confirms with OK,
		/// and it prints printDialog.Document, which is doc.
		/// </summary>
		private void PrintDocument(PrintDialog printDialog, GanttPrintDocument doc) {
			printDialog.Document = doc;
			printDialog.AllowSomePages = true;
			if(printDialog.ShowDialog() == DialogResult.OK) {
				printDialog.Document.Print();
			}
		}
		/// <summary>
		/// The overlay covers the control while the preview form is built and is closed before the
		/// modal dialog opens. The form is owned by the containing form and disposed when it
		/// closes.
		/// </summary>
		protected override void ShowPrintPreviewCore() {
			IOverlaySplashScreenHandle overlayHandle = SplashScreenManager.ShowOverlayForm(this);
			using(GanttPrintPreviewForm printPreviewForm = new GanttPrintPreviewForm(this)) {
				if(overlayHandle != null)
					SplashScreenManager.CloseOverlayForm(overlayHandle);
				printPreviewForm.ShowDialog(this.FindForm());
			}
		}
		/// <summary>
		/// The ribbon variant shows the same preview form.
		/// </summary>
		protected override void ShowRibbonPrintPreviewCore() {
			ShowPrintPreviewCore();
		}
		/// <summary>
		/// Hidden from the designer and code completion; it stores the settings and then shows the
		/// same preview as ShowPrintPreview.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void ShowRibbonPrintPreview(PaperKind paperKind, Margins pageMargins, bool landscape) {
			AssignSettings(paperKind, pageMargins, landscape);
			ShowPrintPreviewCore();
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void ShowPrintPreview(PaperKind paperKind, Margins pageMargins, bool landscape) {
			AssignSettings(paperKind, pageMargins, landscape);
			ShowPrintPreviewCore();
		}
		/// <summary>
		/// Values are stored as given, without checks.
		/// </summary>
		void AssignSettings(PaperKind paperKind, Margins pageMargins, bool landscape) {
			PaperKind = paperKind;
			PageMargins = pageMargins;
			Landscape = landscape;
		}
	}
}
