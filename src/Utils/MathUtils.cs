/*
 * Angle helpers in degrees and radians built on Math.Atan2.
 */
using System;
using System.Linq;
using System.Drawing;

namespace DevExpress.XtraGantt.Utils {
	static class MathUtils {
		/// <summary>
		/// Truncates to int first, so 180.7 counts as horizontal.
		/// </summary>
		public static bool IsImageHorizontal(float angle) { return (int)angle % 180 == 0; }
		public static float NormalizeAngle(float angle) {
			// Maps into [0, 360): for example, -30 becomes 330.
			angle %= 360;
			while(angle < 0) {
				angle += 360;
			}
			return angle;
		}
		public static double GetAngleRad(PointF point, PointF from) {
			double dy = point.Y - from.Y;
			double dx = point.X - from.X;
			// Atan2 returns radians in [-π, π] from the offset between the two points.
			return Math.Atan2(dy, dx);
		}
		public static float GetAngle(PointF point, PointF from) { return (float)(GetAngleRad(point, from) * (180 / Math.PI)); }
	}
}
