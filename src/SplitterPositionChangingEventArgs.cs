/*
 * Event data for a splitter move that handlers can cancel, carrying the positions before and after
 * the move.
 */
using System.ComponentModel;

namespace DevExpress.XtraGantt {
	public class SplitterPositionChangingEventArgs : CancelEventArgs {
		/// <summary>
		/// Cancel starts as false.
		/// </summary>
		public SplitterPositionChangingEventArgs(int oldValue, int newValue) : this(oldValue, newValue, false) { }
		public SplitterPositionChangingEventArgs(int oldValue, int newValue, bool cancel) : base(cancel) {
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}
		public int OldValue { get; private set; }
		public int NewValue { get; private set; }
	}
}
