using System;
using System.Collections.Generic;

namespace BriroLin
{
    /// <summary>
    /// The item that was added to or removed from an EventableCollection.
    /// </summary>
    public class ItemEvent<T> : EventArgs
    {
        private T item;

        public ItemEvent(T item)
        {
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }

    /// <summary>
    /// A list that tells when an item is added or removed; Clear and RemoveAt tell of each item
    /// they remove.
    /// </summary>
    public class EventableCollection<T>
    {
        protected List<T> List = new List<T>();

        public event EventHandler<ItemEvent<T>> ItemAdded;
        public event EventHandler<ItemEvent<T>> ItemRemoved;

        public int Count
        {
            get { return List.Count; }
        }

        public virtual T this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public void Add(T item)
        {
            List.Add(item);
            if (ItemAdded != null)
                ItemAdded(this, new ItemEvent<T>(item));
        }

        public void RemoveAt(int index)
        {
            T item = List[index];
            List.RemoveAt(index);
            if (ItemRemoved != null)
                ItemRemoved(this, new ItemEvent<T>(item));
        }

        public void Clear()
        {
            while (List.Count > 0)
                RemoveAt(List.Count - 1);
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }
    }
}
