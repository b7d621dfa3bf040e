/*
 * Holds the chart's timescale settings: zoom mode, explicit chart dates, the main time ruler
 * options, column size, and the left and right content indents. A size change rechecks zoom.
 * Indent and date changes go through OnChartOptionsChanged, which notifies a property change and
 * updates the chart once the control is initialized.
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
using System.Linq;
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
		GanttZoomMode zoomMode;
		/// <summary>
		/// Null means the range comes from the tasks; see GetChartStartDate and GetChartFinishDate.
		/// </summary>
		DateTime? chartStartDate;
		DateTime? chartFinishDate;
		GanttControlOptionsMainTimeRuler optionsMainTimeRuler;
		double timescaleColumnSize;
		/// <summary>
		/// The setter only stores the value; nothing is recalculated at once.
		/// </summary>
		[
		 DXCategory("Appearance"),
		 Description("Gets or sets how the time ruler scale changes: smoothly or by predefined intervals (week, month, quarter, etc.)."),
		 DefaultValue(GanttZoomMode.Default)
		]
		public virtual GanttZoomMode ZoomMode { get { return zoomMode; } set { zoomMode = value; } }
		[Description("Provides access to options that specify the bottom timescale ruler: measure unit, maximum and minimum scale, division marks, etc."),
		DXCategory("Options"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GanttControlOptionsMainTimeRuler OptionsMainTimeRuler {
			// Created on first access; CheckZoom reads its Unit and Count.
			get {
				if(optionsMainTimeRuler == null)
					optionsMainTimeRuler = new GanttControlOptionsMainTimeRuler(this);
				return optionsMainTimeRuler;
			}
		}
		[Description("Gets or sets the timescale unit width as a percentage of the default width."),
		DXCategory("Appearance"),
		DefaultValue(100d)]
		public double TimescaleColumnSize {
			get { return timescaleColumnSize; }
			// Zero or negative sizes become 100, the default; any change reruns CheckZoom with the
			// main ruler settings.
			set {
				if(value <= 0d)
					value = 100d;
				if(TimescaleColumnSize == value)
					return;
				timescaleColumnSize = value;
				CheckZoom(false);
			}
		}
		[Description("Gets or sets the indentation of the content from the chart's left edge."),
		DXCategory("Appearance"),
		DefaultValue(-1)]
		public int TimescaleLeftIndent {
			get { return timescaleLeftIndent; }
			// Values below -1 are clamped to -1, the default.
			set {
				if(value < -1)
					value = -1;
				if(TimescaleLeftIndent == value)
					return;
				timescaleLeftIndent = value;
				OnChartOptionsChanged();
			}
		}
		[Description("Gets or sets the indentation of the content from the chart's right edge."),
		DXCategory("Appearance"),
		DefaultValue(-1)]
		public int TimescaleRightIndent {
			get { return timescaleRightIndent; }
			// Same clamping as the left indent.
			set {
				if(value < -1)
					value = -1;
				if(TimescaleRightIndent == value)
					return;
				timescaleRightIndent = value;
				OnChartOptionsChanged();
			}
		}
		/// <summary>
		/// The property-change notification is sent even before initialization; the chart itself is
		/// updated only once IsInitialized is true.
		/// </summary>
		protected virtual void OnChartOptionsChanged() {
			OnPropertyChanged();
			if(!IsInitialized)
				return;
			ViewInfo.UpdateChart();
		}
	}
}
