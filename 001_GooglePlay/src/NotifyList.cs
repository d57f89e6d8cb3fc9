namespace CGUnity
{
    public class NotifyList<T>
    {
        public bool Contains(T item) { return default; }
        public void Add(T item) { }
        public void Remove(T item) { }
        public void Clear() { }
    }
}
