/*
 * Base for chart items that carry a visual state, a lazily created appearance, an interaction kind
 * and a free-form tag, and that take part in the animation system. The animation listener
 * callbacks forward to protected virtual hooks, and the hot, pressed and mouse-move hooks are
 * empty so subclasses override only what they need. Reset returns the item to a neutral state so
 * it can be reused.
 */
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraEditors.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGantt.Chart.Interactions;
using DevExpress.XtraGantt.Utils;
namespace DevExpress.XtraGantt.Chart {
    public abstract class GanttChartItemInfo : ISupportXtraAnimation, IXtraAnimationListener {
        public ObjectState State { get; protected set; }
        GanttChartItemAppearance appearance;
        public GanttChartItemAppearance Appearance {
            get {
                // The appearance is built on first read through the overridable CreateAppearance,
                // so a subclass can supply another appearance type without touching this getter.
                if(appearance == null)
                    appearance = CreateAppearance();
                return appearance;
            }
        }
        internal InteractionType Interaction { get; set; }
        public virtual GanttChartItemAppearance CreateAppearance() {
            return new GanttChartItemFrozenAppearance();
        }
        public object Tag { get; set; }
        public virtual Control OwnerControl {
            get { return null; }
        }
        public bool CanAnimate {
            get { return true; }
        }
        public virtual void SetState(ObjectState state) {
            State = state;
        }
        public virtual void EnablePressed(GanttChartHitTest ht) {
        }
        public virtual void DisablePressed(GanttChartHitTest ht) {
        }
        public virtual void ProcessMouseMove(GanttChartHitTest ht) {
        }
        public virtual void EnableHot(GanttChartHitTest ht) {
        }
        public virtual void DisableHot(GanttChartHitTest ht) {
        }
        /// <summary>
        /// Explicit interface members forward to the protected core methods, so subclasses override
        /// those without reimplementing the interface.
        /// </summary>
        void IXtraAnimationListener.OnAnimation(BaseAnimationInfo info) {
            this.OnAnimationCore(info);
        }
        protected virtual void OnAnimationCore(BaseAnimationInfo info) {
        }
        void IXtraAnimationListener.OnEndAnimation(BaseAnimationInfo info) {
            this.OnEndAnimationCore(info);
        }
        protected virtual void OnEndAnimationCore(BaseAnimationInfo info) {
        }
        /// <summary>
        /// Empty here and separate from Reset: it leaves State, Tag and Interaction untouched
        /// unless a subclass overrides it.
        /// </summary>
        public virtual void ResetState() {
        }
        internal virtual void Reset() {
            State = ObjectState.Normal;
            Tag = null;
            // Goes through the Appearance property, so an item whose appearance was never read
            // gets one created before it is reset.
            Appearance.Reset();
            Interaction = InteractionType.None;
        }
    }
}
