/*
 * Manages scroll bars for a Gantt control split into a tree part and a chart part. The inherited
 * horizontal scroll bar is re-exposed under HTree names, with the inherited members sealed to
 * forward to them, and is placed under the tree area only. A second horizontal bar,
 * GanttChartHScrollBar, sits under the chart, and the vertical bar is shortened while it is shown.
 * UpdateChartHScroll syncs that bar with the chart view info's content width, visible width and
 * offset. A change in its visibility makes the owner recalculate all scroll bars. The lock methods
 * pause only the content sync. GanttChartHScrollBar maps widths above an integer limit onto a
 * fixed range through a multiplier.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Scrolling;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HScrollBar = DevExpress.XtraEditors.HScrollBar;
namespace DevExpress.XtraGantt.Scrolling
{
    public class GanttScrollInfo : ScrollInfo
    {
        private GanttControl Owner { get; }
        private GanttChartHScrollBar chartHScrollBar;
        /// <summary>
        /// Becomes the chart bar's SmallChange whenever its content is wider than the view.
        /// </summary>
        private const int VScrollStep = 12;
        private bool lockUpdateScrollBar;
        /// <summary>
        /// Forces CanCalcScrollBar to report true until the next CalcHScrollBar clears it.
        /// </summary>
        internal bool needRecalcScrollBar;
        public GanttScrollInfo(GanttControl owner) : base(owner)
        {
            Owner = owner;
            // The chart bar starts hidden with steps of 1; real range and steps are set by
            // UpdateChartHScrollCore.
            chartHScrollBar = CreateChartScrollBar();
            chartHScrollBar.SetVisibility(false);
            chartHScrollBar.TabStop = false;
            chartHScrollBar.SmallChange = 1;
            chartHScrollBar.LargeChange = 1;
            chartHScrollBar.Anchor = AnchorStyles.None;
            ScrollBarBase.ApplyUIMode(chartHScrollBar);
        }
        protected virtual Rectangle GetHTreeScrollBounds(Rectangle client)
        {
            // When only the chart is shown, the tree bar gets empty bounds.
            if(Owner.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Chart)
            {
                return Rectangle.Empty;
            }
            // The horizontal extent comes from GanttViewRects.Client; the bar is pinned to the
            // bottom of the client area.
            var bounds = Owner.ViewInfo.GanttViewRects.Client;
            bounds.Height = HScrollHeight;
            bounds.Y = client.Bottom - bounds.Height;
            return bounds;
        }

        protected override Rectangle GetVScrollBounds(Rectangle client)
        {
            Rectangle bounds = Rectangle.Empty;
            // Example: client height 400, footer 20, chart bar visible, no overlap, HScrollHeight
            // 17 gives 400 - 20 - 17 = 363.
            bounds.Size = new Size(VScrollWidth, client.Height - FooterHeight - (ChartHScrollVisible && !IsOverlapScrollbar ? HScrollHeight : 0));
            bounds.X = RightToLeft ? client.X : client.Right - VScrollWidth;
            bounds.Y = client.Y;
            return bounds;
        }
        /// <summary>
        /// Each HTree member forwards to the base member, and the sealed overrides below forward to
        /// the HTree member, so the chain ends in the base without recursion. HScrollVisible goes
        /// straight to the base, so an override of HTreeScrollVisible does not change it.
        /// </summary>
        public virtual int HTreeScrollRange
        {
            get { return base.HScrollRange; }
            set { base.HScrollRange = value; }
        }

        public virtual int HTreeScrollPos
        {
            get { return base.HScrollPos; }
            set { base.HScrollPos = value; }
        }

        public ScrollArgs HTreeScrollArgs
        {
            get { return base.HScrollArgs; }
            set { base.HScrollArgs = value; }
        }
        public virtual bool HTreeScrollVisible { get { return base.HScrollVisible; } set { base.HScrollVisible = value; } }
        public void CheckHTreeScroll()
        {
            base.CheckHScroll();
        }
        protected virtual HScrollBar CreateHTreeScroll()
        {
            return base.CreateHScroll();
        }

        protected override bool CanCalcScrollBar(Rectangle client)
        {
            if(needRecalcScrollBar || base.CanCalcScrollBar(client))
            {
                return true;
            }
            var owner = Owner;
            // A recalculation is also due when both panels are shown and the splitter position
            // differs from the tree bar width, for example a splitter at 300 with a 250-wide bar.
            return owner.SplitterPosition != HScroll.Width && (owner.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Both || owner.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Default);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override Rectangle GetHScrollBounds(Rectangle client)
        {
            return GetHTreeScrollBounds(client);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override HScrollBar CreateHScroll()
        {
            return CreateHTreeScroll();
        }
        /// <summary>
        /// Declared without override, so it hides the inherited member, and calls through a
        /// ScrollInfo-typed reference bypass it. HScrollArgs below works the same way.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void CheckHScroll()
        {
            CheckHTreeScroll();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public sealed override int HScrollRange
        {
            get { return HTreeScrollRange; }
            set { HTreeScrollRange = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public sealed override int HScrollPos
        {
            get { return HTreeScrollPos; }
            set { HTreeScrollPos = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ScrollArgs HScrollArgs
        {
            get { return HTreeScrollArgs; }
            set { HTreeScrollArgs = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public sealed override bool HScrollVisible { get { return base.HScrollVisible; } set { base.HScrollVisible = value; } }
        public GanttChartHScrollBar ChartHScroll
        {
            get { return chartHScrollBar; }
        }
        public virtual bool ChartHScrollVisible
        {
            get { return chartHScrollBar != null && chartHScrollBar.ActualVisible; }
            set
            {
                if(chartHScrollBar == null) return;
                // The parent is reassigned on every set, before visibility is toggled, so the bar
                // always belongs to the owner control.
                chartHScrollBar.Parent = Owner;
                if(chartHScrollBar.ActualVisible != value) chartHScrollBar.SetVisibility(value);
            }
        }
        protected virtual GanttChartHScrollBar CreateChartScrollBar()
        {
            return new GanttChartHScrollBar();
        }
        protected virtual Rectangle GetChartHScrollBounds(Rectangle client)
        {
            if(Owner.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Tree)
            {
                return Rectangle.Empty;
            }
            var bounds = Owner.ViewInfo.GanttViewRects.ChartRect;
            bounds.Height = HScrollHeight;

            // In right-to-left layout the vertical bar sits at the left, so the chart bar shifts
            // right by its width. With a footer present, neither the shift nor the narrowing below
            // applies.
            if(RightToLeft)
                bounds.X += VScrollVisible && FooterHeight == 0 ? VScrollWidth : 0;

            bounds.Width -= VScrollVisible && FooterHeight == 0 ? VScrollWidth : 0;
            bounds.Y = client.Bottom - bounds.Height;
            return bounds;
        }
        protected override void CalcHScrollBar(Rectangle client)
        {
            base.CalcHScrollBar(client);
            chartHScrollBar.Bounds = GetChartHScrollBounds(client);
            // Cleared only after both horizontal bars have been laid out.
            needRecalcScrollBar = false;
        }
        internal void UpdateChartHScroll(bool visible)
        {
            bool oldVisible = ChartHScrollVisible;
            ChartHScrollVisible = visible;
            // Visibility is applied even while locked, but range and value are synced only when
            // visible and unlocked.
            if(visible && !lockUpdateScrollBar)
                UpdateChartHScrollCore();
            if(oldVisible != ChartHScrollVisible)
            {
                // GetVScrollBounds depends on ChartHScrollVisible, so a visibility change needs a
                // full recalculation to resize the vertical bar.
                Owner.CalculateScrollBars();
            }
        }
        void UpdateChartHScrollCore()
        {
            // EndUpdate sits in finally so the bar leaves update mode even if a view info read
            // throws.
            ChartHScroll.BeginUpdate();
            try
            {
                GanttChartViewInfo scrollArea = Owner.ViewInfo.ChartViewInfo;
                // Example: content width 1000 and visible width 300 give SetMaximum(999, 300),
                // which stays in integer mode, so Maximum becomes 999 and LargeChange 300.
                ChartHScroll.SetMaximum(scrollArea.ContentWidth - 1, scrollArea.ContentBounds.Width);
                ChartHScroll.SetLargeChange(scrollArea.ContentBounds.Width);
                // When the visible width covers the whole range, everything is zeroed so the bar
                // has nothing to scroll.
                if(ChartHScroll.LargeChange >= ChartHScroll.Maximum)
                {
                    ChartHScroll.SetMaximum(0, 0);
                    ChartHScroll.SetLargeChange(0);
                    ChartHScroll.SmallChange = 0;
                    ChartHScroll.SetValue(0);
                }
                else
                {
                    ChartHScroll.SmallChange = VScrollStep;
                    // The offset is negated: an offset of -150 sets the value 150.
                    ChartHScroll.SetValue(-scrollArea.ContentOffset);
                }
            }
            finally
            {
                ChartHScroll.EndUpdate();
            }
        }

        internal void LockUpdateChartHScrollBar()
        {
            lockUpdateScrollBar = true;
        }

        internal void UnlockUpdateChartHScrollBar()
        {
            lockUpdateScrollBar = false;
        }
    }

    /// <summary>
    /// Reports enabled only when the bar itself is enabled and its range is non-empty, so a zeroed
    /// range shows a disabled bar.
    /// </summary>
    class GanttChartScrollBarViewInfo : XtraEditors.ViewInfo.ScrollBarViewInfo
    {
        public GanttChartScrollBarViewInfo(IScrollBar scrollBar) : base(scrollBar)
        {
        }
        public override bool Enabled
        {
            get { return ScrollBar.GetEnabled() && Maximum > Minimum; }
        }
    }
    [ToolboxItem(false)]
    public class GanttChartHScrollBar : HScrollBar
    {
        /// <summary>
        /// Used in place of the integer value only when the range exceeds MaxIntValue.
        /// </summary>
        private double DoubleMaximum { get; set; }
        private bool UseIntValue { get; set; }
        private double ValueMultiplier { get; set; }
        static readonly int MaxIntValue = 100000;
        public void SetMaximum(double value, double largeChange)
        {
            // Example: value 250000 and largeChange 500 give Maximum 100000, DoubleMaximum 249500,
            // and a multiplier of 249500 / 99999, about 2.495.
            if(value > MaxIntValue)
            {
                UseIntValue = false;
                Maximum = MaxIntValue;
                DoubleMaximum = value - largeChange;
                ValueMultiplier = DoubleMaximum / (Maximum - 1);
            }
            else
            {
                UseIntValue = true;
                // A zero range returns early, leaving UseIntValue true so SetLargeChange and
                // SetValue take integer paths.
                if(value == 0)
                {
                    Maximum = 0;
                    return;
                }
                // Rounds up, so 999.2 becomes 1000.
                int result = (int)value;
                if(value != result) result++;
                Maximum = result;
            }
        }
        protected override XtraEditors.ViewInfo.ScrollBarViewInfo CreateScrollBarViewInfo()
        {
            return new GanttChartScrollBarViewInfo(this);
        }
        public void SetLargeChange(int value)
        {
            // In multiplier mode the thumb spans a single unit of the scaled range.
            LargeChange = UseIntValue ? value : 1;
        }
        public void SetValue(double value)
        {
            int result;
            if(UseIntValue)
            {
                result = (int)value;
                // A fractional value is rounded up, so 150.4 becomes 151.
                if(result != value) result++;
            }
            else
            {
                // Example: value 1000 with a multiplier of about 2.495 gives 400.8, which rounds
                // up to 401.
                double newVal = value / ValueMultiplier;
                result = (int)newVal;
                if(result != newVal) result++;
            }
            // Capped at the last thumb position. With Maximum 999 and LargeChange 300, 1000 is
            // stored as 700.
            ValueCore = Math.Min(Maximum - LargeChange + 1, result);
        }
        public double GetValue()
        {
            if(UseIntValue)
                return Value;
            // The cap matters at the top: with LargeChange 1, Value can reach 100000, and 100000
            // times about 2.49502 is about 249502.5, which is reduced to 249500.
            return Math.Min(DoubleMaximum, Value * ValueMultiplier);
        }
    }
}
