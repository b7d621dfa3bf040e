/*
 * Holds the geometry and interaction state of one dependency link in the Gantt chart: the drawn
 * line rectangles, the arrow bounds and flip, and separate hit-test shapes. Hover and press
 * callbacks send state changes back through the owning view info's SetDependencyInteractionState,
 * and SetState stores a state and has the view info update this item. Reset clears all geometry so
 * the instance can be laid out again.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.Utils.Drawing;
namespace DevExpress.XtraGantt.Chart.Item.Dependency {
	public class GanttTaskDependencyInfo: GanttChartItemInfo {
		GanttChartViewInfo viewInfo;
		public GanttTaskDependencyInfo(GanttChartViewInfo viewInfo) {
			this.viewInfo = viewInfo;
		}
		/// <summary>
		/// Starts with capacity 5 and is filled by layout; the painter draws nothing when it is
		/// empty.
		/// </summary>
		public List<RectangleF> Lines { get; } = new List<RectangleF>(5);
		public GanttControlDependency Dependency { get; internal set; }
		public Rectangle ArrowBounds { get; set; }
		public RotateFlipType FlipType { get; set; }
		internal Rectangle ArrowHitTestBounds { get; set; }
		List<RectangleF> hitTestLines;
		internal List<RectangleF> HitTestLines {
			get {
				// Created lazily, so links that never need separate hit-test shapes do not
				// allocate one.
				if(hitTestLines == null)
					hitTestLines = new List<RectangleF>(5);
				return hitTestLines;
			}
		}
		internal List<RectangleF> GetHitTestLines() {
			// In the Hot state hit testing uses HitTestLines; in every other state it uses the
			// drawn Lines.
			return State != ObjectState.Hot ? Lines : HitTestLines;
		}
		internal Rectangle GetArrowHitTestBounds() {
			return ArrowHitTestBounds;
		}
		/// <summary>
		/// Pressing a link sets it to Normal rather than to a pressed state.
		/// </summary>
		public override void EnablePressed(GanttChartHitTest ht) {
			viewInfo.SetDependencyInteractionState(this, ObjectState.Normal);
		}
		public override void DisablePressed(GanttChartHitTest ht) {
			DisableHot(ht);
		}
		public override void EnableHot(GanttChartHitTest ht) {
			// Hover highlighting happens only when the control allows editing dependencies and the
			// hit lies on a line or on the arrow.
			if(viewInfo.GanttControl.AllowModifyDependencies())
				if(ht.InsideDependency || ht.InsideDependencyArrow)
					viewInfo.SetDependencyInteractionState(this, ObjectState.Hot);
		}
		public override void SetState(ObjectState state) {
			// State is assigned first so that UpdateDependencyInfo works with the new value.
			State = state;
			viewInfo.UpdateDependencyInfo(this);
		}
		public override void DisableHot(GanttChartHitTest ht) {
			viewInfo.SetDependencyInteractionState(this, ObjectState.Normal);
		}
		internal override void Reset() {
			base.Reset();
			Lines.Clear();
			// Goes through the property, so this also creates the hit-test list if it did not
			// exist yet.
			HitTestLines.Clear();
			ArrowHitTestBounds = ArrowBounds = Rectangle.Empty;
			FlipType = RotateFlipType.RotateNoneFlipNone;
		}
	}
}
