/*
 * Routes mouse, keyboard and wheel input on the Gantt chart area to a lazily created interaction
 * controller, and tracks which chart item is hot (under the pointer) and which is pressed. Mouse
 * down stores the pressed hit test and focuses that row's node. A left press on an item also marks
 * the item pressed and starts an interaction. Mouse up ends the interaction and clears the pressed
 * state; a right button released over the item it went down on opens a task context menu. The
 * wheel zooms with Ctrl, scrolls the chart horizontally for horizontal wheels or with Shift, and
 * otherwise goes to the control's base handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Interactions;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Scrolling;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;

namespace DevExpress.XtraGantt.Handler {
	public class GanttChartHandler : IGanttControlHandler, IMouseWheelScrollClient, IDisposable {
		/// <summary>
		/// Horizontal step in pixels, used when a wheel event gives no pixel distance; it is
		/// static, so changing it affects every handler.
		/// </summary>
		public static int DefaultMouseHWheelScrollDelta = 40;
		/// <summary>
		/// Turns a wheel delta into a zoom multiplier: a delta of 120 gives 1 + 120 × 0.0015 =
		/// 1.18, and -120 gives 0.82.
		/// </summary>
		static readonly double MouseZoomDeltaFactor = 0.0015;
		GanttControl ganttControlCore;
        GanttPopupMenu popupMenu;
		public GanttChartHandler(GanttControl ganttControl) {
			this.ganttControlCore = ganttControl;
			// Empty sentinels rather than null, so HotInfo.ItemInfo and PressedInfo.ItemInfo can
			// be read before any mouse event.
			HotInfo = GanttChartHitTest.Empty;
			PressedInfo = GanttChartHitTest.Empty;
		}
		/// <summary>
		/// Set on a left press over an item and cleared on every mouse up.
		/// </summary>
		public bool Capture { get; private set; }
		protected internal GanttControl GanttControl { get { return ganttControlCore; } }
		public virtual void OnMouseMove(MouseEventArgs e, ITreeListHitTest hitTest) {
			GanttChartHitTest ht = hitTest as GanttChartHitTest;
			this.InteractionController.ProcessMouseMove(ht, e.Location);
			CheckHotItem(ht);
		}
		/// <summary>
		/// Moves the hot state from the item in HotInfo to the item in the new hit test; a null hit
		/// test, such as a non-chart hit test passed from OnMouseMove, changes nothing.
		/// </summary>
		void CheckHotItem(GanttChartHitTest ht) {
			if(ht == null)
				return;
			GanttChartItemInfo hot = HotInfo.ItemInfo;
			HotInfo = ht ?? GanttChartHitTest.Empty;
			GanttChartItemInfo newHot = HotInfo.ItemInfo;
			// When the controller allows mouse-move updates, hot state switches and the chart
			// repaints; otherwise the old and new items are reset unless one of them is the
			// pressed item, so it keeps its state.
			if(this.InteractionController.UpdateOnMouseMove()) {
				if(!Object.Equals(newHot, hot)) {
					if(hot != null)
						hot.DisableHot(ht);
					if(newHot != null)
						newHot.EnableHot(ht);
				}
				if(newHot != null)
					newHot.ProcessMouseMove(ht);
				this.GanttControl.InvalidateChart();
			}
			else {
				if( !Object.Equals(PressedInfo.ItemInfo, hot) && hot != null )
					hot.ResetState();
				if( !Object.Equals(PressedInfo.ItemInfo, newHot) && newHot != null )
					newHot.ResetState();
			}
		}
		/// <summary>
		/// The interaction ends and capture is released before the null check, so releasing the
		/// button outside the chart still finishes a drag.
		/// </summary>
		public virtual void OnMouseUp(MouseEventArgs e, ITreeListHitTest hitTest) {
			this.InteractionController.EndInteraction();
			this.GanttControl.Invalidate();
			Capture = false;
			if(hitTest == null) return;
			GanttChartHitTest ht = (GanttChartHitTest)hitTest;
			if(PressedInfo != null) {
				OnPressedItemChanged(ht, PressedInfo.ItemInfo, null);
				// The menu appears only when the right button comes up over the same item it went
				// down on; a non-task item passes null task info.
				if(PressedInfo.ItemInfo == HotInfo.ItemInfo && e.Button == MouseButtons.Right)
					PopupMenu.Show(e.Location, PressedInfo.ItemInfo as GanttChartTaskInfo);
			}
			PressedInfo = GanttChartHitTest.Empty;
		}
		public virtual void OnMouseDown(MouseEventArgs e, ITreeListHitTest hitTest) {
			if(hitTest == null) return;
			// A press with Clicks > 1, such as the second press of a double click, neither changes
			// focus nor starts an interaction.
			if(e.Clicks > 1)
				return;
			GanttChartHitTest ht = (GanttChartHitTest)hitTest;
			// Right presses are stored too, because OnMouseUp compares PressedInfo with HotInfo
			// before showing the popup menu.
			PressedInfo = ht;
			RowInfo row = ht.RowInfo;
			if(row != null)
				this.GanttControl.ChangeFocusedNode(row.Node);
			if(e.Button == MouseButtons.Left) {
				if(PressedInfo.ItemInfo != null) {
					OnPressedItemChanged(ht, null, PressedInfo.ItemInfo);
					Capture = true;
				}
				this.InteractionController.StartInteraction(ht, e.Location);
			}
			this.GanttControl.Invalidate();
		}
		/// <summary>
		/// Moves the pressed look from prev to current; a null on either side skips that side. A
		/// newly pressed item that is not the hot item is also made hot.
		/// </summary>
		void OnPressedItemChanged(GanttChartHitTest ht, GanttChartItemInfo prev, GanttChartItemInfo current) {
			if(prev != null)
				prev.DisablePressed(ht);
			if(current != null)
				current.EnablePressed(ht);
			if(HotInfo.ItemInfo != current && current != null)
				current.EnableHot(ht);
		}
		public virtual void OnMouseLeave(MouseEventArgs e) {
			if(this.InteractionController.UpdateOnMouseMove()) {
				HotInfo?.ItemInfo?.DisableHot(HotInfo); 
			}
			// Hot state is cleared either way, and the controller sets the cursor for an empty hit
			// test.
			HotInfo = GanttChartHitTest.Empty;
			this.InteractionController.SetCursor(HotInfo, e.Location);
		}
		public virtual void OnKeyDown(KeyEventArgs ea) {
			// Escape cancels the current interaction; other keys are ignored.
			if(ea.KeyData == Keys.Escape)
				this.InteractionController.CancelInteraction();
		}
		protected internal GanttChartHitTest HotInfo { get; private set; }
		protected internal GanttChartHitTest PressedInfo { get; private set; }
		#region IMouseWheelScrollClient
		public virtual void OnMouseWheel(MouseWheelScrollClientArgs e, ITreeListHitTest hitTest) {
			// Wheel input is dropped entirely while an interaction is in progress.
			if(InteractionController.IsInInteraction)
				return;
			GanttChartHitTest ht = (GanttChartHitTest)hitTest;
			CheckHotItem(ht);
			if((Control.ModifierKeys & Keys.Control) != 0) {
				// Zoom is anchored at the pointer's X position.
				GanttControl.ViewInfo.ChartViewInfo.UpdateZoomFactor(e.X, 1d + e.Delta * MouseZoomDeltaFactor);
				return;
			}
			// A horizontal wheel uses its pixel distance if it reports one, otherwise the fixed
			// step with the distance's sign. With Shift, a vertical wheel maps a positive delta to
			// a leftward step, e.g. delta 120 gives -40.
			if(e.Horizontal || (Control.ModifierKeys & Keys.Shift) != 0) {
				int distance;
				if(e.Horizontal)
					distance = e.InPixels ? e.Distance : e.Distance < 0 ? -DefaultMouseHWheelScrollDelta : DefaultMouseHWheelScrollDelta;
				else
					distance = e.Delta < 0 ? DefaultMouseHWheelScrollDelta : -DefaultMouseHWheelScrollDelta;
				DoHorizontalScroll(distance);
				return;
			}
			GanttControl.Handler.OnMouseWheelBase(e);
		}
		/// <summary>
		/// Clamps Value + distance to [Minimum, Maximum]; e.g. value 90, maximum 100, distance 40
		/// gives 100. Does nothing while the horizontal scrollbar is hidden.
		/// </summary>
		protected void DoHorizontalScroll(int distance) {
			if(!GanttControl.IsHScrollBarVisible) return;
			GanttChartHScrollBar scroll = GanttControl.ScrollInfo.ChartHScroll;
			int newValue = scroll.Value + distance;
			if(newValue > scroll.Maximum) {
				scroll.Value = scroll.Maximum;
				return;
			}
			if(newValue < scroll.Minimum) {
				scroll.Value = scroll.Minimum;
				return;
			}
			scroll.Value = newValue;
		}
		#endregion IMouseWheelScrollClient
		/// <summary>
		/// The point is not used; a tooltip is built only for the hot task. Handlers of
		/// TaskToolTipShowing can set the text and super tip before they are copied into the info.
		/// </summary>
		protected internal virtual ToolTipControlInfo GetObjectTipInfo(Point point) {
			GanttChartTaskInfo taskInfo = HotInfo.ItemInfo as GanttChartTaskInfo;
			if(taskInfo == null)
				return null;
			GanttTaskToolTipShowingEventArgs e = new GanttTaskToolTipShowingEventArgs(taskInfo);
			GanttControl.RaiseTaskToolTipShowing(e);
			ToolTipControlInfo info = new ToolTipControlInfo(taskInfo, e.Text);
			info.Object = taskInfo;
			info.ForcedShow = DefaultBoolean.Default;
			info.SuperTip = e.SuperTip;
			return info;
		}
		/// <summary>
		/// Created on first access and given this handler.
		/// </summary>
		public GanttChartInteractionController InteractionController {
			get {
				if(interactionController == null)
					interactionController = new GanttChartInteractionController(this);
				return interactionController;
			}
		}
		GanttChartInteractionController interactionController;
        /// <summary>
        /// Created on the first right click over an item; Dispose releases it, and it is created
        /// again when next needed.
        /// </summary>
        private GanttPopupMenu PopupMenu {
            get {
                if(popupMenu == null)
                    popupMenu = new GanttPopupMenu(this);
                return popupMenu;
            }
        }
		/// <summary>
		/// The interface path forwards to the control's tree-list handler with a new, empty
		/// TreeListHitTest.
		/// </summary>
		void DevExpress.Utils.IMouseWheelScrollClient.OnMouseWheel(DevExpress.Utils.MouseWheelScrollClientArgs e) {
			var treeListHandler = this.GanttControl.Handler;
			if(treeListHandler != null) {
				treeListHandler.OnMouseWheel(e, new TreeListHitTest());
			}
		}
		/// <summary>
		/// Horizontal wheel scrolling is always in pixels; vertical follows the control's
		/// IsPixelScrolling.
		/// </summary>
		bool DevExpress.Utils.IMouseWheelScrollClient.PixelModeHorz {
			get { return true; }
		}
		bool DevExpress.Utils.IMouseWheelScrollClient.PixelModeVert {
			get { return GanttControl.IsPixelScrolling; }
		}
        #region IDisposable
        public void Dispose() {
            if(popupMenu != null) {
                popupMenu.Dispose();
                popupMenu = null;
            }
        }
        #endregion IDisposable
    }
    /// <summary>
    /// Wraps a DXPopupMenu for task context menus; subclasses can supply a different menu by
    /// overriding CreateDXPopupMenu.
    /// </summary>
    public class GanttPopupMenu : IDisposable {
        public GanttPopupMenu(GanttChartHandler handler) {
            this.Handler = handler;
            this.Menu = CreateDXPopupMenu();
        }
        protected virtual DXPopupMenu CreateDXPopupMenu() {
            return new DXPopupMenu();
        }
        public DXPopupMenu Menu { get; private set; }
        GanttChartHandler Handler { get; set; }
        GanttControl GanttControl {
            get { return Handler.GanttControl; }
        }
        public void Show(Point position, DevExpress.XtraGantt.Chart.Item.Task.GanttChartTaskInfo taskInfo) {
            // After Dispose, Menu is null and Show does nothing.
            if(Menu == null) return;
            var args = new GanttTaskPopupMenuShowingEventArgs(taskInfo, this);
            PopulatePopupMenu(taskInfo);
            // Items are cleared before the event, so handlers fill an empty menu; nothing is shown
            // if the event reports handled or no items were added.
            if(GanttControl.RaiseTaskPopupMenuShowing(args) || Menu.Items.Count == 0) return;
            // DPI is applied just before showing, so the menu matches the control's current scale.
            this.Menu.EnsureMenuDPI(GanttControl.ScaleDPI);
            Menu.ShowPopup(GanttControl, position);
        }
        void PopulatePopupMenu(DevExpress.XtraGantt.Chart.Item.Task.GanttChartTaskInfo taskInfo) {
            Menu.Items.Clear();
        }
        #region IDisposable
        public void Dispose() {
            if(Menu != null) {
                Menu.Dispose();
                Menu = null;
            }
        }
        #endregion
    }
}
