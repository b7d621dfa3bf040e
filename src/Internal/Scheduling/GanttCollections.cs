/*
 * Provides two growable array-backed collections for Gantt tasks and dependencies, plus a typed
 * subclass of each. ReadOnlyCollection<T> exposes only read members publicly, while its internal
 * members insert and remove by shifting the following elements, so items always occupy indices 0
 * to Count-1. SimpleDictionary<T> never shifts: removal blanks a slot and records its index, and
 * Add refills the most recently freed slot first, so an index returned by Add stays valid for that
 * item until it is removed. Both grow by doubling, and their indexers return default values
 * instead of throwing for out-of-range reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt.Internal.Scheduling {
    public class ReadOnlyCollection<T> : IEnumerable<T> {
        /// <summary>
        /// Only the first _size slots hold items; the rest is spare capacity.
        /// </summary>
        private T[] _items = new T[0];
        private int _size;

        void EnsureCapacity(int min) {
            if(_items.Length >= min) return;
            // An empty array starts at 4 slots, otherwise the length doubles; e.g. length 8 with
            // min 20 gives 16, which is then raised to 20 below.
            int newCapacity = (_items.Length == 0) ? 4 : _items.Length * 2;
            if((uint)newCapacity > 2146435071) {
                newCapacity = 2146435071;
            }
            if(newCapacity < min) {
                newCapacity = min;
            }
            T[] newItems = new T[newCapacity];
            // Only the used prefix is copied into the new array.
            if(_size > 0) Array.Copy(_items, 0, newItems, 0, _size);
            _items = newItems;
        }
        /// <summary>
        /// Takes the passed array itself as storage without copying, so Count equals its length and
        /// the next Add has to grow.
        /// </summary>
        internal void SetCollection(T[] items){
            _items = items;
            _size = items.Length;
        }
        internal void AddRange(IEnumerable<T> values) {
            InsertRangeCore(_size, values);
        }
        internal void Insert(int index, T value) {
            InsertCore(index, value);
        }
        internal void RemoveAt(int id) {
            RemoveAtCore(id);
        }
        internal void RemoveAt(IList<int> ids) {
            // Removes from the last id backwards, so with ascending ids earlier removals do not
            // shift later targets; e.g. {1, 3} removes 3 first, then 1.
            for(int i = ids.Count - 1; i >= 0; i--)
                RemoveAtCore(ids[i]);
        }
        internal void Add(T value) { 
            AddCore(value);
        }
        public T this[int index] {
            get {
                // Out-of-range reads give default(T) instead of throwing.
                if(index > -1 && index < Count)
                    return _items[index];
                return default(T);
            }
        }
        /// <summary>
        /// No bounds check: an index past Count but within capacity returns a spare slot, and one
        /// past the array length throws IndexOutOfRangeException.
        /// </summary>
        internal T UnsafeGetObject(int index) { 
            return _items[index];
        }
        public int Count { get { return _size; } }
        public bool IsLoaded { get { return Count > 0; } }
        public bool IsReadOnly { get { return true; } }
        public IEnumerator<T> GetEnumerator() {
            for(int i = 0; i < _size; i++)
                yield return _items[i];
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        private void AddCore(T item) {
            if(_size == _items.Length) EnsureCapacity(_size + 1);
            _items[_size++] = item;
        }
        private void InsertRangeCore(int index, IEnumerable<T> collection) {
            if(collection == null)
                return;
            // An index beyond Count is ignored without error; an index equal to Count appends.
            if((uint)index > (uint)_size)
                return;
            ICollection<T> source = collection as ICollection<T>;
            if(source != null) {
                int count = source.Count;
                if(count > 0) {
                    // With a known count the array grows once, the tail moves right by count slots
                    // to open a gap, and the gap is filled.
                    this.EnsureCapacity(_size + count);
                    if(index < _size) {
                        Array.Copy(_items, index, _items, index + count, _size - index);
                    }
                    if(this == source) {
                        Array.Copy(_items, 0, _items, index, index);
                        Array.Copy(_items, index + count, _items, index * 2, _size - index);
                    } else {
                        // The source is first copied into a temporary array, then placed at index.
                        T[] copy = new T[count];
                        source.CopyTo(copy, 0);
                        copy.CopyTo(_items, index);
                    }
                    _size += count;
                }
            } else {
                // Without a known count, items are inserted one at a time, each shifting the tail
                // again.
                foreach(T item in collection) 
                    this.Insert(index++, item);
            }
        }
        private void InsertCore(int index, T item) {
            // An index beyond Count is ignored; equal to Count appends.
            if((uint)index > (uint)_size) return;
            if(_size == _items.Length) this.EnsureCapacity(_size + 1);
            if(index < _size) {
                Array.Copy(_items, index, _items, index + 1, _size - index);
            }
            _items[index] = item;
            _size++;
        }
        private void RemoveAtCore(int index) {
            if((uint)index >= (uint)_size) return;
            _size--;
            if(index < _size) {
                Array.Copy(_items, index + 1, _items, index, _size - index);
            }
            // Clears the vacated last slot so the array keeps no reference to the removed item.
            _items[_size] = default(T);
        }
    }

    public class ReadOnlyTaskCollection : ReadOnlyCollection<GanttControlTask> {
    }

    public class SimpleDictionary<T> : IEnumerable<T> {
        /// <summary>
        /// Slots up to _size include removed entries, which hold default(T).
        /// </summary>
        private T[] _items;
        private int _size;
        /// <summary>
        /// Number of entries in emptyIndexes, kept equal to its Count.
        /// </summary>
        private int _sizeEmptyIndexes;

        public SimpleDictionary()
            : this(0) {
        }
        public SimpleDictionary(int capacity) {
            if(capacity < 0) capacity = 0;
            _items = new T[capacity];
        }
        internal void EnsureCapacity(int min) {
            if(_items.Length >= min) return;
            int newCapacity = (_items.Length == 0) ? 4 : _items.Length * 2;
            if((uint)newCapacity > 2146435071) {
                newCapacity = 2146435071;
            }
            if(newCapacity < min) {
                newCapacity = min;
            }
            T[] newItems = new T[newCapacity];
            if(_size > 0) Array.Copy(_items, 0, newItems, 0, _size);
            _items = newItems;
        }

        public bool Remove(T item) {
            int index = IndexOf(item);
            if(index < 0)
                return false;
            RemoveAt(index);
            return true;
        }
        public int IndexOf(T item) {
            return Array.IndexOf<T>(this._items, item, 0, this._size);
        }
        public void RemoveAt(int id) {
            RemoveAtCore(id);
        }
        List<int> emptyIndexes = new List<int>(10);
        private void RemoveAtCore(int index) {
            if((uint)index >= (uint)_size) 
                return;
            // Count does not shrink: the slot is blanked and its index remembered, so enumeration
            // still yields default(T) there.
            _items[index] = default(T);
            emptyIndexes.Add(index);
            _sizeEmptyIndexes++;
        }
        public int Add(T value) {
            return AddCore(value);
        }
        private int AddCore(T item) {
            int index = _size;
            if(_sizeEmptyIndexes > 0) {
                // Reuses the most recently freed index; e.g. after removing 2 then 5, the next Add
                // returns 5 and the one after returns 2.
                index = emptyIndexes[--_sizeEmptyIndexes];
                emptyIndexes.RemoveAt(_sizeEmptyIndexes);
            } else {
                // With no free slot the item is appended at _size, growing the array first if
                // full.
                if(_size == _items.Length) EnsureCapacity(_size + 1);
                _size++;
            }
            _items[index] = item;
            return index;
        }
        public T this[int index] {
            get {
                if(index > -1 && index < Count)
                    return _items[index];
                return default(T);
            }
        }
        internal T UnsafeGetObject(int index) {
            return _items[index];
        }
        public int Count { get { return _size; } }
        public bool IsLoaded { get { return Count > 0; } }
        public bool IsReadOnly { get { return true; } }
        public void Clear() {
            for(int i = 0; i < _size; i++)
                _items[i] = default(T);
            // Dropping the free list as well makes the next Add return index 0.
            _sizeEmptyIndexes = 0;
            emptyIndexes.Clear();
            _size = 0;
        }
        public IEnumerator<T> GetEnumerator() {
            for(int i = 0; i < _size; i++)
                yield return _items[i];
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public class DependencyCollection : SimpleDictionary<GanttControlDependency> {
        public DependencyCollection()
            : this(0) {
        }
        public DependencyCollection(int capacity)
            : base(capacity){
        }
    }
}
