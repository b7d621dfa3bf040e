/*
 * Defines appearance objects for Gantt chart items and tasks. The item appearance hides Image and
 * GradientMode by returning fixed values and discarding sets. The task appearance adds
 * ProgressColor and BaselineColor, which take part in Clone, Assign, IsEqual and designer
 * serialization. The frozen variants swallow every change hook and event subscription, and they
 * use an options object that likewise raises nothing. Once configured, a frozen instance therefore
 * never notifies anyone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.Utils.Colors;
using System.Linq;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.Options;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;

namespace DevExpress.XtraGantt.Utils {
	/// <summary>
	/// Every change hook is sealed and empty, so subclasses cannot restore notifications.
	/// </summary>
	public class GanttChartTaskFrozenAppearance : GanttChartTaskAppearance {
		/// <summary>
		/// Created without owner or parent, with an empty name and useReset false.
		/// </summary>
		public GanttChartTaskFrozenAppearance() : base(null, null, string.Empty, false) { }
		protected sealed override void OnPaintChanged() { }
		protected sealed override void OnChanged() { }
		protected sealed override void OnSizeChanged() { }
		/// <summary>
		/// Both frozen appearances use the frozen options, so option edits do not propagate either.
		/// </summary>
		protected override AppearanceOptions CreateOptions() {
			return new GanttChartItemFrozenAppearanceOptions();
		}
		/// <summary>
		/// Subscriptions are accepted but discarded; handlers never run.
		/// </summary>
		public sealed override event EventHandler Changed { add { } remove { } }
		public sealed override event EventHandler PaintChanged { add { } remove { } }
		public sealed override event EventHandler SizeChanged { add { } remove { } }
		/// <summary>
		/// Calls ResetCore instead of the base Reset.
		/// </summary>
		public override void Reset() {
			base.ResetCore();
		}
	}
	/// <summary>
	/// Same frozen pattern as the task variant, but without the task colors.
	/// </summary>
	public class GanttChartItemFrozenAppearance : GanttChartItemAppearance {
		public GanttChartItemFrozenAppearance() : base(null, null, string.Empty, false) { }
		protected sealed override void OnPaintChanged() { }
		protected sealed override void OnChanged() { }
		protected sealed override void OnSizeChanged() { }
		protected override AppearanceOptions CreateOptions() {
			return new GanttChartItemFrozenAppearanceOptions();
		}
		public sealed override event EventHandler Changed { add { } remove { } }
		public sealed override event EventHandler PaintChanged { add { } remove { } }
		public sealed override event EventHandler SizeChanged { add { } remove { } }
		public override void Reset() {
			base.ResetCore();
		}
	}
	/// <summary>
	/// Overrides the raise and handler hooks with empty bodies, so no option change reaches any
	/// listener.
	/// </summary>
	sealed class GanttChartItemFrozenAppearanceOptions : AppearanceOptions {
		protected sealed override void RaiseOnChanged(BaseOptionChangedEventArgs e) { }
		protected sealed override void RaisePropertyChanged(string propertyName) { }
		protected sealed override void AddChangedCoreHandler(DevExpress.Utils.Controls.BaseOptionChangedEventHandler handler) { }
		protected sealed override void RemoveChangedCoreHandler(DevExpress.Utils.Controls.BaseOptionChangedEventHandler handler) { }
	}
	public class GanttChartItemAppearance : AppearanceObject {
		public GanttChartItemAppearance() : base() { }
		protected GanttChartItemAppearance(IAppearanceOwner owner, AppearanceObject parentAppearance, string name, bool useReset) : base(owner, parentAppearance, name, useReset) { }
		public GanttChartItemAppearance(IAppearanceOwner owner, AppearanceObject parentAppearance, string name) : base(owner, parentAppearance, name) { }
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		DXBrowsable(false)
		]
		public override Image Image {
			// Always null, and assignments are ignored. The attributes hide the property from
			// designers, editor browsing and serialization.
			get { return null; }
			set { }
		}
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		DXBrowsable(false)
		]
		public override System.Drawing.Drawing2D.LinearGradientMode GradientMode {
			// Fixed at Horizontal; assigned values are dropped.
			get { return System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
			set { }
		}
		public override object Clone() {
			// The clone uses the parameterless constructor, so it has no owner or parent, only the
			// values copied by Assign.
			GanttChartItemAppearance res = new GanttChartItemAppearance();
			res.Assign(this);
			return res;
		}
	}
	public class GanttChartTaskAppearance : GanttChartItemAppearance {
		/// <summary>
		/// One static converter instance is shared by both color deserializers.
		/// </summary>
		static DXSkinColorConverter DXSkinColorConverter = new DXSkinColorConverter();
		Color progressColor;
		Color baselineColor;
		public GanttChartTaskAppearance() : base() { }
		protected GanttChartTaskAppearance(IAppearanceOwner owner, AppearanceObject parentAppearance, string name, bool useReset)
			: base(owner, parentAppearance, name, useReset) { }
		public GanttChartTaskAppearance(IAppearanceOwner owner, AppearanceObject parentAppearance, string name) : base(owner, parentAppearance, name) { }
		/// <summary>
		/// Color.Empty means unset: Reset returns to it, and ShouldSerialize skips serializing it.
		/// </summary>
		void ResetProgressColor() { ProgressColor = Color.Empty; }
		protected bool ShouldSerializeProgressColor() { return ProgressColor != Color.Empty; }
		void XtraDeserializeProgressColor(XtraEventArgs e) {
			// Parses the stored value with the invariant culture; a result that is not a Color
			// leaves the current color unchanged.
			object val = DXSkinColorConverter.ConvertFrom(null, CultureInfo.InvariantCulture, e.Info.Value);
			if(val is Color) ProgressColor = (Color)val;
		}
		[
		DXCategory("Appearance"),
		DXDescription("DevExpress.XtraGantt.Utils.GanttChartTaskAppearance.ProgressColor"),
		Editor("DevExpress.Utils.Design.DXBackSkinColorEditor, " + AssemblyInfo.SRAssemblyDesignFull, typeof(UITypeEditor)),
		XtraSerializableProperty,
		TypeConverter(typeof(DXSkinColorConverter)),
		RefreshProperties(RefreshProperties.All),
		Localizable(true),
		]
		public Color ProgressColor {
			get { return progressColor; }
			set {
				// An unchanged value returns early, so OnPaintChanged fires only on a real change.
				// In the frozen subclass it does nothing.
				if(progressColor == value) return;
				progressColor = value;
				OnPaintChanged();
			}
		}
		void ResetBaselineColor() { BaselineColor = Color.Empty; }
		protected bool ShouldSerializeBaselineColor() { return BaselineColor != Color.Empty; }
		void XtraDeserializeBaselineColor(XtraEventArgs e) {
			// Same parsing rule as the progress color deserializer.
			object val = DXSkinColorConverter.ConvertFrom(null, CultureInfo.InvariantCulture, e.Info.Value);
			if(val is Color) BaselineColor = (Color)val;
		}
		[
		DXCategory("Appearance"),
		DXDescription("DevExpress.XtraGantt.Utils.GanttChartTaskAppearance.BaselineColor"),
		Editor("DevExpress.Utils.Design.DXBackSkinColorEditor, " + AssemblyInfo.SRAssemblyDesignFull, typeof(UITypeEditor)),
		XtraSerializableProperty,
		TypeConverter(typeof(DXSkinColorConverter)),
		RefreshProperties(RefreshProperties.All),
		Localizable(true),
		]
		public Color BaselineColor {
			get { return baselineColor; }
			set {
				if(baselineColor == value) return;
				baselineColor = value;
				OnPaintChanged();
			}
		}
		public override object Clone() {
			GanttChartTaskAppearance res = new GanttChartTaskAppearance();
			res.Assign(this);
			return res;
		}
		#region Compare
		public override void Assign(AppearanceObject obj) {
			// The colors are copied into the fields directly, bypassing the setters, so no paint
			// change is raised for them. A source that is not a task appearance leaves both colors
			// as they were.
			base.Assign(obj);
			GanttChartTaskAppearance app = obj as GanttChartTaskAppearance;
			if(app != null) {
				this.progressColor = app.ProgressColor;
				this.baselineColor = app.BaselineColor;
			}
		}
		public override bool IsEqual(AppearanceObject obj) {
			// Any object that is not a GanttChartTaskAppearance compares unequal, even if its base
			// values match.
			GanttChartTaskAppearance app = obj as GanttChartTaskAppearance;
			if(app == null) {
				return false;
			}
			return base.IsEqual(app) && BaselineColor == app.BaselineColor && ProgressColor == app.ProgressColor;
		}
		#endregion
	}
}
