/*
 * Moves a float from a start value to an end value over a set time, timed by a stopwatch that
 * starts when the object is built rather than by counting frame steps. GetValue turns elapsed time
 * into progress, optionally reshapes it with a spline, and maps it onto the start-to-end range;
 * stopping the stopwatch at the final frame or on Dispose freezes the value.
 */
using System;
using System.Linq;
using System.Diagnostics;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Diagnostics;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.Utils.Helpers;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGantt.Chart.Item.Task {
	class PointFadeAnimationInfo : FloatAnimationInfo {
		SplineAnimationHelper helper;
		System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
		public PointFadeAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline)
			: base(obj, animationId, ms, start, end, useSpline) { 
			sw.Start();
			if (useSpline) {
				helper = new SplineAnimationHelper();
				helper.Init(0, 1, 1);
			}
		}
		public float GetValue() {
			float progress = GetProgress();
			if(UseSpline) {
				progress = (float)helper.CalcSpline(progress);
			}
			// Linear mapping, e.g. Start 1, End 0, progress 0.25 gives 0.75.
			return Start + (End - Start) * progress;
		}
		public float GetProgress() {
			// Milliseconds times 10,000 gives ticks, so 150 ms becomes 1,500,000 for comparison
			// with DelayTicks.
			float curTick = sw.ElapsedMilliseconds * TimeSpan.TicksPerMillisecond;
			// Progress stays zero during the delay; afterwards the whole elapsed time counts,
			// including the delay.
			float elapsed = curTick < DelayTicks ? 0 : curTick;
			// Capped so progress never passes 1.
			return Math.Min(1, elapsed / AnimationLength);
		}
		protected override void FrameStepCore(float k) {
			base.FrameStepCore(k);
			if(IsFinalFrame) {
				sw.Stop();
			}
		}
		public override void Dispose() {
			base.Dispose();
			sw.Stop();
		}
	}
}
