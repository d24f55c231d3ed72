using System;
using System.Collections;
using System.Collections.Generic;

namespace Lib.Base
{
    /// <summary>
    /// A list shared between threads: every call takes the lock on SyncRoot, and enumeration runs
    /// over a copy taken under the lock. Callers lock SyncRoot themselves to keep several calls together.
    /// </summary>
    public class SyncList<T> : IList<T>
    {
        private readonly List<T> _list = new List<T>();
        private readonly object _syncRoot = new object();

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        public int Count
        {
            get { lock (_syncRoot) return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get { lock (_syncRoot) return _list[index]; }
            set { lock (_syncRoot) _list[index] = value; }
        }

        public T Find(Predicate<T> match)
        {
            lock (_syncRoot) return _list.Find(match);
        }

        public void Add(T item)
        {
            lock (_syncRoot) _list.Add(item);
        }

        public void Insert(int index, T item)
        {
            lock (_syncRoot) _list.Insert(index, item);
        }

        public bool Remove(T item)
        {
            lock (_syncRoot) return _list.Remove(item);
        }

        public void RemoveAt(int index)
        {
            lock (_syncRoot) _list.RemoveAt(index);
        }

        public void RemoveRange(int index, int count)
        {
            lock (_syncRoot) _list.RemoveRange(index, count);
        }

        public void Clear()
        {
            lock (_syncRoot) _list.Clear();
        }

        public bool Contains(T item)
        {
            lock (_syncRoot) return _list.Contains(item);
        }

        public int IndexOf(T item)
        {
            lock (_syncRoot) return _list.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_syncRoot) _list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (_syncRoot) copy = new List<T>(_list);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
