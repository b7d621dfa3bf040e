/*
 * Manages the splitter between the task list and the chart. A change of SplitterPosition first
 * goes through the cancelable SplitterPositionChanging event, is clamped to the client area, and
 * is recorded as a fraction of the control width. On resize, that fraction or the fixed-panel
 * option decides how the splitter moves. A splitter option change relayouts the control and
 * schedules a refresh of command UI.
 */
using System;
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
namespace DevExpress.XtraGantt {
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraGantt.Chart.Item.Dependency;
	using DevExpress.XtraGantt.Scheduling;
	public partial class GanttControl {
		/// <summary>
		/// Width in pixels of the tree side; the default is 200.
		/// </summary>
		int splitterPositionCore = 200;
		/// <summary>
		/// Position divided by control width, kept for proportional resizing; zero means it has not
		/// been computed yet.
		/// </summary>
		float splitterPositionRatioCore;
		GanttControlOptionsSplitter optionsSplitter;
		[Description("Gets or sets the position of the splitter that separates the task list and chart."),
		Category("Layout"),
		DefaultValue(200),
		XtraSerializableProperty]
		public int SplitterPosition {
			get { return splitterPositionCore; }
			// Order: an equal value returns, handlers may cancel, the value is clamped, the ratio
			// is stored from the clamped value, layout is recomputed, and then
			// SplitterPositionChanged fires.
			set {
				if(value == splitterPositionCore)
					return;
				if(OnSplitterPositionChanging(value)) {
					splitterPositionCore = ValidateSplitterPosition(value);
					splitterPositionRatioCore = (float)splitterPositionCore / (float)Width;
					LayoutChanged();
					OnSplitterPositionChanged();
				}
			}
		}
		protected virtual bool OnSplitterPositionChanging(int value) {
			return RaiseSplitterPositionChanging(new SplitterPositionChangingEventArgs(SplitterPosition, value));
		}
		protected virtual void OnSplitterPositionChanged() {
			RaiseSplitterPositionChanged(EventArgs.Empty);
		}
		/// <summary>
		/// The minimum leaves SplitterPadding, plus the vertical scroll bar's width when that bar
		/// sits on the left in right-to-left layout; the maximum does the same on the right in
		/// left-to-right layout. Example: an 800-pixel client with a visible 17-pixel bar in
		/// left-to-right layout gives a maximum of 783 minus SplitterPadding. A value below the
		/// minimum snaps to it before the maximum is checked.
		/// </summary>
		internal int ValidateSplitterPosition(int position) {
			int minPosition = GanttSplitterViewInfo.SplitterPadding + (IsRightToLeft && ScrollInfo.VScrollVisible ? ScrollInfo.VScrollWidth : 0);
			if(position < minPosition)
				return minPosition;
			int maxPosition = ClientSize.Width - GanttSplitterViewInfo.SplitterPadding - (!IsRightToLeft && ScrollInfo.VScrollVisible ? ScrollInfo.VScrollWidth : 0);
			if(position > maxPosition)
				return maxPosition;
			return position;
		}
		[Description("Provides access to options of the splitter that separates the task list and chart."),
		Category("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public GanttControlOptionsSplitter OptionsSplitter { get { return optionsSplitter; } }
		/// <summary>
		/// Virtual factory called from CreateAllOptions.
		/// </summary>
		protected virtual GanttControlOptionsSplitter CreateOptionsSplitter() {
			return new GanttControlOptionsSplitter(this);
		}
		bool ShouldSerializeOptionsSplitter() { return OptionsSplitter.ShouldSerializeCore(this); }
		void ResetOptionsSplitter() { OptionsSplitter.Reset(); }
		/// <summary>
		/// PanelVisibility also flags the scroll bars for recalculation. Every option change,
		/// handled here or not, schedules a command UI refresh.
		/// </summary>
		protected internal virtual void OnOptionsSplitterChanged(object sender, BaseOptionChangedEventArgs e) {
			switch(e.Name) {
				case "PanelVisibility":
					ScrollInfo.needRecalcScrollBar = true;
					LayoutChanged();
					break;
				case "FixedPanel":
				case "SplitterThickness":
					LayoutChanged();
					break;
			}
			UpdateUICommandsOnIdle();
		}
		/// <summary>
		/// Moves the splitter before the new bounds are applied, comparing against the old width.
		/// It writes splitterPositionCore directly, so no SplitterPosition events fire and no
		/// clamping happens here.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			if(Bounds.Width != width) {
				if(splitterPositionRatioCore == 0)
					splitterPositionRatioCore = (float)splitterPositionCore / (float)width;
				splitterPositionCore += CalcSplitDelta(Bounds.Width, width);
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
		/// <summary>
		/// None keeps the splitter proportional: with a ratio of 0.2, widening from 1000 to 1200
		/// moves it by 40. A fixed chart gives the tree the whole change (+200). A fixed tree keeps
		/// the splitter still.
		/// </summary>
		int CalcSplitDelta(int oldWidth, int width) {
			if(OptionsSplitter.FixedPanel == GanttFixedPanel.None)
				return (int)((width - oldWidth) * splitterPositionRatioCore);
			if(OptionsSplitter.FixedPanel == GanttFixedPanel.Chart)
				return width - oldWidth;
			return 0;
		}
		#region SplitterPositionChanging
		[DXCategory("Behavior"),Description("Fires before the splitter changes its position. Allows you to cancel the action.")]
		public event SplitterPositionChangingEventHandler SplitterPositionChanging {
			add { Events.AddHandler(splitterPositionChanging, value); }
			remove { Events.RemoveHandler(splitterPositionChanging, value); }
		}
		/// <summary>
		/// Returns true when the change may go ahead, that is, when no handler set Cancel.
		/// </summary>
		protected bool RaiseSplitterPositionChanging(SplitterPositionChangingEventArgs e) {
			SplitterPositionChangingEventHandler handler = (SplitterPositionChangingEventHandler)Events[splitterPositionChanging];
			if(handler != null) handler(this, e);
			return !e.Cancel;
		}
		#endregion
		#region SplitterPositionChanged
		[DXCategory("Behavior"),Description("Fires after the splitter changes its position.")]
		public event EventHandler SplitterPositionChanged {
			add { Events.AddHandler(splitterPositionChanged, value); }
			remove { Events.RemoveHandler(splitterPositionChanged, value); }
		}
		/// <summary>
		/// Fired after layout has been recomputed for the new position.
		/// </summary>
		protected void RaiseSplitterPositionChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[splitterPositionChanged];
			if(handler != null) handler(this, e);
		}
		#endregion
	}
}
