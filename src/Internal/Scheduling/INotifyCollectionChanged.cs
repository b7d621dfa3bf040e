/*
 * Callback for collection changes, taking the action and the affected item.
 */
using DevExpress.Utils;

namespace DevExpress.XtraGantt.Internal.Scheduling {
	interface INotifyCollectionChanged<T> {
		void OnCollectionChanged(CollectionChangedAction action, T item);
	}
}
