using System.Collections.Generic;

namespace CGUnity
{
    /// <summary>
    /// The list of registered notifies of a sender.
    /// </summary>
    public class NotifyList<T>
    {
        private List<T> mList;

        public NotifyList()
        {
            mList = new List<T>();
        }

        public int Count
        {
            get { return mList.Count; }
        }

        public T this[int index]
        {
            get { return mList[index]; }
        }

        public bool Contains(T item)
        {
            return mList.Contains(item);
        }

        public void Add(T item)
        {
            mList.Add(item);
        }

        public void Remove(T item)
        {
            mList.Remove(item);
        }

        public void Clear()
        {
            mList.Clear();
        }
    }
}
