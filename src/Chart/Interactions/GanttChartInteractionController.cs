/*
 * Turns mouse hit tests on a Gantt chart into task and dependency edits, and scrolls the chart
 * while the pointer is held at a content edge. StartInteraction picks an interaction type from the
 * hit test and permission checks, then starts the matching IInteraction. ProcessMouseMove forwards
 * each move to it and runs the auto-scroll timer, and EndInteraction or CancelInteraction finishes
 * it. During an interaction the chart's date range is held in StartContentTicks and
 * EndContentTicks and only grows as auto-scroll passes beyond it. EndInteraction then corrects the
 * content offset for the range the view recalculates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraGantt.Internal.Helpers;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Chart.Interactions {
    public class GanttChartInteractionController {
        /// <summary>
        /// Fires every 2 ms while the pointer is held at a content edge and the current interaction
        /// allows scrolling.
        /// </summary>
        readonly Timer AutoScrollTimer;
        /// <summary>
        /// Measures the time since the last applied scroll step, so the scroll distance per tick
        /// grows with elapsed time rather than tick count.
        /// </summary>
        readonly System.Diagnostics.Stopwatch AutoScrollStopwatch;
        /// <summary>
        /// Created on first access through Interactions; use that property, not this field.
        /// </summary>
        Dictionary<InteractionType, IInteraction> interactions;
        /// <summary>
        /// No interactions are built here; they are registered lazily, on first use of
        /// Interactions, against the view info current at that time.
        /// </summary>
        public GanttChartInteractionController(GanttChartHandler handler) {
            Handler = handler;
            AutoScrollTimer = new Timer();
            AutoScrollTimer.Interval = 2;
            AutoScrollTimer.Tick += OnAutoScrollTimerTick;
            AutoScrollStopwatch = new System.Diagnostics.Stopwatch();
        }
        /// <summary>
        /// The field is assigned before RegisterInteractions runs, so the nested Interactions.Add
        /// calls reach this same dictionary instead of recursing.
        /// </summary>
        Dictionary<InteractionType, IInteraction> Interactions {
            get {
                if(interactions == null) {
                    interactions = new Dictionary<InteractionType, IInteraction>();
                    RegisterInteractions();
                }
                return interactions;
            }
        }
        /// <summary>
        /// Each type gets one shared instance that is reused for every drag of that kind; an
        /// override that adds a key already present makes Dictionary.Add throw.
        /// </summary>
        protected virtual void RegisterInteractions() {
            Interactions.Add(InteractionType.Move, new TaskMove(ViewInfo));
            Interactions.Add(InteractionType.ChangeFinish, new ChangeFinish(ViewInfo));
            Interactions.Add(InteractionType.ChangeProgress, new ChangeProgress(ViewInfo));
            Interactions.Add(InteractionType.CreateDependency, new CreateDependency(ViewInfo));
            Interactions.Add(InteractionType.EditDependency, new EditDependency(ViewInfo));
        }
        GanttChartHandler Handler { get; }
        int CursorPosition { get; set; }
        InteractionType InteractionType { get; set; }
        AutoScrollDirection ScrollDirection { get; set; }

        /// <summary>
        /// Pixel margin kept between the visible edge and the task's start when a ChangeFinish drag
        /// scrolls left.
        /// </summary>
        static readonly int ResizeScrollIndent = 100;
        GanttChartViewInfo ViewInfo {
            get { return Handler.GanttControl.ViewInfo.ChartViewInfo; }
        }
        public bool IsInInteraction { get { return Interaction != null && Interaction.InProcess; } }
        /// <summary>
        /// Returns true when idle; during an interaction the active IInteraction decides.
        /// </summary>
        public bool UpdateOnMouseMove() {
            return !IsInInteraction || Interaction.UpdateOnMouseMove();
        }
        IInteraction Interaction { get; set; }
        GanttChartTaskInfo TaskInfo { get; set; }
        GanttTaskDependencyInfo DependencyInfo { get; set; }
        public void StartInteraction(GanttChartHitTest cht, Point mousePosition) {
            if (IsInInteraction) return;

            // Returns early on None, so Interaction keeps its previous instance, whose InProcess
            // is what IsInInteraction reads.
            InteractionType = GetInteractionType(cht, mousePosition.X);
            if (InteractionType == InteractionType.None) return;

            TaskInfo = cht.ItemInfo as GanttChartTaskInfo;
            DependencyInfo = cht.ItemInfo as GanttTaskDependencyInfo;

            // Freezes the current visible date range; CheckStartDateTicks and CheckFinishDateTicks
            // report these values until the interaction ends.
            StartContentTicks = ViewInfo.StartDate.Ticks;
            EndContentTicks = ViewInfo.FinishDate.Ticks;

            IInteraction interaction;
            if (Interactions.TryGetValue(InteractionType, out interaction)) {
                Interaction = interaction;
                Interaction.Start(cht, mousePosition);
            }
            // Clamped into the content bounds, so the pointer at or past an edge gives exactly
            // that edge, which RunTimer compares against.
            CursorPosition = CalcPositionByMousePositionX(mousePosition.X);
            SetCursor(cht, mousePosition);
        }
        /// <summary>
        /// Checks run in priority order. Dependency points and lines come first, then the task
        /// shape, with milestones always moving and then the right, progress and left areas.
        /// Outside the shape only the right area counts.
        /// </summary>
        InteractionType GetInteractionType(GanttChartHitTest cht, float posX) {
            if (cht == null)
                return InteractionType.None;

            if(ViewInfo.GanttControl.AllowModifyDependencies()) {
                if (cht.InsideLeftPoint)
                    return InteractionType.CreateDependency;
                if(cht.InsideRightPoint)
                    return InteractionType.CreateDependency;
                if(cht.InsideDependency)
                    return InteractionType.EditDependency;
                if(cht.InsideDependencyArrow)
                    return InteractionType.EditDependency;
            }

            // An 8-pixel grip scaled for DPI; at 150% this is 12 pixels.
            int resizeArea = Handler.GanttControl.ScaleDPI.ScaleHorizontal(8);
            GanttChartTaskInfo ti = cht.ItemInfo as GanttChartTaskInfo;
            if(ti == null)
                return InteractionType.None;

            if(cht.InsideTaskShape) {
                if(ti.Type == GanttChartItemType.Milestone) {
                    return GetMoveInteractionType();
                }
                if(IsInRightResizeArea(posX, ti, resizeArea)) {
                    return GetResizeInteractionType();
                }
                if(IsInProgressResizeArea(posX, ti, resizeArea)) {
                    return GetProgressResizeInteractionType();
                }
                // A hit on the left grip of a task with zero progress starts a progress drag too,
                // since the progress edge then sits at the task start.
                if(IsInLeftResizeArea(posX, ti, resizeArea)) {
                    return GetProgressResizeInteractionType();
                }
                return GetMoveInteractionType();
            } else {
                if(IsInRightResizeArea(posX, ti, resizeArea)) {
                    return GetResizeInteractionType();
                }
                return InteractionType.None;
            }
        }
        InteractionType GetMoveInteractionType() {
            if(!ViewInfo.GanttControl.AllowModifyTasks())
                return InteractionType.None;
            return InteractionType.Move;
        }
        InteractionType GetProgressResizeInteractionType() {
            if(!ViewInfo.GanttControl.AllowModifyProgress())
                return InteractionType.None;
            return InteractionType.ChangeProgress;
        }
        InteractionType GetResizeInteractionType() {
            if (!ViewInfo.GanttControl.AllowModifyTasks())
                return InteractionType.None;
            return InteractionType.ChangeFinish;
        }
        bool IsInRightResizeArea(float posX, GanttChartTaskInfo ti, int resizeArea) {
            if(ti.Type == GanttChartItemType.SummaryTask)
                return false;
            if(ti.Type == GanttChartItemType.Milestone)
                return false;

            // The grip is at most half the shape width, so on a 10-pixel task an 8-pixel grip
            // shrinks to 5.
            float rArea = Math.Min(ti.ShapeBounds.Width / 2, resizeArea);
            // When the unfilled part is wider than the grip, the grip lies just inside the right
            // edge. Otherwise, such as an almost complete task, it moves just outside the edge so
            // it doesn't cover the progress grip.
            if(ti.VisibleShapeBounds.Width - ti.ProgressBounds.Width > rArea) {
                return posX <= ti.ShapeBounds.Right && posX >= ti.ShapeBounds.Right - rArea;
            } else {
                if(ti.ShapeBounds.Right <= posX)
                    return ti.ShapeBounds.Right + rArea >= posX;
                return false;
            }
        }
        /// <summary>
        /// True only within rArea right of the shape's left edge and only when Progress is 0;
        /// summary tasks are excluded.
        /// </summary>
        bool IsInLeftResizeArea(float posX, GanttChartTaskInfo ti, float resizeArea) {
            if(ti.Type == GanttChartItemType.SummaryTask) {
                return false;
            }
            float rArea = Math.Min(ti.ShapeBounds.Width / 2, resizeArea);
            if(ti.ShapeBounds.X <= posX) {
                if(ti.ShapeBounds.X + rArea >= posX)
                    return ti.Progress == 0;
            }
            return false;
        }
        /// <summary>
        /// Grip spans from the progress edge back by min(half progress width, resizeArea + 2); with
        /// zero progress width it covers only that edge.
        /// </summary>
        bool IsInProgressResizeArea(float posX, GanttChartTaskInfo ti, float resizeArea) {
            if(ti.Type == GanttChartItemType.SummaryTask) {
                return false;
            }
            float rArea = Math.Min(ti.ProgressBounds.Width / 2, resizeArea + 2);
            if(ti.ProgressBounds.Right - rArea <= posX)
                return ti.ProgressBounds.Right >= posX;
            return false;
        }
        /// <summary>
        /// The cursor comes from the active interaction while one runs, otherwise from the
        /// interaction the pointer position would start, or the default arrow.
        /// </summary>
        public void SetCursor(GanttChartHitTest cht, Point mousePosition) {
            if(cht == null)
                return;

            InteractionType type = GetInteractionType(cht, mousePosition.X);
            if(IsInInteraction) {
                Cursor.Current = Interaction.Cursor;
            } else {
                IInteraction interaction;
                if(Interactions.TryGetValue(type, out interaction)) {
                    Cursor.Current = interaction.Cursor;
                } else {
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// The cursor is updated even when idle, so hovering shows which interaction a press would
        /// start.
        /// </summary>
        public void ProcessMouseMove(GanttChartHitTest cht, Point mousePosition) {
            SetCursor(cht, mousePosition);

            if(!IsInInteraction) return;
            Interaction.Process(cht, mousePosition);
            CursorPosition = CalcPositionByMousePositionX(mousePosition.X);
            RunTimer();
        }
        int CalcPositionByMousePositionX(int mp) {
            return Math.Max(ViewInfo.ContentBounds.Left, Math.Min(ViewInfo.ContentBounds.Right, mp));
        }
        long CurrentContentLeftTicks { get; set; }
        long StartContentTicks { get; set; }
        long EndContentTicks { get; set; }
        /// <summary>
        /// Callers pass the date they would use; during an interaction the frozen, possibly
        /// extended, start is returned so the range doesn't snap while dragging.
        /// </summary>
        public DateTime CheckStartDateTicks(DateTime startDate) {
            if(IsInInteraction) {
                return GanttDateTimeHelper.TicksToDateTime(StartContentTicks);
            }
            return startDate;
        }
        public DateTime CheckFinishDateTicks(DateTime finishDate) {
            if(IsInInteraction) {
                return GanttDateTimeHelper.TicksToDateTime(EndContentTicks);
            }
            return finishDate;
        }
        /// <summary>
        /// Scrolls left or right only when the clamped CursorPosition equals a content edge;
        /// anywhere else the timer and stopwatch stop. Call only during an interaction, as
        /// Interaction is dereferenced.
        /// </summary>
        public void RunTimer() {
            if(!Interaction.AllowScrollContent()) {
                ScrollDirection = AutoScrollDirection.None;
                return;
            }
            if(CursorPosition == ViewInfo.ContentBounds.Left) {
                ScrollDirection = AutoScrollDirection.Left;
                RunTimerCore();
                return;
            }
            if(ViewInfo.ContentBounds.Right == CursorPosition) {
                ScrollDirection = AutoScrollDirection.Right;
                RunTimerCore();
                return;
            }
            ScrollDirection = AutoScrollDirection.None;
            AutoScrollTimer.Stop();
            AutoScrollStopwatch.Stop();
        }
        /// <summary>
        /// Already running timers are left alone, so repeated mouse moves at the edge don't reset
        /// the stopwatch or baseline.
        /// </summary>
        void RunTimerCore() {
            if (AutoScrollTimer.Enabled) {
                return;
            }
            AutoScrollStopwatch.Restart();
            AutoScrollTimer.Start();
            // Baseline date at the chart's left edge; each tick measures its scroll relative to
            // it.
            CurrentContentLeftTicks = ViewInfo.GetDateByPosition(ViewInfo.GanttViewInfo.GanttViewRects.ChartRect.Left).Ticks;
        }

        void OnAutoScrollTimerTick(object sender, System.EventArgs e) {
            if(ScrollDirection == AutoScrollDirection.None)
                return;
            // Elapsed time is measured in 200 ms units, so with the 120 speed the view scrolls
            // about 120 pixels per 200 ms, for example 30 pixels after 50 ms.
            float millisec = (float)AutoScrollStopwatch.ElapsedMilliseconds / 200;
            int absScrollSpeed = ScrollDirection == AutoScrollDirection.Left ? -120 : 120;
            double timescaleUnitWidth = ViewInfo.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Minute);
            // Ticks per pixel: a minute is 600,000,000 ticks, so with a minute drawn 2 pixels wide
            // one pixel is 300,000,000 ticks.
            double timespanPerPixel = TimeSpan.TicksPerMinute / timescaleUnitWidth;

            long scrollTicks = (long)(absScrollSpeed * millisec * timespanPerPixel);
            long newContentLeftTicks = ViewInfo.GetDateByPosition(ViewInfo.GanttViewInfo.GanttViewRects.ChartRect.Left).Ticks + scrollTicks;
            long contentWidthTicks = (long)(ViewInfo.ContentBounds.Width * timespanPerPixel);

            // Limits on how far the view may scroll for resize drags, based on the task's own
            // dates.
            if(TaskInfo != null) {
                if(InteractionType == InteractionType.ChangeFinish && ScrollDirection == AutoScrollDirection.Left) {
                    // The new left edge is held at least ResizeScrollIndent pixels before the task
                    // start, so the task start stays in view.
                    long deltaTicks = (long)((TaskInfo.StartDate.Ticks) - ResizeScrollIndent * timespanPerPixel);
                    newContentLeftTicks = Math.Max(newContentLeftTicks, deltaTicks);
                }
                if(InteractionType == InteractionType.LeftResize && ScrollDirection == AutoScrollDirection.Right) {
                    // For LeftResize going right, the new right edge is kept within
                    // ResizeScrollIndent pixels past the task finish.
                    long deltaTicks = (long)((TaskInfo.FinishDate.Ticks) + ResizeScrollIndent * timespanPerPixel) - contentWidthTicks;
                    newContentLeftTicks = Math.Min(newContentLeftTicks, deltaTicks);
                }
            }

            // Measures the whole move from the baseline, not from the last tick, and converts it
            // to whole pixels, dropping fractions.
            long movingTicks = newContentLeftTicks - CurrentContentLeftTicks;
            int movingPixels = (int)(movingTicks / timespanPerPixel);

            // Nothing happens for less than one pixel or for a move against the scroll direction,
            // for instance one produced by the clamps above.
            if(movingPixels == 0 || ScrollDirection == AutoScrollDirection.Left && movingPixels > 0 || ScrollDirection == AutoScrollDirection.Right && movingPixels < 0)
                                   return;

            Interaction.AutoScrollUpdate(movingPixels);
            // The baseline advances by the pixels actually applied, so truncated remainders carry
            // into later ticks.
            CurrentContentLeftTicks = (long)(CurrentContentLeftTicks + movingPixels * timespanPerPixel);

            // Extends the frozen range to cover newly revealed content; it never shrinks during
            // the interaction.
            if(StartContentTicks > CurrentContentLeftTicks) StartContentTicks = CurrentContentLeftTicks;
            if(CurrentContentLeftTicks + contentWidthTicks > EndContentTicks) EndContentTicks = CurrentContentLeftTicks + contentWidthTicks;

            AutoScrollStopwatch.Restart();
            // The offset moves opposite to the content: scrolling right (positive pixels) lowers
            // the offset.
            ViewInfo.SetContentOffsetInternal(ViewInfo.ContentOffset - movingPixels);
            ViewInfo.GanttViewInfo.UpdateChart();
        }
        public void Draw(GraphicsCache cache) {
            if(!IsInInteraction)
                return;
            Interaction.Draw(cache);
        }
        /// <summary>
        /// Timer and stopwatch are stopped even when no interaction is active.
        /// </summary>
        public void EndInteraction() {
            AutoScrollTimer.Stop();
            AutoScrollStopwatch.Stop();
            if(IsInInteraction) {
                Interaction.End();

                InteractionType = InteractionType.None;

                // Converts both the frozen start and the recalculated start to pixels and shifts
                // the offset by their difference. The chart then keeps its visible position while
                // its range shrinks back.
                double timespanPerPixel = TimeSpan.TicksPerMinute / ViewInfo.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Minute);
                double prevValue = StartContentTicks / timespanPerPixel;
                double newValue = ViewInfo.CalcStartDateCore().Ticks / timespanPerPixel;
                ViewInfo.SetContentOffsetInternal(ViewInfo.ContentOffset - prevValue + newValue);

                ViewInfo.GanttViewInfo.UpdateChart();
            }
            // Only TaskInfo is cleared here; DependencyInfo and Interaction keep their values
            // until the next start.
            TaskInfo = null;
        }
        /// <summary>
        /// Cancel leaves the timer running and the frozen range in place and doesn't reset
        /// InteractionType; EndInteraction does those.
        /// </summary>
        public void CancelInteraction() {
            if(IsInInteraction) {
                Interaction.Cancel();
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
