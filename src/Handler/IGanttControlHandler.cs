/*
 * Contract for an input handler that receives the control's mouse events with a tree list hit
 * test, plus mouse-leave and key events, and exposes a Capture flag.
 */
using System.Windows.Forms;
using DevExpress.XtraTreeList.Internal;
using DevExpress.Utils;

namespace DevExpress.XtraGantt.Handler {
	interface IGanttControlHandler {
		bool Capture { get; }
		void OnMouseUp(MouseEventArgs e, ITreeListHitTest hitTest);
		void OnMouseMove(MouseEventArgs e, ITreeListHitTest hitTest);
		void OnMouseDown(MouseEventArgs e, ITreeListHitTest hitTest);
		void OnMouseWheel(MouseWheelScrollClientArgs e, ITreeListHitTest hitTest);
		void OnMouseLeave(MouseEventArgs e);
		void OnKeyDown(KeyEventArgs ea);
	}
}
