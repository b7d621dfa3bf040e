/*
 * Holds the main time ruler's zoom settings: a timescale unit, a count of units per division, and
 * lower and upper bounds for the unit. Setters clamp incoming values: Unit is kept within MinUnit
 * to MaxUnit and Count is kept at 1 or more. Changing a bound pulls Unit back inside it. Every
 * stored change goes through SetValue and OnChanged, which asks the owning control to re-check its
 * zoom. SetParams writes the unit and count without clamping or notification.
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

    public class GanttControlOptionsMainTimeRuler : GanttControlBaseOptions {
        /// <summary>
        /// The backing fields are assigned directly, so construction neither clamps nor triggers
        /// OnChanged and the zoom check.
        /// </summary>
        public GanttControlOptionsMainTimeRuler(GanttControl owner) : base(owner) {
            this.Owner = owner;
            minUnit = GanttTimescaleUnit.Millisecond;
            maxUnit = GanttTimescaleUnit.Year;
            unit = GanttTimescaleUnit.Day;
            count = 1;

        }
        protected virtual void ResetUnit() { Unit = GanttTimescaleUnit.Day; }
        protected virtual bool ShouldSerializeUnit() { return Unit != GanttTimescaleUnit.Day; }
        GanttTimescaleUnit unit;
        [Description("Gets or sets the minimum time interval that corresponds to a single unit on the timescale."),
        DXCategory("Appearance")]
        public GanttTimescaleUnit Unit {
            get { return unit; }
            set {
                value = CheckUnit(value);
                if(Unit == value) return;
                SetValue("Unit", value, ref unit);
            }
        }

        /// <summary>
        /// Comparisons use the enum's numeric order. Example: with MinUnit Day and MaxUnit Year,
        /// Millisecond becomes Day.
        /// </summary>
        GanttTimescaleUnit CheckUnit(GanttTimescaleUnit value) {
            if(value < MinUnit) value = MinUnit;
            if(value > MaxUnit) value = MaxUnit;
            return value;
        }

        protected virtual void ResetCount() { Count = 1; }
        protected virtual bool ShouldSerializeCount() { return Count != 1; }
        int count;
        [Description("Gets or sets the number of measure units in a single division on the scale."),
        DXCategory("Appearance")]
        public int Count {
            get { return count; }
            set {
                // Values below 1 become 1, so 0 or -5 stores 1.
                value = Math.Max(1, value);
                if(Count == value) return;
                SetValue("Count", value, ref count);
            }
        }

        protected virtual void ResetMinUnit() { MinUnit = GanttTimescaleUnit.Millisecond; }
        protected virtual bool ShouldSerializeMinUnit() { return MinUnit != GanttTimescaleUnit.Millisecond; }
        GanttTimescaleUnit minUnit;
        [Description("Gets or sets the minimum time interval that corresponds to a single unit on the timescale."),
        DXCategory("Appearance")]
        public GanttTimescaleUnit MinUnit {
            get { return minUnit; }
            // Order matters here. SetValue fires OnChanged first, then Unit is raised if it fell
            // below the new minimum, which fires a second change. Example: with Unit Day, setting
            // MinUnit to Year leaves Unit at Year.
            set {
                if(value > MaxUnit) value = MaxUnit;
                if(MinUnit == value) return;
                SetValue("MinUnit", value, ref minUnit);
                OnMinUnitChanged();
            }
        }

        void OnMinUnitChanged() {
            if(Unit < MinUnit) Unit = MinUnit;
        }

        protected virtual void ResetMaxUnit() { MaxUnit = GanttTimescaleUnit.Year; }
        protected virtual bool ShouldSerializeMaxUnit() { return MaxUnit != GanttTimescaleUnit.Year; }
        GanttTimescaleUnit maxUnit;
        [Description("Gets or sets the maximum time interval that corresponds to a single unit on the timescale."),
        DXCategory("Appearance")]
        public GanttTimescaleUnit MaxUnit {
            get { return maxUnit; }
            set {
                // A maximum below MinUnit is raised to MinUnit, so MaxUnit never drops under the
                // minimum.
                if(value < MinUnit) value = MinUnit;
                if(MaxUnit == value) return;
                SetValue("MaxUnit", value, ref maxUnit);
                OnMaxUnitChanged();
            }
        }

        void OnMaxUnitChanged() {
            if(Unit > MaxUnit) Unit = MaxUnit;
        }
        
        /// <summary>
        /// Runs on every stored change of any of the four settings, so a single MinUnit or MaxUnit
        /// assignment can trigger the zoom check twice.
        /// </summary>
        protected override void OnChanged(BaseOptionChangedEventArgs e) {
            base.OnChanged(e);
            if(Owner != null) Owner.CheckZoom(false);
        }

        GanttControl Owner { get; set; } 
        /// <summary>
        /// No clamping and no change event, so callers must pass a unit inside the bounds and a
        /// count of at least 1.
        /// </summary>
        internal void SetParams(GanttTimescaleUnit unit, int count) {
            this.unit = unit;
            this.count = count;
        }

        /// <summary>
        /// Builds a new object on each call, so changing the returned object does not alter these
        /// options.
        /// </summary>
        internal GanttZoomInfo GetZoomInfo() {
            return new GanttZoomInfo(Unit, Count);
        }
    }

    public class GanttZoomInfo {
        public GanttZoomInfo(GanttTimescaleUnit unit, int count) {
            this.Unit = unit;
            this.Count = count;
        }
        public GanttTimescaleUnit Unit { get; set; }
        public int Count { get; set; }
    }
}
