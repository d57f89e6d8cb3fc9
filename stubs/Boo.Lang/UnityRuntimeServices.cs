// Stand-in for the UnityScript.Lang runtime: the for-in helpers that compiled UnityScript calls.
using System.Collections;

namespace UnityScript.Lang
{
    public class UnityRuntimeServices
    {
        // The enumerator of a collection (over a list, one that can write back its current item),
        // an enumerator itself, or an empty one.
        public static IEnumerator GetEnumerator(object obj)
        {
            IList list = obj as IList;
            if (list != null && !list.IsReadOnly)
                return new ListUpdateableEnumerator(list);
            IEnumerable enumerable = obj as IEnumerable;
            if (enumerable != null)
                return enumerable.GetEnumerator();
            IEnumerator enumerator = obj as IEnumerator;
            if (enumerator != null)
                return enumerator;
            return new object[0].GetEnumerator();
        }

        // Writes the loop variable back into the list being enumerated; other collections are left as they are.
        public static void Update(IEnumerator e, object newValue)
        {
            ListUpdateableEnumerator listEnumerator = e as ListUpdateableEnumerator;
            if (listEnumerator != null)
                listEnumerator.Update(newValue);
        }

        private class ListUpdateableEnumerator : IEnumerator
        {
            private readonly IList mList;
            private int mIndex = -1;

            public ListUpdateableEnumerator(IList list)
            {
                mList = list;
            }

            public object Current
            {
                get { return mList[mIndex]; }
            }

            public bool MoveNext()
            {
                mIndex++;
                return mIndex < mList.Count;
            }

            public void Reset()
            {
                mIndex = -1;
            }

            public void Update(object newValue)
            {
                if (!Equals(mList[mIndex], newValue))
                    mList[mIndex] = newValue;
            }
        }
    }
}
