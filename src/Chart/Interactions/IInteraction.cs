/*
 * Contract for a chart drag interaction: Start with a hit test and mouse point, Process later
 * points, Draw the preview, then End to commit or Cancel to abandon.
 */
using DevExpress.Utils.Drawing;
using System.Windows.Forms;
using System.Drawing;

namespace DevExpress.XtraGantt.Chart.Interactions {
	interface IInteraction {
		Cursor Cursor { get; }
		bool InProcess { get; }
		bool AllowScrollContent();
		bool UpdateOnMouseMove();
		Rectangle TargetObjectBounds { get; }
		void Start(GanttChartHitTest cht, Point mousePosition);
		void Process(GanttChartHitTest cht, Point mousePosition);
		void AutoScrollUpdate(int changePixels);
		void Draw(GraphicsCache cache);
		void End();
		void Cancel();
	}
}
