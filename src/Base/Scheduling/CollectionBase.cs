/*
 * Keeps a list that rejects null items and reports changes to one listener set through
 * SetListener. Public Add, AddRange, Remove and Clear each run a virtual Core method and then a
 * completion hook that calls OnCollectionChanged, so subclasses can change either the storage step
 * or the notification. AddRangeInternal runs the same Core step but raises no notification. Reads
 * through the indexer never throw for a bad index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraGantt.Internal.Scheduling;

namespace DevExpress.XtraGantt.Base.Scheduling {
	public class CollectionBase<T> : IEnumerable<T>, System.Collections.IEnumerable, ICollection<T>, IList<T>, ICollection {
		List<T> items = new List<T>(2);
		/// <summary>
		/// The single receiver of change notifications; while it is null, changes are made
		/// silently.
		/// </summary>
		INotifyCollectionChanged<T> listener;
		protected List<T> InnerList { get { return items; } }
		public CollectionBase() {
		}
		public T this[int index] {
			get {
				// A negative index or one past the end returns default(T) instead of throwing,
				// e.g. index 5 on a three-item list of a reference type gives null.
				if(items.Count <= index || index < 0)
					return default(T);
				return items[index];
			}
		}
		public int Count {
			get { return items.Count; }
		}
		public bool Add(T item) {
			// When CheckItem rejects the item, nothing is stored and no notification is raised.
			if(!AddCore(item)) {
				return false;
			}
			OnAddCompleted(item);
			return true;
		}
		protected virtual void OnAddCompleted(T item) {
			OnCollectionChanged(CollectionChangedAction.Add, item);
		}
		protected virtual bool AddCore(T item) {
			if (CheckItem(item)) {
				items.Add(item);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Adds without any notification, so a listener already registered is not told about these
		/// items.
		/// </summary>
		internal void AddRangeInternal(params T[] items) {
			AddRangeCore(items);
		}
		internal void AddRangeInternal(IEnumerable<T> items) {
			AddRangeCore(items);
		}
		/// <summary>
		/// A null sequence is ignored, and items that AddCore rejects are skipped without error.
		/// </summary>
		protected virtual void AddRangeCore(IEnumerable<T> items) {
			if (items == null) return;
			foreach (T item in items) {
				AddCore(item);
			}
		}
		public void AddRange(IEnumerable<T> items) {
			// The whole batch raises a single RangeAdded with default(T) as the item, even when
			// every item was rejected.
			AddRangeCore(items);
			OnCollectionChanged(CollectionChangedAction.RangeAdded, default(T));
		}
		public void AddRange(params T[] items) {
			AddRangeCore(items);
			OnAddRangeCompleted(default(T));
		}
		protected virtual void OnAddRangeCompleted(T item) {
			OnCollectionChanged(CollectionChangedAction.RangeAdded, item);
		}
		public void Clear() {
			ClearCore();
		}
		protected virtual void ClearCore() {
			// Clearing is reported once as RangeRemoved with default(T), not as one Remove per
			// item.
			items.Clear();
			OnClearCompleted(default(T));
		}
		protected virtual void OnClearCompleted(T item) {
			OnCollectionChanged(CollectionChangedAction.RangeRemoved, item);
		}
		public bool Contains(T item) {
			return items.Contains(item);
		}
		public void CopyTo(T[] array, int arrayIndex) {
			items.CopyTo(array, arrayIndex);
		}
		public IEnumerator<T> GetEnumerator() {
			return items.GetEnumerator();
		}
		public int IndexOf(T item) {
			return items.IndexOf(item);
		}
		internal void SetListener(INotifyCollectionChanged<T> listener) {
			this.listener = listener;
		}
		protected virtual void OnCollectionChanged(CollectionChangedAction action, T item) {
			if(listener != null)
				listener.OnCollectionChanged(action, item);
		}
		protected virtual bool CheckItem(T item) {
			// By default only null is rejected; overrides can narrow this further.
			return item != null;
		}
		public bool Remove(T item) {
			// Removes only the first equal item. A missing item gives IndexOf -1, which RemoveCore
			// treats as out of range, so the result is false and nothing is reported.
			return RemoveCore(IndexOf(item));
		}
		protected virtual bool RemoveCore(int index) {
			if (index >= 0 && index < Count) {
				T item = items[index];
				items.RemoveAt(index);
				// The notification runs after removal and carries the removed item.
				OnRemoveCompleted(item);
				return true;
			}
			return false;
		}
		protected virtual void OnRemoveCompleted(T item) {
			OnCollectionChanged(CollectionChangedAction.Remove, item);
		}
		public void RemoveAt(int index) {
			RemoveCore(index);
		}
		bool ICollection<T>.IsReadOnly {
			get { return ((ICollection<T>)items).IsReadOnly; }
		}
		void ICollection<T>.Add(T item) {
			Add(item);
		}
		void IList<T>.Insert(int index, T item) {
		}
		IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return ((System.Collections.IEnumerable)items).GetEnumerator();
		}
		T IList<T>.this[int index] {
			get { return this[index]; } 
			set { } 
		}
		void ICollection.CopyTo(Array array, int index) {
			// Copies one element at a time through Array.SetValue, so it also fills non-generic
			// arrays, starting at index.
			for (int i = 0; i < InnerList.Count; i++)
				array.SetValue(InnerList[i], index++);
		}
		object ICollection.SyncRoot {
			// The collection itself serves as the lock object.
			get { return this; }
		}
		bool ICollection.IsSynchronized {
			get { return false; }
		}
	}
}
