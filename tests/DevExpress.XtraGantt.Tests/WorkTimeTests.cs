/*
 * Checks that the WorkTime constructor swaps a reversed pair, clamps both times into a single day,
 * and widens an empty span to an hour ending at its given time.
 */
using System;
using DevExpress.XtraGantt.Scheduling;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class WorkTimeTests {
		[Fact]
		public void OrdersClampsAndWidensItsTimes() {
			// 17 and 13 are swapped, giving 13h to 17h, so Duration is 4h.
			var reversed = new WorkTime(17, 13);
			Assert.Equal(TimeSpan.FromHours(13).Ticks, reversed.FromTime);
			Assert.Equal(TimeSpan.FromHours(4).Ticks, reversed.Duration);
			var clamped = new WorkTime(TimeSpan.FromHours(-2), TimeSpan.FromHours(30));
			Assert.Equal(0, clamped.FromTime);
			Assert.Equal(TimeSpan.TicksPerDay, clamped.ToTime);
			// A zero-length 9 to 9 span starts at 8h, covering 8.5h but not 9h.
			var empty = new WorkTime(9, 9);
			Assert.Equal(TimeSpan.FromHours(8).Ticks, empty.FromTime);
			Assert.True(empty.Includes(TimeSpan.FromHours(8.5)));
			Assert.False(empty.Includes(TimeSpan.FromHours(9)));
		}
	}
}
