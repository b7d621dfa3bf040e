// Stand-in for the SVG images of the maker's suite (which cannot be had here): the plain skin holds no SVG images.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Svg {
	public class SvgPalette {
		public Color CustomColor { get; set; }
		public SvgPalette Clone() { return new SvgPalette { CustomColor = CustomColor }; }
	}
	public class SvgBitmap {
		public void RenderToSvgGraphics(GraphicsCacheSvgWrapper graphics, SvgPalette palette, double scale) { }
	}
}
