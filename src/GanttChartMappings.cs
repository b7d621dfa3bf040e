/*
 * Holds the names of the data source fields from which a Gantt control reads each task's dates,
 * durations, progress, predecessors, baseline values and texts. Each property stores a plain
 * string and passes every assignment through the inherited SetValue. SetValue ignores an unchanged
 * value; otherwise it stores the new name and calls OnChanged. The override here notifies the
 * owning GanttControl with this object and the change arguments, then runs the base handling. Each
 * field's starting value is repeated in that property's DefaultValue attribute.
 */
namespace DevExpress.XtraGantt{
	using System;
	using System.ComponentModel;
    using DevExpress.XtraEditors;
	using DevExpress.Utils.Serializing;
	using DevExpress.Utils.Controls;
	using DevExpress.XtraPrinting;
	using DevExpress.Utils.VisualEffects;
    using DevExpress.XtraGantt.Internal;

    /// <summary>
    /// The control passed to the constructor may be null, and OnChanged checks for that before
    /// notifying it.
    /// </summary>
    public class GanttChartMappings : GanttControlBaseOptions {
        public GanttChartMappings(GanttControl ganttControl) : base(ganttControl) { }
		
		/// <summary>
		/// Empty by default, unlike the start, finish, progress and predecessor names.
		/// DefaultValue("") must stay equal to this initializer so the designer treats an untouched
		/// value as the default and does not persist it.
		/// </summary>
		private string textFieldName = string.Empty;
		[Description("Gets or sets the data source field that specifies a task's text."),
		DXCategory("Mappings"),
		DefaultValue(""),
		XtraSerializableProperty(),
		TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
		public string TextFieldName{
			get { return textFieldName; }
			set {
				// The string passed as the name becomes the property name in the change arguments,
				// so it must match the property. Example: setting "Title" while the field holds ""
				// raises one change with old value "" and new value "Title"; setting "Title" again
				// raises nothing.
				SetValue("TextFieldName", value, ref textFieldName);
			}
        }

        /// <summary>
        /// Each initializer and its DefaultValue attribute must change together; if they differ,
        /// the designer's default check and reset disagree with the real starting value.
        /// </summary>
        private string startDateFieldName = "StartDate";
        [Description("Gets or sets the data source field that specifies a task's start date."),
        DXCategory("Mappings"),
        DefaultValue("StartDate"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string StartDateFieldName {
            get { return startDateFieldName; }
            set {
                SetValue("StartDateFieldName", value, ref startDateFieldName);
            }
        }

        private string finishDateFieldName = "FinishDate";
        [Description("Gets or sets the data source field that specifies a task's finish date."),
        DXCategory("Mappings"),
        DefaultValue("FinishDate"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string FinishDateFieldName {
            get { return finishDateFieldName; }
            set {
                SetValue("FinishDateFieldName", value, ref finishDateFieldName);
            }
        }

        private string durationFieldName = string.Empty;
        [Description("Gets or sets the data source field that specifies a task's duration."),
        DXCategory("Mappings"),
        DefaultValue(""),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string DurationFieldName {
            get { return durationFieldName; }
            set {
                // Null is accepted. Assigning null while the field holds "" counts as a change,
                // because "".Equals(null) is false. A second null assignment is skipped by the
                // both-null check in SetValue.
                SetValue("DurationFieldName", value, ref durationFieldName);
            }
        }

        private string progressFieldName = "Progress";
        [Description("Gets or sets the data source field that specifies a task's progress."),
        DXCategory("Mappings"),
        DefaultValue("Progress"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string ProgressFieldName {
            get { return progressFieldName; }
            set {
                SetValue("ProgressFieldName", value, ref progressFieldName);
            }
        }

        private string predecessorsFieldName = "Predecessors";
        [Description("Gets or sets the data source field that specifies a task's predecessors. The data field should contain an IList object or a String value with keys separated by space, comma, or semicolon (' ', ',' ';')."),
        DXCategory("Mappings"),
        DefaultValue("Predecessors"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string PredecessorsFieldName {
            get { return predecessorsFieldName; }
            set {
                SetValue("PredecessorsFieldName", value, ref predecessorsFieldName);
            }
        }

        /// <summary>
        /// The baseline start and finish default to named fields while the baseline duration
        /// defaults to empty, the same pattern as the plain start, finish and duration names.
        /// </summary>
        private string baselineStartDateFieldName = "BaselineStartDate";
        [Description("Gets or sets the data source field that specifies a task's baseline start date."),
        DXCategory("Mappings"),
        DefaultValue("BaselineStartDate"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string BaselineStartDateFieldName {
            get { return baselineStartDateFieldName; }
            set {
                SetValue("BaselineStartDateFieldName", value, ref baselineStartDateFieldName);
            }
        }

        private string baselineFinishDateFieldName = "BaselineFinishDate";
        [Description("Gets or sets the data source field that specifies a task's baseline finish date."),
        DXCategory("Mappings"),
        DefaultValue("BaselineFinishDate"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string BaselineFinishDateFieldName {
            get { return baselineFinishDateFieldName; }
            set {
                SetValue("BaselineFinishDateFieldName", value, ref baselineFinishDateFieldName);
            }
        }

        private string baselineDurationFieldName = string.Empty;
        [Description("Gets or sets the data source field that specifies a task's baseline duration."),
        DXCategory("Mappings"),
        DefaultValue(""),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string BaselineDurationFieldName {
            get { return baselineDurationFieldName; }
            set {
                SetValue("BaselineDurationFieldName", value, ref baselineDurationFieldName);
            }
        }

        private string interactionTooltipTextFieldName = string.Empty;
        [Description("Gets or sets the data source field that specifies a task's text in interaction tooltips."),
        DXCategory("Mappings"),
        DefaultValue(""),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string InteractionTooltipTextFieldName {
            get { return interactionTooltipTextFieldName; }
            set {
                SetValue("InteractionTooltipTextFieldName", value, ref interactionTooltipTextFieldName);
            }
        }

        /// <summary>
        /// The owning control is notified before the base handling runs. With no control, only the
        /// base handling runs. SetValue has already stored the new name, so reading the property
        /// inside the control's handler returns the new value.
        /// </summary>
        protected override void OnChanged(BaseOptionChangedEventArgs e) {
            if(GanttControl != null)
                GanttControl.OnChartMappingsChanged(this, e);
            base.OnChanged(e);
        }
	}
}
