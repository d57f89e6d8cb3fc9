using System.Collections.Generic;

namespace CGUnity
{
    /// <summary>
    /// The list of registered notifies of a sender.
    /// </summary>
    public class NotifyList<T>
    {
        private List<T> mList;
        // Removals asked for during a notify (applied when it ends).
        private List<T> mPendingDelList;
        /// <summary>
        /// A flag, not a count: an inner EndNotify also ends the wait of an outer notify.
        /// </summary>
        private bool mLockNotify;

        public NotifyList()
        {
            mList = new List<T>();
            mPendingDelList = new List<T>();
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

        /// <summary>
        /// Adds take effect at once even during a notify. A walk up to Count reaches them in the
        /// same notify.
        /// </summary>
        public void Add(T item)
        {
            mList.Add(item);
        }

        /// <summary>
        /// During a notify the removal waits until EndNotify, so the walk by index misses no one.
        /// </summary>
        public void Remove(T item)
        {
            if (mLockNotify)
                mPendingDelList.Add(item);
            else
                mList.Remove(item);
        }

        public void BeginNotify()
        {
            mLockNotify = true;
        }

        public void EndNotify()
        {
            mLockNotify = false;
            // Each pending item removes one occurrence; an item no longer in the list is ignored.
            for (int i = 0; i < mPendingDelList.Count; i++)
                mList.Remove(mPendingDelList[i]);
            mPendingDelList.Clear();
        }

        /// <summary>
        /// Pending removals are kept; the next EndNotify still applies them.
        /// </summary>
        public void Clear()
        {
            mList.Clear();
        }
    }
}
