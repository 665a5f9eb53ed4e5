namespace QuabeLor.Core.Types
{
    /// <summary>
    /// An identifier and its name (rows read as SELECT key AS ID, col AS Name).
    /// </summary>
    public class NamedItem<T>
    {
        public T ID { get; set; }

        public string Name { get; set; }

        public NamedItem()
        {
        }

        public NamedItem(T id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    public class NamedItem : NamedItem<long>
    {
        public NamedItem()
        {
        }

        public NamedItem(long id, string name) : base(id, name)
        {
        }
    }

    /// <summary>
    /// A named item with a selected flag (multiselect lists).
    /// </summary>
    public class NamedItemSelection<K, V> : NamedItem<K>
    {
        public V Value { get; set; }

        public bool Selected { get; set; }

        public NamedItemSelection()
        {
        }

        public NamedItemSelection(K id, string name, bool selected = false) : base(id, name)
        {
            Selected = selected;
        }
    }

    public class NamedItemSelection : NamedItemSelection<long, long>
    {
        public NamedItemSelection()
        {
        }

        public NamedItemSelection(long id, string name, bool selected = false) : base(id, name, selected)
        {
        }
    }
}
