/*
 * Stores the paper kind, margins and orientation used for printing, and supplies a Gantt-aware
 * printer.
 */
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;
using DevExpress.Printing;
using DevExpress.XtraGantt;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraPrinting;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		PaperKind paperKindCore = PaperKind.Letter;
		internal PaperKind PaperKind { get { return paperKindCore; } set { paperKindCore = value; } }
		/// <summary>
		/// Margins are in hundredths of an inch, so 24 is about a quarter inch on each side.
		/// </summary>
		Margins pageMarginsCore = new Margins(24, 24, 24, 24);
		internal Margins PageMargins { get { return pageMarginsCore; } set { pageMarginsCore = value; } }
		/// <summary>
		/// Landscape by default; the ShowPrintPreview overloads overwrite all three settings.
		/// </summary>
		bool landscapeCore = true;
		internal bool Landscape { get { return landscapeCore; } set { landscapeCore = value; } }
		protected override XtraTreeList.Printing.TreeListPrinter CreatePrinter() {
			return new Printing.GanttControlPrinter(this);
		}
	}
}
