/*
 * Adds the chart's own horizontal scroll bar to the tree list's scrolling. The chart scroll bar
 * and the chart view info drive each other. A re-entrancy counter and a lock on the scroll info
 * stop each side from reacting to a change the other just made. Vertical scrolling is widened so
 * the chart rows move with the tree rows.
 */
using System;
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
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		/// <summary>
		/// Non-zero while UpdateChartHScroll runs; value-changed events raised during that update
		/// are ignored.
		/// </summary>
		int chartHScrollUpdate;
		protected internal new bool IsPixelScrolling {
			get { return base.IsPixelScrolling; }
		}
		protected internal new GanttScrollInfo ScrollInfo {
			get { return (GanttScrollInfo)base.ScrollInfo; }
		}
		protected override DevExpress.XtraTreeList.Scrolling.ScrollInfo CreateScrollInfo() {
			return new GanttScrollInfo(this);
		}
		protected internal virtual bool IsHScrollBarVisible {
			get { return base.IsHScrollBarVisible; }
		}
		protected internal virtual bool IsVScrollBarVisible {
			get { return base.IsVScrollBarVisible; }
		}
		/// <summary>
		/// A horizontal bar is shown when either the chart content or the tree needs one.
		/// </summary>
		protected override bool CanShowHScrollBarCore() {
			return ViewInfo.ChartViewInfo.CanShowHScrollBar() || base.CanShowHScrollBarCore();
		}
		protected internal void CalculateScrollBars() {
			base.CalculateScrollBars();
		}
		/// <summary>
		/// Hooks the chart scroll bar once the base scroll info exists, and makes it follow the
		/// embedded look and feel.
		/// </summary>
		protected override void InitScrollInfo() {
			base.InitScrollInfo();
			ScrollInfo.ChartHScroll.ValueChanged += OnChartHScrollValueChanged;
			ScrollInfo.ChartHScroll.LookAndFeel.ParentLookAndFeel = ElementsLookAndFeel;
		}
		/// <summary>
		/// A nested call returns at once; try/finally keeps the counter balanced if the update
		/// throws.
		/// </summary>
		protected internal void UpdateChartHScroll() {
			if(chartHScrollUpdate > 0)
				return;
			chartHScrollUpdate++;
			try {
				ScrollInfo.UpdateChartHScroll(CanShowHScrollBar());
			}
			finally {
				chartHScrollUpdate--;
			}
		}
		/// <summary>
		/// Turns the scroll value into a change of chart offset: the target offset is the negated
		/// scroll value, and ContentOffset is the current one. Example: ContentOffset -100 and a
		/// scroll value of 150 give -150 - (-100) = -50, a further 50-pixel move left. The scroll
		/// bar is locked meanwhile so the chart scroll does not push its value back into the bar.
		/// </summary>
		void OnChartHScrollValueChanged(object sender, EventArgs e) {
			if(chartHScrollUpdate > 0) 
				return;
			ScrollInfo.LockUpdateChartHScrollBar();
			try {
				double value = -ScrollInfo.ChartHScroll.GetValue() - ViewInfo.ChartViewInfo.ContentOffset;
				ViewInfo.ScrollChartHorizontal((int)value);
			} finally {
				ScrollInfo.UnlockUpdateChartHScrollBar();
			}
		}
		/// <summary>
		/// Rows scroll together with their chart part; right-to-left layout puts the chart on the
		/// left, so X moves back.
		/// </summary>
		protected override void ScrollVerticalEx(Rectangle scrollableRows, int delta) {
			scrollableRows.Width += ViewInfo.GanttViewRects.ChartRect.Width;
			if(IsRightToLeft)
				scrollableRows.X -= ViewInfo.GanttViewRects.ChartRect.Width;
			base.ScrollVerticalEx(scrollableRows, delta);
		}
	}
}
