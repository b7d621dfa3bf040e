namespace DevExpress.XtraGantt {
    using System.ComponentModel;
    using DevExpress.Utils.Controls;
    using DevExpress.Utils.Serializing;

    public class TreeListMappings : GanttControlBaseOptions {
        public TreeListMappings(GanttControl ganttControl) : base(ganttControl) { }

        /// <summary>
        /// The initial value must equal the DefaultValue attribute, or an unchanged name would be
        /// serialized.
        /// </summary>
        private string keyFieldName = GanttControl.GanttDefaultKeyFieldName;
        [DefaultValue(GanttControl.GanttDefaultKeyFieldName), XtraSerializableProperty()]
        public string KeyFieldName {
            get { return keyFieldName; }
            set { SetValue("KeyFieldName", value, ref keyFieldName); }
        }

        private string parentFieldName = GanttControl.GanttDefaultParentFieldName;
        [DefaultValue(GanttControl.GanttDefaultParentFieldName), XtraSerializableProperty()]
        public string ParentFieldName {
            get { return parentFieldName; }
            set { SetValue("ParentFieldName", value, ref parentFieldName); }
        }

        /// <summary>
        /// Any option change pushes both field names to the control, not only the one that changed.
        /// Nothing is pushed while no control is attached.
        /// </summary>
        protected override void OnChanged(BaseOptionChangedEventArgs e) {
            if(GanttControl != null) {
                GanttControl.KeyFieldName = KeyFieldName;
                GanttControl.ParentFieldName = ParentFieldName;
            }
            base.OnChanged(e);
        }
    }
}
