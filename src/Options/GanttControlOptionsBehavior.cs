/*
 * Adds Gantt scheduling options to the tree list behavior options. ScheduleMode starts at Default
 * and raises OnChanged only when its value actually changes. LegacyScheduleMode falls back to the
 * global compatibility setting until it is set explicitly.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraGantt.Options {
	public class GanttControlOptionsBehavior : TreeListOptionsBehavior {
		ScheduleMode scheduleMode = ScheduleMode.Default;
		bool? legacyScheduleMode = null;
		public GanttControlOptionsBehavior(GanttControl gantt) : base(gantt) {
		}
		[DXDescription("DevExpress.XtraGantt.Gantt.GanttControlOptionsBehavior.ScheduleMode"), XtraSerializableProperty, DefaultValue(ScheduleMode.Default)]
		public ScheduleMode ScheduleMode {
			get { return scheduleMode; }
			// The field is written before the comparison, so the new value is already visible when
			// OnChanged runs.
			set {
				ScheduleMode oldValue = ScheduleMode;
				scheduleMode = value;
				if(value == oldValue) return;
				OnChanged("ScheduleMode", oldValue, ScheduleMode);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool LegacyScheduleMode {
			// A null field means the option was never set. In that case the result is true
			// whenever the global compatibility mode is v19_2 or older.
			get {
				if(legacyScheduleMode.HasValue)
					return legacyScheduleMode.Value;
				return WindowsFormsSettings.DefaultSettingsCompatibilityMode <= SettingsCompatibilityMode.v19_2;
			}
			set {
				// The comparison is against the nullable field, so the first explicit set always
				// raises OnChanged, even when it matches the derived default. After that first
				// set, the fallback is no longer consulted.
				var oldValue = legacyScheduleMode;
				legacyScheduleMode = value;
				if(value == oldValue) return;
				OnChanged("LegacyScheduleMode", oldValue, LegacyScheduleMode);
			}
		}
	}
}
