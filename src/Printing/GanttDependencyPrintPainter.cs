/*
 * Draws dependency arrows for printing. When the skin element has an SVG image, the arrow is
 * rendered as vector graphics tinted with the appearance color; otherwise the base painter draws
 * it.
 */
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraGantt.Printing {
    public class GanttDependencyPrintPainter : GanttDependencyPainter {
        protected override void DrawDependencyArrowCore(Color appearanceColor, SkinElementInfo elementInfo) {
            SkinElement element = elementInfo.Element;
            if (element.Image.HasSvgImage) {
                // The SVG images are loaded again on every call; nothing is cached here.
                element.Image.LoadSvgImages();
                SvgBitmap svgImage = element.Image.SvgImages[0];

                // If the first SVG image is null, no arrow is drawn at all, and the base painter
                // is not called either.
                if (svgImage != null) {
                    // The transform is saved, shifted to the element's top-left corner for
                    // rendering at scale 1.0, and then restored so that later drawing is not
                    // offset.
                    Matrix currentTransform = elementInfo.Cache.TransformMatrix;
                    elementInfo.Cache.TranslateTransform(elementInfo.Bounds.X, elementInfo.Bounds.Y);

                    // The color is applied to a clone, which leaves the skin element's own palette
                    // unchanged.
                    SvgPalette palette = element.Image.SvgPalettes[0].Clone();
                    palette.CustomColor = appearanceColor;
                    using(GraphicsCacheSvgWrapper wrapper = new GraphicsCacheSvgWrapper(elementInfo.Cache)) {
                        svgImage.RenderToSvgGraphics(wrapper, palette, 1.0);
                    }
                    elementInfo.Cache.SetTransformMatrix(currentTransform);
                }
            }
            else {
                base.DrawDependencyArrowCore(appearanceColor, elementInfo);
            }
        }
    }
}
