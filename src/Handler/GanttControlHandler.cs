/*
 * Routes mouse and keyboard input between the chart, the splitter and the base tree list handler.
 * A press in the chart sends later moves and the release to the chart handler until mouse up, even
 * outside the chart. A left press on a resizable splitter starts a drag, and Escape restores the
 * starting position. Everything else falls through to tree list behaviour, and the tooltip text is
 * refreshed when the chart's hot item changes.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;

namespace DevExpress.XtraGantt.Handler {
	public class GanttControlHandler : TreeListHandler {
		readonly GanttControl gantt;
		/// <summary>
		/// chartPressed lasts from a chart press until mouse up; overChart records that the chart
		/// handler still needs a leave notification.
		/// </summary>
		bool chartPressed, overChart, splitterDragging;
		int splitterStartX, splitterStartPosition;
		object toolTipObject;
		readonly ToolTip toolTip = new ToolTip();
		public GanttControlHandler(GanttControl gantt) : base(gantt) {
			this.gantt = gantt;
			ChartHandler = new GanttChartHandler(gantt);
		}
		public GanttChartHandler ChartHandler { get; }
		bool CanDragSplitter(GanttControlHitInfo hitInfo) {
			return hitInfo.InSplitter && gantt.OptionsSplitter.AllowResize;
		}
		protected internal override void OnMouseDown(MouseEventArgs e) {
			GanttControlHitInfo hitInfo = gantt.CalcHitInfo(e.Location);
			if(hitInfo.InChart) {
				chartPressed = true;
				// Focus is taken so that later key presses reach OnKeyDown during chart
				// interactions.
				gantt.Focus();
				ChartHandler.OnMouseDown(e, hitInfo.ChartHitTest);
			}
			else if(hitInfo.InSplitter) {
				// The start values are stored even when dragging is not allowed; only the flag
				// decides whether moves resize.
				splitterDragging = e.Button == MouseButtons.Left && CanDragSplitter(hitInfo);
				splitterStartX = e.X;
				splitterStartPosition = gantt.SplitterPosition;
			}
			else
				base.OnMouseDown(e);
		}
		protected internal override void OnMouseMove(MouseEventArgs e) {
			if(splitterDragging) {
				int delta = e.X - splitterStartX;
				// Right-to-left layouts mirror the delta. Example: dragging 20px to the right from
				// position 300 sets 280.
				gantt.SplitterPosition = splitterStartPosition + (gantt.IsRightToLeft ? -delta : delta);
				Cursor.Current = Cursors.VSplit;
				return;
			}
			GanttControlHitInfo hitInfo = gantt.CalcHitInfo(e.Location);
			// While pressed, moves go to the chart even outside it, so a drag keeps tracking.
			if(chartPressed || hitInfo.InChart) {
				overChart = true;
				ChartHandler.OnMouseMove(e, hitInfo.ChartHitTest);
				UpdateToolTip(e.Location);
				return;
			}
			// Moving off the chart notifies the chart handler once, then the splitter cursor or
			// the tree list takes the move.
			LeaveChart(e);
			if(CanDragSplitter(hitInfo))
				Cursor.Current = Cursors.VSplit;
			else
				base.OnMouseMove(e);
		}
		protected internal override void OnMouseUp(MouseEventArgs e) {
			if(splitterDragging) {
				splitterDragging = false;
				return;
			}
			if(chartPressed) {
				chartPressed = false;
				ChartHandler.OnMouseUp(e, gantt.CalcHitInfo(e.Location).ChartHitTest);
				return;
			}
			base.OnMouseUp(e);
		}
		protected internal override void OnMouseLeave(System.EventArgs e) {
			// A leave during a chart press is ignored, so a drag in progress is not ended.
			if(!chartPressed)
				LeaveChart(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
			base.OnMouseLeave(e);
		}
		void LeaveChart(MouseEventArgs e) {
			if(overChart)
				ChartHandler.OnMouseLeave(e);
			// Clearing overChart makes OnMouseLeave reach the chart handler once per visit.
			overChart = false;
			UpdateToolTip(e.Location);
		}
		protected internal override void OnMouseWheel(MouseWheelScrollClientArgs e, TreeListHitTest hitTest) {
			GanttControlHitInfo hitInfo = gantt.CalcHitInfo(new Point(e.X, e.Y));
			if(hitInfo.InChart)
				ChartHandler.OnMouseWheel(e, hitInfo.ChartHitTest);
			else
				base.OnMouseWheel(e, hitTest);
		}
		protected internal override void OnKeyDown(KeyEventArgs e) {
			if(splitterDragging && e.KeyCode == Keys.Escape) {
				splitterDragging = false;
				gantt.SplitterPosition = splitterStartPosition;
			}
			else if(ChartHandler.InteractionController.IsInInteraction)
				ChartHandler.OnKeyDown(e);
			else
				base.OnKeyDown(e);
		}
		void UpdateToolTip(Point point) {
			object hot = ChartHandler.HotInfo.ItemInfo;
			// The tip text is reset only when the hot item changes, not on every move.
			if(hot == toolTipObject)
				return;
			toolTipObject = hot;
			toolTip.SetToolTip(gantt, ChartHandler.GetObjectTipInfo(point)?.Text);
		}
	}
}
