/*
 * Skin-based look and feel for the Gantt chart. It maps chart item types to elements of the Gantt
 * skin and supplies colors, opacity and sizes. Printing switches these to fixed values. Element
 * names are usually the item type's name, but both dependency editing points share one element.
 */
using System;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart;

namespace DevExpress.XtraGantt.Internal.ViewInfo {
	public class GanttControlEmbeddedLookAndFeel : UserLookAndFeel, IEmbeddedLookAndFeel {
		public GanttControlEmbeddedLookAndFeel(GanttControl owner) : base(owner) {
			Owner = owner;
		}
		GanttControl Owner { get; }
		Skin Skin { get { return GanttControlSkins.GetSkin(this); } }
		/// <summary>
		/// Falls back to itself when there is no parent look and feel.
		/// </summary>
		UserLookAndFeel IEmbeddedLookAndFeel.ActiveLookAndFeel { get { return ParentLookAndFeel ?? this; } }
		ISkinProviderEx IEmbeddedLookAndFeel.SkinProviderEx { get { return this; } }
		public SkinElement GetSkinElement(GanttChartItemType type) {
			// Both dependency editing points map to the same element; every other type is looked
			// up by its enum name.
			return Skin[type == GanttChartItemType.DependencyEditingPointLeft || type == GanttChartItemType.DependencyEditingPointRight ? GanttControlSkins.SkinDependencyEditingPoint : type.ToString()];
		}
		public SkinElement GetBaselineSkinElement(GanttChartItemType type) {
			// Summary tasks and milestones have their own baseline elements; every other type uses
			// the plain baseline.
			return GetSkinElement(type == GanttChartItemType.SummaryTask ? GanttChartItemType.SummaryTaskBaseline : type == GanttChartItemType.Milestone ? GanttChartItemType.MilestoneBaseline : GanttChartItemType.Baseline);
		}
		public SkinElement GetArrowSkinElement(ObjectState state) {
			return Skin[GanttControlSkins.SkinDependencyArrow];
		}
		public SkinElement GetChartFocusedRowElement() {
			// While printing, no focused-row element is returned, so callers must handle null.
			return IsPrinting ? null : Skin[GanttControlSkins.SkinChartFocusedRow];
		}
		public SkinElementInfo GetTaskProgressElementInfo(SkinElement element, Rectangle bounds, bool isAutoCalcVisibleBounds) {
			// A null element yields null instead of an element info.
			return element == null ? null : new SkinElementInfo(element, bounds);
		}
		public Color GetDependencyLineColor() {
			return Skin[GanttControlSkins.SkinDependencyArrow].Color.GetBackColor();
		}
		public int GetDependencyOpacity() {
			// Reads the skin's opacity property, defaulting to 255 (opaque); printing always uses
			// 255.
			return IsPrinting ? 255 : Skin.Properties.GetInteger(GanttControlSkins.OptDependencyOpacity, 255);
		}
		public Color GetChartTextColor() {
			// Printing uses black text; otherwise the skin color is used, defaulting to the system
			// control text color.
			return IsPrinting ? Color.Black : Skin.Colors.GetColor(GanttControlSkins.OptChartTextColor, SystemColors.ControlText);
		}
		public Size GetRowPadding() {
			// Only vertical padding: 8 pixels scaled for DPI, which the task layout splits evenly
			// above and below the shape.
			return new Size(0, Owner.ScaleDPI.ScaleVertical(8));
		}
		public Size GetTaskElementMinSize(GraphicsCache cache, GanttChartItemType type) {
			Size size = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, new SkinElementInfo(GetSkinElement(type))).Size;
			// The height is at least the task font height, so the text fits even when the skin
			// element is smaller.
			return new Size(size.Width, Math.Max(size.Height, Owner.Appearance.Task.GetFont().Height));
		}
	}
}
