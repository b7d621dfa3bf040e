/*
 * Extends the tree list customization options with three tri-state switches for editing tasks,
 * dependencies and progress in the chart. Each switch starts as DefaultBoolean.Default. Each
 * setter stores the new value first and then calls OnChanged with the property name, old value and
 * new value. It skips the call when the value is unchanged.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraGantt.Options {
	public class GanttControlOptionsCustomization : TreeListOptionsCustomization {
		/// <summary>
		/// Default here means the switch defers rather than forcing true or false; the code that
		/// interprets it is not in these options.
		/// </summary>
		DefaultBoolean allowModifyProgress = DefaultBoolean.Default;
		DefaultBoolean allowModifyTasks = DefaultBoolean.Default;
		DefaultBoolean allowModifyDependencies = DefaultBoolean.Default;
		[DXDescription("DevExpress.XtraGantt.Gantt.GanttControlOptionsCustomization.AllowModifyTasks"), XtraSerializableProperty, DefaultValue(DefaultBoolean.Default)]
		public DefaultBoolean AllowModifyTasks {
			get { return allowModifyTasks; }
			// The old value is read through the getter before assignment, so the change
			// notification carries the true previous state.
			set {
				DefaultBoolean oldValue = AllowModifyTasks;
				allowModifyTasks = value;
				if(value == oldValue) return;
				OnChanged("AllowModifyTasks", oldValue, AllowModifyTasks);
			}
		}
		[DXDescription("DevExpress.XtraGantt.Gantt.GanttControlOptionsCustomization.AllowModifyDependencies"), XtraSerializableProperty, DefaultValue(DefaultBoolean.Default)]
		public DefaultBoolean AllowModifyDependencies {
			get { return allowModifyDependencies; }
			// Same pattern as AllowModifyTasks: no notification is raised when the new value
			// matches.
			set {
				DefaultBoolean oldValue = AllowModifyDependencies;
				allowModifyDependencies = value;
				if(value == oldValue) return;
				OnChanged("AllowModifyDependencies", oldValue, AllowModifyDependencies);
			}
		}
		[DXDescription("DevExpress.XtraGantt.Gantt.GanttControlOptionsCustomization.AllowModifyProgress"), XtraSerializableProperty, DefaultValue(DefaultBoolean.Default)]
		public DefaultBoolean AllowModifyProgress {
			get { return allowModifyProgress; }
			// Setting AllowModifyProgress twice to the same value raises OnChanged only on the
			// first set.
			set {
				DefaultBoolean oldValue = AllowModifyProgress;
				allowModifyProgress = value;
				if(value == oldValue) return;
				OnChanged("AllowModifyProgress", oldValue, AllowModifyProgress);
			}
		}
	}
}
