/*
 * Draws task bars for printing. Milestone and milestone-baseline skin elements that have SVG
 * images are rendered as vector graphics in the requested color; every other element goes to the
 * base painter. The SVG image for each element name is loaded once and kept in a dictionary,
 * created lazily, for the painter's lifetime.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.Utils.Colors;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Internal;

namespace DevExpress.XtraGantt.Printing {
    public class GanttChartTaskPrintPainter : GanttChartTaskPainter {
        /// <summary>
        /// Keyed by skin element name. An entry is added the first time each milestone element with
        /// an SVG image is drawn.
        /// </summary>
        Dictionary<string, SvgBitmap> printSkinImages;
        Dictionary<string, SvgBitmap> PrintSkinImages { 
            get {
                if(printSkinImages == null)
                    printSkinImages = new Dictionary<string, SvgBitmap>();
                return printSkinImages;
            }
        }
        protected override void DrawColoredSkinElement(GraphicsCache cache, SkinElementInfo elemInfo, Color color) {
            // The requested color is first mapped through the active skin before any branch uses
            // it.
            color = DXSkinColorHelper.GetDXSkinColor(color, cache.ActiveSkinName, string.Empty);
            SkinElement element = elemInfo.Element;
            if(element.ElementName == GanttControlSkins.SkinMilestone ||
                element.ElementName == GanttControlSkins.SkinMilestoneBaseline) {
                if(element.Image.HasSvgImage) {
                    Matrix currentTransform = cache.TransformMatrix;
                    // The custom color is set on this clone, so the skin element's own palette is
                    // not changed.
                    SvgPalette palette = element.Image.SvgPalettes[0].Clone();
                    SvgBitmap svgImage;
                    // LoadSvgImages runs only when this element name is not cached yet.
                    if(!PrintSkinImages.TryGetValue(element.ElementName, out svgImage)) {
                        element.Image.LoadSvgImages();
                        svgImage = element.Image.SvgImages[0];
                        PrintSkinImages.Add(element.ElementName, svgImage);
                    }
                    Draw(cache, svgImage, elemInfo, color, palette, currentTransform);
                }
                else
                    base.DrawColoredSkinElement(cache, elemInfo, color);
            }
            else
                base.DrawColoredSkinElement(cache, elemInfo, color);
        }
        void Draw(GraphicsCache cache, SvgBitmap svgImage, SkinElementInfo elemInfo, Color color, SvgPalette svgPalette, Matrix currentTransform) {
            // The origin is moved to the bounds' top-left corner so the SVG lands on the element.
            // Because the scale is 1.0, the SVG is not stretched to fit the bounds. The saved
            // matrix is put back afterwards so later drawing is not offset.
            cache.TranslateTransform(elemInfo.Bounds.X, elemInfo.Bounds.Y);
            DrawSvgBitmap(cache, color, svgPalette, svgImage);
            cache.SetTransformMatrix(currentTransform);
        }
        void DrawSvgBitmap(GraphicsCache cache, Color color, SvgPalette palette, SvgBitmap svgBitmap) {
            palette.CustomColor = color;
            // The wrapper is disposed as soon as rendering finishes.
            using (GraphicsCacheSvgWrapper wrapper = new GraphicsCacheSvgWrapper(cache)) {
                svgBitmap.RenderToSvgGraphics(wrapper, palette, 1.0);
            }
        }
    }
}
