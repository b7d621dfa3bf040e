/*
 * Links the chart to an external range control client. Assigning a client makes this control its
 * owner and sends it the chart's whole date range and task items. When the range changes on the
 * client, it calls back through IGanttControl.OnClientRangeChanged, which sets the chart's visible
 * range.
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
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
namespace DevExpress.XtraGantt {
	public partial class GanttControl {
		/// <summary>
		/// Null means no range control is attached; every update method checks for it.
		/// </summary>
		IGanttRangeControlClient rangeControlClient;
		[DXCategory("Behavior"),
		DefaultValue(null),
		 Description("")
		]
		public IGanttRangeControlClient RangeControlClient {
			get { return rangeControlClient; }
			// Assigning the same instance again is ignored; a new client is set up at once.
			set {
				if(RangeControlClient == value)
					return;
				rangeControlClient = value;
				OnRangeControlClientChanged();
			}
		}
		/// <summary>
		/// Owner is set before the range and items are sent, so the client can refer back to this
		/// control while handling them.
		/// </summary>
		protected virtual void OnRangeControlClientChanged() {
			if(RangeControlClient != null)
				RangeControlClient.Owner = this;
			UpdateRangeClientWholeRange();
			UpdateRangeClientItems();
		}
		/// <summary>
		/// The whole range is the chart view info's start and finish dates.
		/// </summary>
		protected internal virtual void UpdateRangeClientWholeRange() {
			if(RangeControlClient == null)
				return;
			RangeControlClient.SetWholeRange(ViewInfo.ChartViewInfo.StartDate, ViewInfo.ChartViewInfo.FinishDate);
		}
		protected internal virtual void UpdateRangeClientItems() {
			if(RangeControlClient != null)
				RangeControlClient.Items = ViewInfo.ChartViewInfo.TasksInfo;
		}
		/// <summary>
		/// Interface version of UpdateRangeClientItems with the same effect.
		/// </summary>
		void IGanttControl.UpdateItems() {
			if(RangeControlClient != null)
				RangeControlClient.Items = ViewInfo.ChartViewInfo.TasksInfo;
		}
		/// <summary>
		/// Built from the chart view info on each call rather than cached, so it reflects the
		/// current start and finish.
		/// </summary>
		RangeControlRange IGanttControl.GetWholeRange() {
			return new RangeControlRange(ViewInfo.ChartViewInfo.StartDate, ViewInfo.ChartViewInfo.FinishDate);
		}
		IGanttRangeControlClient IGanttControl.RangeControlClient { get { return RangeControlClient; } set { RangeControlClient = value; } }
		/// <summary>
		/// Minimum and Maximum are cast to DateTime, so the client must report DateTime bounds;
		/// other types throw InvalidCastException.
		/// </summary>
		void IGanttControl.OnClientRangeChanged(RangeControlRangeEventArgs e) {
			ViewInfo.ChartViewInfo.SetVisibleRange((DateTime)(e.Range.Minimum), (DateTime)(e.Range.Maximum));
		}
	}
}
