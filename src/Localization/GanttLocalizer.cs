/*
 * Supplies the Gantt control's user-visible strings through the XtraLocalizer mechanism.
 * GanttLocalizer holds a built-in English table, which it fills from PopulateStringTable. Its
 * static constructor registers a provider whose default localizer is a GanttResLocalizer. That
 * localizer reads the LocalizationRes resources from this assembly and is constructed with a fresh
 * GanttLocalizer. Callers read text through GetString, which goes through Active.
 */
using System;
using System.Resources;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Localization.Internal;

namespace DevExpress.XtraGantt.Localization {
	public class GanttLocalizer : XtraLocalizer<GanttStringId> {
		/// <summary>
		/// Each string ID gets one default entry. Caption and description pairs feed ribbon
		/// commands, and the remaining groups cover print preview buttons and interaction tooltip
		/// headers.
		/// </summary>
		void AddStrings() {
			AddString(GanttStringId.ShowHorzLinesCaption, "Show Horizontal Lines");
			AddString(GanttStringId.ShowHorzLinesDescription, "Show Horizontal Lines");
			AddString(GanttStringId.ChartToolsRibbonPageCategoryCaption, "Gantt Chart Tools");
			AddString(GanttStringId.TaskRibbonPageCaption, "Task");
			AddString(GanttStringId.ViewRibbonPageCaption, "View");
			AddString(GanttStringId.FormatRibbonPageCaption, "Format");
			AddString(GanttStringId.ScheduleRibbonPageGroupCaption, "Schedule");
			AddString(GanttStringId.SplitViewRibbonPageGroupCaption, "Split View");
			AddString(GanttStringId.ColumnsRibbonPageGroupCaption, "Columns");
			AddString(GanttStringId.ChangeAllowResizeCaption, "Allow Resize");
			AddString(GanttStringId.ChangeAllowResizeDescription, "Change Allow Resize");
			AddString(GanttStringId.ChoosePanelVisibilityCaption, "Panel Visibility");
			AddString(GanttStringId.ChoosePanelVisibilityDescription, "Choose Visible Panels");
			AddString(GanttStringId.DefaultPanelVisibilityCaption, "Default");
			AddString(GanttStringId.DefaultPanelVisibilityDescription, "Set Default Panel Visibility State");
			AddString(GanttStringId.BothPanelsVisibilityCaption, "Both");
			AddString(GanttStringId.BothPanelsVisibilityDescription, "Set Both Panels Visible");
			AddString(GanttStringId.ChartPanelVisibilityCaption, "Chart");
			AddString(GanttStringId.ChartPanelVisibilityDescription, "Set Chart Panel Visible");
			AddString(GanttStringId.TreePanelVisibilityCaption, "Tree");
			AddString(GanttStringId.TreePanelVisibilityDescription, "Set Tree Panel Visible");
			AddString(GanttStringId.ChooseFixedPanelCaption, "Fixed Panel");
			AddString(GanttStringId.ChooseFixedPanelDescription, "Choose Fixed Panel");
			AddString(GanttStringId.DefaultFixedPanelCaption, "Default");
			AddString(GanttStringId.DefaultFixedPanelDescription, "Set Default Fixed Panel State");
			AddString(GanttStringId.NoneFixedPanelCaption, "None");
			AddString(GanttStringId.NoneFixedPanelDescription, "Set None Fixed Panels");
			AddString(GanttStringId.ChartFixedPanelCaption, "Chart");
			AddString(GanttStringId.ChartFixedPanelDescription, "Set Chart Fixed Panel");
			AddString(GanttStringId.TreeFixedPanelCaption, "Tree");
			AddString(GanttStringId.TreeFixedPanelDescription, "Set Tree Fixed Panel");
			AddString(GanttStringId.PrintPreviewInfoLabel, "Nothing");
			AddString(GanttStringId.PrintPreviewStopOperationButton, "Stop");
			AddString(GanttStringId.PrintPreviewPrintButton, "Print");
			AddString(GanttStringId.PrintPreviewPrintQuickButton, "Print Quick");
			AddString(GanttStringId.PrintPreviewPageSetupButton, "Page Setup");
			AddString(GanttStringId.PrintPreviewZoomInButton, "Zoom In");
			AddString(GanttStringId.PrintPreviewZoomOutButton, "Zoom Out");
			AddString(GanttStringId.PrintPreviewZoom, "Zoom");
			AddString(GanttStringId.PrintPreviewClosePreviewButton, "Close");
			AddString(GanttStringId.PrintPreviewBestFit, "Best Fit");
			AddString(GanttStringId.PrintPreviewGroupPrint, "Print");
			AddString(GanttStringId.PrintPreviewGroupZoom, "Zoom");
			AddString(GanttStringId.PrintPreviewGroupClose, "Close");
			AddString(GanttStringId.InteractionTooltipStartCaption, "TASK START");
			AddString(GanttStringId.InteractionTooltipFinishCaption, "TASK FINISH");
			AddString(GanttStringId.InteractionTooltipProgressCaption, "PROGRESS");
			AddString(GanttStringId.InteractionTooltipPredecessorCaption, "PREDECESSOR");
			AddString(GanttStringId.InteractionTooltipSuccessorCaption, "SUCCESSOR");

			// From here on the entries are time scale format strings rather than captions; several
			// are registered as string.Empty.
			AddString(GanttStringId.YearFormat, string.Empty);
			// Composite format with two positional placeholders filled by the caller, e.g.
			// arguments 3 and X give "Qtr 3, X".
			AddString(GanttStringId.LongQuarterFormat, "Qtr {0}, {1}");
			AddString(GanttStringId.QuarterFormat, "Q{0}");
			AddString(GanttStringId.LongHalfYearFormat, "Half {0}, {1}");
			// Single placeholder, so argument 2 gives "H2".
			AddString(GanttStringId.HalfYearFormat, "H{0}");
			AddString(GanttStringId.MonthYearFormat, string.Empty);
			AddString(GanttStringId.ShortMonthFormat, string.Empty);
			AddString(GanttStringId.LongMonthFormat, string.Empty);
			AddString(GanttStringId.MonthFormat, string.Empty);
			AddString(GanttStringId.DayFormat, string.Empty);
			AddString(GanttStringId.LongDayFormat, string.Empty);
			AddString(GanttStringId.HourFormat, string.Empty);
			AddString(GanttStringId.LongHourFormat, string.Empty);
			AddString(GanttStringId.MinuteFormat, string.Empty);
			AddString(GanttStringId.LongMinuteFormat, string.Empty);
			AddString(GanttStringId.SecondFormat, string.Empty);
			AddString(GanttStringId.LongSecondFormat, string.Empty);
			AddString(GanttStringId.MillisecondFormat, string.Empty);
			AddString(GanttStringId.LongMillisecondFormat, string.Empty);
		}
		/// <summary>
		/// Reading or writing this static property triggers the static constructor first, so the
		/// default provider is registered before Active is used. Accessing
		/// XtraLocalizer&lt;GanttStringId&gt;.Active directly does not trigger it.
		/// </summary>
		public static XtraLocalizer<GanttStringId> Active {
			get { return XtraLocalizer<GanttStringId>.Active; }
			set { XtraLocalizer<GanttStringId>.Active = value; }
		}
		/// <summary>
		/// Runs once per application domain; it wires up the resource-based localizer as the
		/// default Active instance.
		/// </summary>
		static GanttLocalizer() {
			XtraLocalizer<GanttStringId>.SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<GanttStringId>(CreateDefaultLocalizer()));
		}
		/// <summary>
		/// Each call builds a new GanttResLocalizer; nothing is cached here.
		/// </summary>
		static XtraLocalizer<GanttStringId> CreateDefaultLocalizer() {
			return new GanttResLocalizer();
		}
		public override XtraLocalizer<GanttStringId> CreateResXLocalizer() {
			return CreateDefaultLocalizer();
		}
		/// <summary>
		/// Delegates to whichever localizer is currently Active, so an assigned custom localizer
		/// replaces both resource and built-in strings.
		/// </summary>
		public static string GetString(GanttStringId id) {
			return Active.GetLocalizedString(id);
		}
		protected override void PopulateStringTable() {
			AddStrings();
		}
	}
	/// <summary>
	/// Resource-backed localizer that receives a new GanttLocalizer in its base constructor.
	/// </summary>
	public class GanttResLocalizer : XtraResXLocalizer<GanttStringId> {
		public GanttResLocalizer() : base(new GanttLocalizer()) {
		}
		protected override ResourceManager CreateResourceManagerCore() {
			// The resource base name must match the embedded resource in the same assembly as this
			// type; a mismatch leaves the ResourceManager unable to find the resources.
			return new ResourceManager("DevExpress.XtraGantt.Localization.LocalizationRes", typeof(GanttResLocalizer).Assembly);
		}
	}
}
