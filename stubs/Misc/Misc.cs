// Stand-in for the splash-screen manager and printing margins of the maker's suite (which cannot be had here): no overlay is shown.
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen {
	public interface IOverlaySplashScreenHandle { }
	public static class SplashScreenManager {
		public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner) { return null; }
		public static void CloseOverlayForm(IOverlaySplashScreenHandle handle) { }
	}
}
namespace DevExpress.XtraPrinting {
	public class MarginsF {
		public MarginsF(float left, float right, float top, float bottom) {
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}
		public float Left { get; set; }
		public float Right { get; set; }
		public float Top { get; set; }
		public float Bottom { get; set; }
		public MarginsF Invert() { return new MarginsF(-Left, -Right, -Top, -Bottom); }
	}
}
