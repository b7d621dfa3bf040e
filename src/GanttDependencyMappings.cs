/*
 * Holds the field names a Gantt control reads from its dependency data source: the predecessor and
 * successor task keys, the lag and the dependency type. DataSource is not stored here; it is
 * forwarded to the owning control's DependencySource. The field-name setters go through SetValue.
 * Each stored change makes OnChanged tell the control that the dependency mappings changed, before
 * the base handling runs. A nested attribute class carries designer binding metadata for the four
 * fields and is applied to this class.
 */
namespace DevExpress.XtraGantt {
    using System;
    using System.ComponentModel;
    using DevExpress.XtraEditors;
    using DevExpress.Utils.Serializing;
    using DevExpress.Utils.Controls;
    using DevExpress.XtraPrinting;
    using DevExpress.Utils.VisualEffects;
    using DevExpress.Utils;
    using DevExpress.Utils.Design.DataAccess;
    using DevExpress.XtraGantt.Scheduling;
    [DevExpress.Utils.Design.DataAccess.DataAccessMetadata("All", SupportedProcessingModes = "Simple", Platform = "Win"),
    GanttDependencyMappings.GanttDependencyMappingsCustomBindingPropertiesAttribute]
    public class GanttDependencyMappings : GanttControlBaseOptions {
        /// <summary>
        /// The control may be null; both DataSource and OnChanged check for that.
        /// </summary>
        public GanttDependencyMappings(GanttControl ganttControl): base(ganttControl) { }
        /// <summary>
        /// Reads null and drops assignments when there is no owning control. It is hidden from the
        /// property grid and from designer-generated code.
        /// </summary>
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object DataSource { 
            get { return GanttControl == null ? null : GanttControl.DependencySource; }
            set {
                if(GanttControl != null)
                    GanttControl.DependencySource = value;
            } 
        }
        /// <summary>
        /// Each initializer and its DefaultValue attribute must change together so that default
        /// detection stays correct.
        /// </summary>
        private string predecessorFieldName = "PredecessorID";
        [Description("Gets or sets the data source field that specifies a task's predecessor. Use a task's key to specify the predecessor."),
        DXCategory("Mappings"),
        DefaultValue("PredecessorID"),
        XtraSerializableProperty(), 
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string PredecessorFieldName {
            get { return predecessorFieldName; }
            set {
                // Assigning the current name raises nothing; a different name, including null,
                // raises one change.
                SetValue("PredecessorFieldName", value, ref predecessorFieldName);
            }
        }
        private string successorFieldName = "SuccessorID";
        [Description("Gets or sets the data source field that specifies a task's successor. Use a task's key to specify the successor."),
        DXCategory("Mappings"),
        DefaultValue("SuccessorID"),
        XtraSerializableProperty(), 
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string SuccessorFieldName {
            get { return successorFieldName; }
            set {
                SetValue("SuccessorFieldName", value, ref successorFieldName);
            }
        }

        private string lagFieldName = "Lag";
        [Description("Gets or sets the data source field that specifies a task's time lag relative to its predecessor."),
        DXCategory("Mappings"),
        DefaultValue("Lag"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string LagFieldName {
            get { return lagFieldName; }
            set {
                SetValue("LagFieldName", value, ref lagFieldName);
            }
        }

        private string typeFieldName = "Type";
        [Description("Gets or sets the data source field that specifies a task's dependency type."),
        DXCategory("Mappings"),
        DefaultValue("Type"),
        XtraSerializableProperty(),
        TypeConverter("DevExpress.XtraGantt.Design.TypeConverters.GanttFieldNameTypeConverter, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        public string TypeFieldName {
            get { return typeFieldName; }
            set {
                SetValue("TypeFieldName", value, ref typeFieldName);
            }
        }
        /// <summary>
        /// Unlike the chart mappings, the control's handler here receives no arguments, so it
        /// cannot tell which field changed.
        /// </summary>
        protected override void OnChanged(BaseOptionChangedEventArgs e) {
            if(GanttControl != null)
                GanttControl.OnDependencyMappingsChanged();
            base.OnChanged(e);
        }
        /// <summary>
        /// Each entry gives a property path, a display caption, a description and
        /// semicolon-separated suggested field names. The path strings must match the property
        /// names, so renaming a property requires updating them here.
        /// </summary>
        [
        CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("GanttDependencyMappings.PredecessorFieldName", "Predecessor Field", "The data source field that specifies a predecessor task's key.", "Predecessor;PredecessorID"),
        CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("GanttDependencyMappings.SuccessorFieldName", "Successor Field", "The data source field that specifies a successor task's key.", "Successor;SuccessorId"),
        CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("GanttDependencyMappings.TypeFieldName", "Dependency Type Field", "specifies the dependency type (finish-to-start, finish-to-finish, etc.).", "Type;DependencyType"),
        CustomBindingPropertiesAttribute.DataMemberBindingPropertyWithSuggest("GanttDependencyMappings.LagFieldName", "Lag Field", "specifies the time lag between the successor and the predecessor.", "Lag"),
        ]
        protected class GanttDependencyMappingsCustomBindingPropertiesAttribute : CustomBindingPropertiesAttribute {
            public GanttDependencyMappingsCustomBindingPropertiesAttribute() : base() { }
        }
    }
}
