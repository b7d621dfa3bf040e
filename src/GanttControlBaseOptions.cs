/*
 * Base for the Gantt option groups. It keeps the owning GanttControl and offers a SetValue helper
 * that stores a changed value and raises OnChanged with the property name and the old and new
 * values.
 */
namespace DevExpress.XtraGantt {
    using System;
    using System.ComponentModel;
    using DevExpress.Utils;
    using DevExpress.Utils.Controls;
    using DevExpress.Utils.Serializing;
    using DevExpress.Utils.VisualEffects;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraEditors;
    using DevExpress.XtraPrinting;

    public class GanttControlBaseOptions : BaseTreeListOptions {
        private GanttControl ganttControl;
        public GanttControlBaseOptions(GanttControl ganttControl) : base() {
            this.ganttControl = ganttControl;
        }
        protected GanttControl GanttControl { get { return ganttControl; } }
        protected internal bool ShouldSerializeCore(IComponent owner) { return ShouldSerialize(owner); }
        /// <summary>
        /// Returns early when both values are null or when the old value Equals the new one. The
        /// field is written before OnChanged, so handlers read the new value.
        /// </summary>
        protected void SetValue<T>(string name, T value, ref T prop) {
            if(prop == null && value == null) return;
            if(prop != null && prop.Equals(value)) return;
            T oldValue = prop;
            prop = value;
            OnChanged(new BaseOptionChangedEventArgs(name, oldValue, value));
        }
        /// <summary>
        /// Does nothing here; derived option groups may override it.
        /// </summary>
        protected internal virtual void Scale(DevExpress.Utils.DPI.ScaleHelper scaleHelper) {
        }
    }
}
