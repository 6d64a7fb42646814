using System;

namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// Tells which item of a collection changed which property.
    /// </summary>
    public class ItemChangedEventArgs<T> : EventArgs
    {
        public ItemChangedEventArgs(T item, string propertyName)
        {
            Item = item;
            PropertyName = propertyName;
        }

        public T Item { get; }

        public string PropertyName { get; }
    }
}
