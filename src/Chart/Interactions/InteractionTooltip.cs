/*
 * Lays out and paints a skinned tooltip box inside the chart's timescale content bounds, holding
 * an optional header and one or two caption/value pairs. Each public Show overload goes through
 * ShowCore, which does nothing when the skin element is missing or the location option is None;
 * otherwise it runs the matching Calc overload and then Draw. Calc stores the texts in fields and
 * measures them with StringPainter inside the element's content margins. It then derives the box
 * height from baseline and internal-leading arithmetic, places the box in the corner chosen by
 * InteractionTooltipLocation, and saves every rectangle in properties that Draw reads, so Draw
 * must follow a Calc. Appearances are built lazily from the skin element and the task font and
 * released by Hide or at the end of a fade animation. The second class drives that fade from its
 * own stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.Utils.Drawing.Animation;
using System.Windows.Forms;
namespace DevExpress.XtraGantt.Chart.Interactions {
	/// <summary>
	/// Implements the animation interfaces so that a fade registered with XtraAnimator under
	/// AnimationId can repaint the chart on each frame and release the appearances when it ends.
	/// </summary>
	class InteractionTooltip : ISupportXtraAnimation, IXtraAnimationListener {
		/// <summary>
		/// Texts from the last Calc; Draw paints all five, and the single-pair Calc overloads set
		/// caption2 and value2 to null so the second pair carries no text.
		/// </summary>
		string header;
		string caption1;
		string caption2;
		string value1;
		string value2;
		/// <summary>
		/// Skin element wrapper whose Element supplies the box size, content margins, fonts and
		/// colors; its Bounds are assigned only in Draw.
		/// </summary>
		SkinElementInfo tooltip;
		GanttChartViewInfo vi;
		AppearanceObject appearanceHeader;
		AppearanceObject appearanceValue;
		AppearanceObject appearanceCaption;
		TextOptions textOptions;
		object animationId;
		/// <summary>
		/// Outer box in chart coordinates; the five text rectangles below lie inside it, shifted by
		/// the content margins.
		/// </summary>
		public RectangleF TooltipBounds { get; private set; }
		RectangleF HeaderBounds { get; set; }
		RectangleF Caption1Bounds { get; set; }
		RectangleF Caption2Bounds { get; set; }
		RectangleF Value1Bounds { get; set; }
		RectangleF Value2Bounds { get; set; }
		/// <summary>
		/// Uses the skin element's font derived from the task font and the element's fore color;
		/// built on first use and cached until Dispose sets the field back to null.
		/// </summary>
		AppearanceObject AppearanceHeader {
			get {
				if(appearanceHeader == null) {
					appearanceHeader = new AppearanceObject();
					appearanceHeader.Font = tooltip.Element.GetFont(vi.GanttControl.Appearance.Task.GetFont());
					appearanceHeader.ForeColor = tooltip.Element.Color.GetForeColor();
				}
				return appearanceHeader;
			}
		}
		/// <summary>
		/// Takes the task font's family and size, with boldness, size delta and color read from
		/// skin properties; the Font created here is disposed explicitly in Dispose.
		/// </summary>
		AppearanceObject AppearanceValue {
			get {
				if(appearanceValue == null) {
					Font defaultFont = vi.GanttControl.Appearance.Task.GetFont();
					int sizeDelta = tooltip.Element.Properties.GetInteger(GanttControlSkins.OptInteractionTooltipValueFontSizeDelta);
					bool isBold = tooltip.Element.Properties.GetBoolean(GanttControlSkins.OptInteractionTooltipValueFontBold);
					Color foreColor = tooltip.Element.Properties.GetColor(GanttControlSkins.OptInteractionTooltipValueFontColor);
					appearanceValue = new AppearanceObject();
					appearanceValue.Font = new Font(defaultFont.FontFamily, defaultFont.Size, isBold ? FontStyle.Bold : FontStyle.Regular);
					appearanceValue.FontSizeDelta = sizeDelta;
					appearanceValue.ForeColor = foreColor;
				}
				return appearanceValue;
			}
		}
		/// <summary>
		/// Built the same way as the value appearance but from the caption skin properties, so
		/// captions and values can differ in weight, size and color.
		/// </summary>
		AppearanceObject AppearanceCaption {
			get {
				if(appearanceCaption == null) {
					Font defaultFont = vi.GanttControl.Appearance.Task.GetFont();
					int sizeDelta = tooltip.Element.Properties.GetInteger(GanttControlSkins.OptInteractionTooltipCaptionFontSizeDelta);
					bool isBold = tooltip.Element.Properties.GetBoolean(GanttControlSkins.OptInteractionTooltipCaptionFontBold);
					Color foreColor = tooltip.Element.Properties.GetColor(GanttControlSkins.OptInteractionTooltipCaptionFontColor);
					appearanceCaption = new AppearanceObject();
					appearanceCaption.Font = new Font(defaultFont.FontFamily, defaultFont.Size, isBold ? FontStyle.Bold : FontStyle.Regular);
					appearanceCaption.FontSizeDelta = sizeDelta;
					appearanceCaption.ForeColor = foreColor;
				}
				return appearanceCaption;
			}
		}
		/// <summary>
		/// One TextOptions instance serves both measuring and drawing: near and top aligned, no
		/// word wrap, and ellipsis trimming when text is wider than its layout width.
		/// </summary>
		TextOptions TextOptions {
			get {
				if(textOptions == null) {
					textOptions = new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.NoWrap, Trimming.EllipsisCharacter);
				}
				return textOptions;
			}
		}
		/// <summary>
		/// Only resolves the skin element for the tooltip item type; nothing is measured until a
		/// Calc overload runs.
		/// </summary>
		public InteractionTooltip(GanttChartViewInfo vi) {
			this.vi = vi;
			SkinElement tooltipSkinElement = vi.ElementsLookAndFeel.GetSkinElement(GanttChartItemType.InteractionTooltip);
			tooltip = new SkinElementInfo(tooltipSkinElement);
		}
		/// <summary>
		/// Two-column layout: the header spans the full inner width, and caption1/value1 and
		/// caption2/value2 form left and right columns; the dates become text through
		/// DateTime.ToString.
		/// </summary>
		private void Calc(GraphicsCache cache, string header, string cap1, string cap2, DateTime val1, DateTime val2) {
			SetHeader(header);
			SetCaption1(cap1);
			SetCaption2(cap2);
			SetValue1(val1.ToString());
			SetValue2(val2.ToString());
			// The box width comes from the skin element's minimum bounds; only the height grows
			// with the content.
			Size elementSize = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, tooltip).Size;
			SkinPaddingEdges contentMargins = tooltip.Element.ContentMargins;
			int vOffset = vi.GanttControl.ScaleDPI.ScaleVertical(11);
			int vCaptionOffset = vi.GanttControl.ScaleDPI.ScaleVertical(6);
			int hOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(43);
			int tooltipWidthOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			Rectangle timescaleContentBounds = vi.TimescaleContentBounds;
			using(SafeForcedXPaintDpiChange.Create(cache)) { 
				int width = elementSize.Width;
				int windowWidth = elementSize.Width - contentMargins.Width;
				// Inner width minus the column gap, split in half with integer division; for
				// example windowWidth 300 and hOffset 43 give (300 - 43) / 2 = 128.
				int captionWidth = (windowWidth - hOffset) / 2;
				StringInfo headerInfo = CalcStringInfo(cache, AppearanceHeader, header, windowWidth);
				StringInfo caption1Info = CalcStringInfo(cache, AppearanceCaption, cap1, captionWidth);
				StringInfo caption2Info = CalcStringInfo(cache, AppearanceCaption, cap2, captionWidth);
				// Value widths come from the widest of the date and time parts, not from the
				// column width.
				int val1Width = CalcMaxDateTimeWidth(value1, cache);
				StringInfo value1Info = CalcStringInfo(cache, AppearanceValue, value1, val1Width);
				int val2Width = CalcMaxDateTimeWidth(value2, cache);
				StringInfo value2Info = CalcStringInfo(cache, AppearanceValue, value2, val2Width);
				// With y = 0, each CalcValueYLayoutVert call gives the distance from one line's
				// top to the next; two steps plus the value height make the column height, and the
				// first and last lines' internal leading is subtracted.
				int calcHeightLeftSide = (int)(CalcValueYLayoutVert(headerInfo, caption1Info, 0, vOffset) + CalcValueYLayoutVert(caption1Info, value1Info, 0, vCaptionOffset) + value1Info.Bounds.Height) - GetFontInternalLeading(headerInfo) - GetFontInternalLeading(value1Info);
				int calcHeightRightSide = (int)(CalcValueYLayoutVert(headerInfo, caption2Info, 0, vOffset) + CalcValueYLayoutVert(caption2Info, value1Info, 0, vCaptionOffset) + value2Info.Bounds.Height) - GetFontInternalLeading(headerInfo) - GetFontInternalLeading(value2Info);
				// The taller column decides the height, and the vertical content margins are added
				// around it.
				int height = Math.Max(calcHeightLeftSide, calcHeightRightSide) + contentMargins.Height;
				float x = CalcInteractionTooltipX(timescaleContentBounds, width, tooltipWidthOffset);
				float y = CalcInteractionTooltipY(timescaleContentBounds, height, tooltipWidthOffset);
				float windowX = x + contentMargins.Left;
				// The header is raised by its internal leading so its glyphs start at the top
				// content margin.
				float windowY = y + contentMargins.Top - GetFontInternalLeading(headerInfo);
				HeaderBounds = new RectangleF(windowX, (windowY), headerInfo.Bounds.Width, headerInfo.Bounds.Height);
				float caption1X = windowX, caption1Y = CalcValueYLayoutVert(headerInfo, caption1Info, windowY, vOffset);
				Caption1Bounds = new RectangleF(caption1X, caption1Y, caption1Info.Bounds.Width, caption1Info.Bounds.Height);
				float value1Y = CalcValueYLayoutVert(caption1Info, value1Info, caption1Y, vCaptionOffset);
				Value1Bounds = new RectangleF(caption1X, (value1Y), value1Info.Bounds.Width, value1Info.Bounds.Height);
				// The right column starts hOffset past the measured right edge of caption1, so its
				// position follows the real caption width rather than the half-width.
				Caption2Bounds = new RectangleF(Caption1Bounds.Right + hOffset, caption1Y, caption2Info.Bounds.Width, caption2Info.Bounds.Height);
				// Uses caption1Y as the base because both captions share the same row.
				float value2Y = CalcValueYLayoutVert(caption2Info, value2Info, caption1Y, vCaptionOffset);
				Value2Bounds = new RectangleF(Caption2Bounds.X, value2Y, value2Info.Bounds.Width, value2Info.Bounds.Height);
				TooltipBounds = new RectangleF(x, y, width, height);
			}
		}
		/// <summary>
		/// Internal leading of the first text block, or 0 when the measured string has no blocks,
		/// for example a null or empty text.
		/// </summary>
		int GetFontInternalLeading(StringInfo stringInfo) {
			if(stringInfo.Blocks.Count > 0) {
				return stringInfo.Blocks[0].FontInternalLeading; 
			}
			return 0;
		}
		/// <summary>
		/// Stacks four rows without a header, each at the full inner width: caption1, value1,
		/// caption2, value2, with the values taken as given strings.
		/// </summary>
		private void Calc(GraphicsCache cache, string cap1, string cap2, string val1, string val2) {
			SetHeader(null);
			SetCaption1(cap1);
			SetCaption2(cap2);
			SetValue1(val1);
			SetValue2(val2);
			Size elementSize = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, tooltip).Size;
			SkinPaddingEdges contentMargins = tooltip.Element.ContentMargins;
			int vOffset = vi.GanttControl.ScaleDPI.ScaleVertical(11);
			int vCaptionOffset = vi.GanttControl.ScaleDPI.ScaleVertical(6);
			int tooltipWidthOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			Rectangle timescaleContentBounds = vi.TimescaleContentBounds;
			using(SafeForcedXPaintDpiChange.Create(cache)) { 
				int width = elementSize.Width;
				int windowWidth = elementSize.Width - contentMargins.Width;
				StringInfo headerInfo = CalcStringInfo(cache, AppearanceHeader, header, windowWidth);
				StringInfo caption1Info = CalcStringInfo(cache, AppearanceCaption, cap1, windowWidth);
				StringInfo caption2Info = CalcStringInfo(cache, AppearanceCaption, cap2, windowWidth);
				StringInfo value1Info = CalcStringInfo(cache, AppearanceValue, val1, windowWidth);
				StringInfo value2Info = CalcStringInfo(cache, AppearanceValue, val2, windowWidth);
				// Distance from caption1's top to value1's top, less caption1's leading.
				int valueY = (int)CalcValueYLayoutVert(caption1Info, value1Info, 0, vCaptionOffset) - GetFontInternalLeading(caption1Info);
				// Step from value1 down to caption2 with the larger gap between the two pairs.
				int caption2Height = (int)CalcValueYLayoutVert(value1Info, caption2Info, 0, vOffset);
				int value2Height = (int)(CalcValueYLayoutVert(caption2Info, value2Info, 0, vCaptionOffset) + value2Info.Bounds.Height - GetFontInternalLeading(value2Info));
				// Total height is the three steps plus the margins, less one pixel.
				int height = valueY + caption2Height + value2Height + contentMargins.Height - 1;
				float x = CalcInteractionTooltipX(timescaleContentBounds, width, tooltipWidthOffset);
				float y = CalcInteractionTooltipY(timescaleContentBounds, height, tooltipWidthOffset);
				float headerX = x + contentMargins.Left;
				float headerY = y + contentMargins.Top;
				HeaderBounds = new RectangleF(headerX, headerY, headerInfo.Bounds.Width, headerInfo.Bounds.Height);
				float captionX = x + contentMargins.Left;
				// When the header has a positive height, the caption starts vOffset below it;
				// otherwise it starts at the header's top. In both cases it is raised by its
				// leading and one more pixel.
				float captionY = (HeaderBounds.Bottom > headerY ? (HeaderBounds.Bottom + vOffset) : headerY) - GetFontInternalLeading(caption1Info) - 1;
				Caption1Bounds = new RectangleF(captionX, (captionY), caption1Info.Bounds.Width, caption1Info.Bounds.Height);
				float value1Y = CalcValueYLayoutVert(caption1Info, value1Info, captionY, vCaptionOffset);
				Value1Bounds = new RectangleF(captionX, value1Y, value1Info.Bounds.Width, value1Info.Bounds.Height);
				// Each later row is placed from the Y of the row above, so a multi-line text
				// pushes every row below it down.
				float caption2Y = CalcValueYLayoutVert(value1Info, caption2Info, Value1Bounds.Y, vOffset);
				Caption2Bounds = new RectangleF(captionX, (caption2Y), caption2Info.Bounds.Width, caption2Info.Bounds.Height);
				float value2Y = CalcValueYLayoutVert(caption2Info, value2Info, Caption2Bounds.Y, vCaptionOffset);
				Value2Bounds = new RectangleF(captionX, value2Y, value2Info.Bounds.Width, value2Info.Bounds.Height);
				TooltipBounds = new RectangleF(x, y, width, height);
			}
		}
		/// <summary>
		/// One caption/value row under the header: the value sits directly right of the caption,
		/// whose rectangle is widened by hOffset to leave a gap.
		/// </summary>
		private void Calc(GraphicsCache cache, string header, string caption, string value) {
			SetHeader(header);
			SetCaption1(caption);
			SetValue1(value);
			caption2 = value2 = null;
			Size elementSize = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, tooltip).Size;
			SkinPaddingEdges contentMargins = tooltip.Element.ContentMargins;
			int vOffset = vi.GanttControl.ScaleDPI.ScaleVertical(11);
			int hOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			int tooltipWidthOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			Rectangle timescaleContentBounds = vi.TimescaleContentBounds;
			using(SafeForcedXPaintDpiChange.Create(cache)) { 
				int width = elementSize.Width;
				int windowWidth = elementSize.Width - contentMargins.Width;
				StringInfo headerInfo = CalcStringInfo(cache, AppearanceHeader, header, windowWidth);
				StringInfo captionInfo = CalcStringInfo(cache, AppearanceCaption, caption, windowWidth);
				StringInfo valueInfo = CalcStringInfo(cache, AppearanceValue, value, windowWidth);
				// Reduces the gap by the baseline difference between caption and value; for
				// example vOffset 11 with baselines 13 and 16 gives 11 - 3 = 8.
				int top = vOffset - Math.Abs(GetFontBaseLine(captionInfo) - GetFontBaseLine(valueInfo));
				// Top of the value line relative to the box top, used only to size the height; the
				// drawn value position comes from CalcValueY below.
				int valueY = (int)CalcValueYLayoutVert(headerInfo, valueInfo, 0, top) - GetFontInternalLeading(headerInfo);
				int height = valueY + valueInfo.Bounds.Height - GetFontInternalLeading(valueInfo) + 1 + contentMargins.Height;
				float x = CalcInteractionTooltipX(timescaleContentBounds, width, tooltipWidthOffset);
				float y = CalcInteractionTooltipY(timescaleContentBounds, height, tooltipWidthOffset);
				float headerX = x + contentMargins.Left;
				float headerY = y + contentMargins.Top - GetFontInternalLeading(headerInfo);
				HeaderBounds = new RectangleF(headerX, (headerY), headerInfo.Bounds.Width, headerInfo.Bounds.Height);
				float captionX = x + contentMargins.Left;
				float captionY = CalcValueYLayoutVert(headerInfo, captionInfo, headerY, vOffset);
				Caption1Bounds = new RectangleF(captionX, captionY, captionInfo.Bounds.Width + hOffset, captionInfo.Bounds.Height);
				// Shifts the value vertically so its baseline lines up with the caption's baseline
				// on the same row.
				float valueY2 = CalcValueY(Caption1Bounds.Y, captionInfo, valueInfo);
				Value1Bounds = new RectangleF(Caption1Bounds.Right, valueY2, valueInfo.Bounds.Width, valueInfo.Bounds.Height);
				TooltipBounds = new RectangleF(x, y, width, height);
			}
		}
		/// <summary>
		/// Same single-row layout as above, but the caption is limited to half the inner width and
		/// the value sits hOffset right of the caption's measured width.
		/// </summary>
		private void Calc(GraphicsCache cache, string header, string caption, DateTime value) {
			SetHeader(header);
			SetCaption1(caption);
			SetValue1(value.ToString());
			caption2 = value2 = null;
			Size elementSize = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, tooltip).Size;
			SkinPaddingEdges contentMargins = tooltip.Element.ContentMargins;
			int vOffset = vi.GanttControl.ScaleDPI.ScaleVertical(11);
			int hOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			int tooltipWidthOffset = vi.GanttControl.ScaleDPI.ScaleHorizontal(8);
			Rectangle timescaleContentBounds = vi.TimescaleContentBounds;
			using(SafeForcedXPaintDpiChange.Create(cache)) { 
				int width = elementSize.Width;
				int windowWidth = elementSize.Width - contentMargins.Width;
				int captionWindowAreaWidth = (windowWidth - hOffset) / 2;
				int valueWindowAreaWidth = CalcMaxDateTimeWidth(value1, cache);
				StringInfo headerInfo = CalcStringInfo(cache, AppearanceHeader, header, windowWidth);
				StringInfo captionInfo = CalcStringInfo(cache, AppearanceCaption, caption, captionWindowAreaWidth);
				StringInfo valueInfo = CalcStringInfo(cache, AppearanceValue, value1, valueWindowAreaWidth);
				int top = vOffset - Math.Abs(GetFontBaseLine(captionInfo) - GetFontBaseLine(valueInfo));
				int valueY = (int)CalcValueYLayoutVert(headerInfo, valueInfo, 0, top) - GetFontInternalLeading(headerInfo);
				int height = valueY + valueInfo.Bounds.Height - GetFontInternalLeading(valueInfo) + 1 + contentMargins.Height;
				float x = CalcInteractionTooltipX(timescaleContentBounds, width, tooltipWidthOffset);
				float y = CalcInteractionTooltipY(timescaleContentBounds, height, tooltipWidthOffset);
				float headerX = x + contentMargins.Left;
				float headerY = y + contentMargins.Top - GetFontInternalLeading(headerInfo);
				HeaderBounds = new RectangleF(headerX, (headerY), headerInfo.Bounds.Width, headerInfo.Bounds.Height);
				float captionX = x + contentMargins.Left;
				float captionY = CalcValueYLayoutVert(headerInfo, captionInfo, headerY, vOffset);
				Caption1Bounds = new RectangleF(captionX, captionY, captionInfo.Bounds.Width, captionInfo.Bounds.Height);
				float valueY2 = CalcValueY(Caption1Bounds.Y, captionInfo, valueInfo);
				Value1Bounds = new RectangleF(Caption1Bounds.Right + hOffset, valueY2, valueInfo.Bounds.Width, valueInfo.Bounds.Height);
				TooltipBounds = new RectangleF(x, y, width, height);
			}
		}
		/// <summary>
		/// Splits on spaces and treats the first token as the date and the next two, joined by a
		/// space, as the time; "a b c" measures "a" and "b c". Measuring uses int.MaxValue so
		/// nothing is trimmed, and the wider part is returned.
		/// </summary>
		int CalcMaxDateTimeWidth(string dateTimeString, GraphicsCache cache) {
			string[] dateTime = dateTimeString.Split(' ');
			string date = dateTime.Length > 0 ? dateTime[0] : string.Empty;
			StringInfo dateInfo = CalcStringInfo(cache, AppearanceValue, date, int.MaxValue);
			string time = dateTime.Length > 1 ? dateTime[1] : string.Empty;
			// When there is no third token, the formatted time string ends with a trailing space.
			string timeFormat = dateTime.Length > 2 ? dateTime[2] : string.Empty;
			StringInfo timeInfo = CalcStringInfo(cache, AppearanceValue, string.Format("{0} {1}", time, timeFormat), int.MaxValue);
			return Math.Max(dateInfo.Bounds.Width, timeInfo.Bounds.Width);
		}
		/// <summary>
		/// Baseline of the first text block, or 0 when there are no blocks.
		/// </summary>
		int GetFontBaseLine(StringInfo info) {
			if(info.Blocks.Count > 0) {
				return info.Blocks[0].FontBaseLine;
			}
			return 0;
		}
		/// <summary>
		/// Returns the top of the next line given the previous line's top y. When both texts have
		/// blocks, the next line starts at the last line's bottom (multi-line) or the first
		/// baseline, minus the next font's leading, plus vOffset; for example y 10, baseline 14,
		/// leading 2, vOffset 11 gives 33. When either text is empty, the previous text's height is
		/// used instead.
		/// </summary>
		float CalcValueYLayoutVert(StringInfo caption, StringInfo value, float y, int vOffset) {
			StringBlock captionBlock = caption.Blocks.Count > 0 ? caption.Blocks[0] : null;
			StringBlock valueBlock = value.Blocks.Count > 0 ? value.Blocks[0] : null;
			if(captionBlock != null && valueBlock != null) {
				int count = caption.LinesBounds.Count;
				if(count > 1) {
					Rectangle r = caption.LinesBounds[count - 1];
					return y + r.Bottom - valueBlock.FontInternalLeading + vOffset;
				}
				return y + captionBlock.FontBaseLine - valueBlock.FontInternalLeading + vOffset;
			}
			return y + CalcBoundsHeight(caption, vOffset);
		}
		/// <summary>
		/// Adds the gap only when the text has a positive height, so an empty header adds nothing
		/// at all instead of a bare gap.
		/// </summary>
		private int CalcBoundsHeight(StringInfo captionInfo, int vOffset) {
			var height =  captionInfo.Bounds.Height;
			return height <= 0 ? height : height + vOffset;
		}
		/// <summary>
		/// Aligns the two baselines: a caption baseline of 14 and a value baseline of 12 give y +
		/// 2; 12 and 16 give y - 4. Equal baselines or a missing block return y unchanged.
		/// </summary>
		float CalcValueY(float y, StringInfo captionInfo, StringInfo valueInfo) {
			StringBlock captionBlock = captionInfo.Blocks.Count > 0 ? captionInfo.Blocks[0] : null;
			StringBlock valueBlock = valueInfo.Blocks.Count > 0 ? valueInfo.Blocks[0] : null;
			if(captionBlock != null && valueBlock != null) {
				if(captionBlock.FontBaseLine > valueBlock.FontBaseLine) {
					return y + captionBlock.FontBaseLine - valueBlock.FontBaseLine;
				}
				if(captionBlock.FontBaseLine < valueBlock.FontBaseLine) {
					return y - valueBlock.FontBaseLine + captionBlock.FontBaseLine;
				}
			}
			return y;
		}
		/// <summary>
		/// Top locations put the box vOffset below the content top; bottom ones put its bottom edge
		/// vOffset above the content bottom; any other value uses the top placement.
		/// </summary>
		private int CalcInteractionTooltipY(Rectangle contentBounds, int height, int vOffset) {
			switch(vi.GanttControl.OptionsView.InteractionTooltipLocation) {
				case InteractionTooltipLocation.TopLeft:
				case InteractionTooltipLocation.TopRight:
					return contentBounds.Y + vOffset;
				case InteractionTooltipLocation.BottomLeft:
				case InteractionTooltipLocation.BottomRight:
					return contentBounds.Bottom - vOffset - height;
				default:
					return contentBounds.Y + vOffset;
			}
		}
		/// <summary>
		/// Right locations put the box's right edge hOffset inside the content's right edge, left
		/// ones put it hOffset from the left edge, and any other value uses the right placement.
		/// </summary>
		private int CalcInteractionTooltipX(Rectangle contentBounds, int width, int hOffset) {
			switch(vi.GanttControl.OptionsView.InteractionTooltipLocation) {
				case InteractionTooltipLocation.TopRight:
				case InteractionTooltipLocation.BottomRight:
					return contentBounds.Right - width - hOffset;
				case InteractionTooltipLocation.TopLeft:
				case InteractionTooltipLocation.BottomLeft:
					return contentBounds.Left + hOffset;
				default:
					return contentBounds.Right - width - hOffset;
			}
		}
		void SetValue2(string s) {
			value2 = s;
		}
		void SetValue1(string s) {
			value1 = s;
		}
		/// <summary>
		/// A null or empty argument leaves the earlier caption in place; otherwise the caption is
		/// stored through string.Format.
		/// </summary>
		void SetCaption2(string val) {
			if(!string.IsNullOrEmpty(val)) {
				caption2 = string.Format("{0}", val);
			}
		}
		void SetCaption1(string val) {
			if(!string.IsNullOrEmpty(val)) {
				caption1 = string.Format("{0}", val);
			}
		}
		void SetHeader(string header) {
			this.header = header;
		}
		/// <summary>
		/// Measures against a rectangle of the given width and zero height; the Blocks and
		/// LinesBounds of the result feed the baseline and leading helpers.
		/// </summary>
		StringInfo CalcStringInfo(GraphicsCache cache, AppearanceObject app, string str, int width) {
			StringCalculateArgs args = new StringCalculateArgs(cache, app, TextOptions, str, new Rectangle(0, 0, width, 0));
			args.AllowSimpleString = false;
			return StringPainter.Default.Calculate(args);
		}
		/// <summary>
		/// Rounds the float rectangles to whole pixels, paints the skin background first and the
		/// texts on top of it, all from the bounds of the last Calc.
		/// </summary>
		public void Draw(GraphicsCache cache) {
			tooltip.Bounds = Rectangle.Round(TooltipBounds);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, tooltip);
			StringPainter.Default.DrawString(cache, AppearanceHeader, header, Rectangle.Round(HeaderBounds), TextOptions);
			StringPainter.Default.DrawString(cache, AppearanceCaption, caption1, Rectangle.Round(Caption1Bounds), TextOptions);
			StringPainter.Default.DrawString(cache, AppearanceCaption, caption2, Rectangle.Round(Caption2Bounds), TextOptions);
			StringPainter.Default.DrawString(cache, AppearanceValue, value1, Rectangle.Round(Value1Bounds), TextOptions);
			StringPainter.Default.DrawString(cache, AppearanceValue, value2, Rectangle.Round(Value2Bounds), TextOptions);
		}
		public void Show(GraphicsCache cache, string header, string cap1, string cap2, DateTime value1, DateTime value2) {
			ShowCore(() =>
			{
				Calc(cache, header, cap1, cap2, value1, value2);
				Draw(cache);
			});
		}
		public void Show(GraphicsCache cache, string header, string caption, string value) {
			ShowCore(() =>
			{
				Calc(cache, header, caption, value);
				Draw(cache);
			});
		}
		/// <summary>
		/// Skips both layout and painting when there is no skin element or the location option is
		/// None.
		/// </summary>
		private void ShowCore(Action show) {
			if(tooltip == null || tooltip.Element == null)
				return;
			if(vi.GanttControl.OptionsView.InteractionTooltipLocation != InteractionTooltipLocation.None) {
				show();
			}
		}
		public void Show(GraphicsCache cache, string header, string caption, DateTime value) {
			ShowCore(() =>
			{
				Calc(cache, header, caption, value);
				Draw(cache);
			});
		}
		public void Show(GraphicsCache cache, string cap1, string cap2, string val1, string val2) {
			ShowCore(() => {
				Calc(cache, cap1, cap2, val1, val2);
				Draw(cache);
			});
		}
		/// <summary>
		/// Releases only the appearances; the texts and rectangles stay, and the next Show rebuilds
		/// the appearances lazily.
		/// </summary>
		public void Hide() {
			Dispose();
		}
		void Dispose() {
			if(appearanceHeader != null)
				appearanceHeader.Dispose();
			if(appearanceValue != null) {
				// The value and caption fonts were created by their getters, so they are disposed
				// together with their appearances.
				appearanceValue.Font.Dispose();
				appearanceValue.Dispose();
			}
			if(appearanceCaption != null) {
				appearanceCaption.Font.Dispose();
				appearanceCaption.Dispose();
			}
			// Clearing the fields lets the lazy getters rebuild them and lets Dispose run again
			// from Hide or OnEndAnimation.
			appearanceValue = null;
			appearanceHeader = null;
			appearanceCaption = null;
		}
		/// <summary>
		/// Created once and used as this tooltip's key for its fade in XtraAnimator.
		/// </summary>
		protected object AnimationId {
			get {
				if(animationId == null) {
					animationId = new object();
				}
				return animationId;
			}
		}
		/// <summary>
		/// While a fade is registered, returns its current value; once progress reaches 1 it ends
		/// the fade and removes it from the animator. With no fade, returns 0 when fadeIn is
		/// requested and 1 otherwise.
		/// </summary>
		float GetCurrentOpacity(bool fadeIn = false) {
			InteractionTooltipFadeAnimationInfo info = XtraAnimator.Current.Get(this, AnimationId) as InteractionTooltipFadeAnimationInfo;
			if(info != null) {
				float value = info.GetValue();
				if(info.GetProgress() >= 1.0f) {
					OnEndAnimation(info);
					XtraAnimator.Current.Animations.Remove(info);
				}
				return value;
			}
			if(fadeIn) {
				return 0.0f;
			}
			return 1.0f;
		}
		void StopAnimation() {
			XtraAnimator.RemoveObject(this, AnimationId);
		}
		public Control OwnerControl {
			get {
				return null;
			}
		}
		/// <summary>
		/// Always allows animation; with OwnerControl returning null, repainting is done through
		/// OnAnimation.
		/// </summary>
		public bool CanAnimate {
			get { return true; }
		}
		/// <summary>
		/// Invalidates the chart on every frame so it repaints at the new opacity.
		/// </summary>
		public void OnAnimation(BaseAnimationInfo info) {
			vi.GanttControl.InvalidateChart();
		}
		/// <summary>
		/// The end of a fade releases the appearances, just as Hide does.
		/// </summary>
		public void OnEndAnimation(BaseAnimationInfo info) {
			Dispose();
		}
	}
	/// <summary>
	/// Fade animation whose progress comes from its own stopwatch, started at construction, rather
	/// than from a frame count.
	/// </summary>
	class InteractionTooltipFadeAnimationInfo : FloatAnimationInfo {
		SplineAnimationHelper helper;
		System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
		public InteractionTooltipFadeAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline) :
			base(obj, animationId, ms, start, end, useSpline) {
			sw.Start();
			// The spline helper exists only when useSpline is set, and GetValue uses it only in
			// that case.
			if(useSpline) {
				helper = new SplineAnimationHelper();
				helper.Init(0, 1, 1);
			}
		}
		/// <summary>
		/// Interpolates from Start to End; with Start 0, End 1 and progress 0.25 without a spline,
		/// it returns 0.25. Declared with new, so only calls through this type reach it.
		/// </summary>
		public new float GetValue() {
			float k = GetProgress();
			if(UseSpline)
				k = (float)helper.CalcSpline(k);
			return Start + (End - Start) * k;
		}
		public float GetProgress() {
			// Elapsed milliseconds are converted to ticks at 10,000 per millisecond; until
			// DelayTicks is reached, progress stays 0.
			float tickCount = sw.ElapsedMilliseconds * TimeSpan.TicksPerMillisecond;
			float xValueToUse = tickCount < DelayTicks ? 0 : tickCount;
			// Clamped to 1; for example 150 ms is 1,500,000 ticks, and an AnimationLength of
			// 3,000,000 gives 0.5.
			return Math.Min(1, xValueToUse / AnimationLength);
		}
		/// <summary>
		/// Stopping the stopwatch on the final frame keeps GetProgress from moving further.
		/// </summary>
		protected override void FrameStepCore(float k) {
			base.FrameStepCore(k);
			if(IsFinalFrame) sw.Stop();
		}
		/// <summary>
		/// Stops the stopwatch after the base cleanup so a disposed fade no longer advances.
		/// </summary>
		public override void Dispose() {
			base.Dispose();
			sw.Stop();
		}
	}
}
