// Stand-in for the animation engine of the maker's suite (which cannot be had here): an animation ends at once.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing.Animation {
	public interface ISupportXtraAnimation {
		bool CanAnimate { get; }
		Control OwnerControl { get; }
	}
	public interface IXtraAnimationListener {
		void OnAnimation(BaseAnimationInfo info);
		void OnEndAnimation(BaseAnimationInfo info);
	}
	public abstract class BaseAnimationInfo : IDisposable {
		protected BaseAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms) {
			AnimatedObject = obj;
			AnimationId = animationId;
			AnimationLength = ms * TimeSpan.TicksPerMillisecond;
		}
		public ISupportXtraAnimation AnimatedObject { get; }
		public object AnimationId { get; }
		public long AnimationLength { get; }
		public long DelayTicks { get; set; }
		public bool IsFinalFrame { get; internal set; }
		protected internal abstract void FrameStep();
		public virtual void Dispose() { }
	}
	public class FloatAnimationInfo : BaseAnimationInfo {
		public FloatAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline) : base(obj, animationId, ms) {
			Start = start;
			End = end;
			UseSpline = useSpline;
			Value = start;
		}
		public float Start { get; }
		public float End { get; }
		public bool UseSpline { get; }
		public float Value { get; private set; }
		protected internal override void FrameStep() { FrameStepCore(IsFinalFrame ? 1f : 0f); }
		protected virtual void FrameStepCore(float k) { Value = Start + (End - Start) * k; }
	}
	public class SplineAnimationHelper {
		double start, end, length = 1;
		public void Init(double start, double end, double length) {
			this.start = start;
			this.end = end;
			this.length = length;
		}
		public double CalcSpline(double x) {
			double t = Math.Max(0, Math.Min(1, x / length));
			return start + (end - start) * t * t * (3 - 2 * t);
		}
	}
	public class XtraAnimator {
		public static XtraAnimator Current { get; } = new XtraAnimator();
		public List<BaseAnimationInfo> Animations { get; } = new List<BaseAnimationInfo>();
		public BaseAnimationInfo Get(ISupportXtraAnimation obj, object animationId) {
			return Animations.Find(a => a.AnimatedObject == obj && Equals(a.AnimationId, animationId));
		}
		/// <summary>
		/// Unlike DevExpress, which steps the animation on a timer over AnimationLength, this stub
		/// sets the final frame at once, tells any listener, disposes the info and never keeps it
		/// in Animations.
		/// </summary>
		public void AddAnimation(BaseAnimationInfo info) {
			RemoveObject(info.AnimatedObject, info.AnimationId);
			info.IsFinalFrame = true;
			info.FrameStep();
			IXtraAnimationListener listener = info.AnimatedObject as IXtraAnimationListener;
			if(listener != null) {
				listener.OnAnimation(info);
				listener.OnEndAnimation(info);
			}
			info.Dispose();
		}
		public static void RemoveObject(ISupportXtraAnimation obj, object animationId) {
			BaseAnimationInfo info = Current.Get(obj, animationId);
			if(info == null) return;
			Current.Animations.Remove(info);
			info.Dispose();
		}
	}
}
