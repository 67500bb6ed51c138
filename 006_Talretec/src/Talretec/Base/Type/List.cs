using System;

namespace Talretec.Base.Type
{
    /// <summary>
    /// The model's list: a generic list built through Create that disposes the disposable items it
    /// holds when it is disposed.
    /// </summary>
    public sealed class List<T> : System.Collections.Generic.List<T>, IDisposable
    {
        private List() { }

        public static List<T> Create()
        {
            return new List<T>();
        }

        /// <summary>
        /// Disposes every item that is IDisposable, then empties the list.
        /// </summary>
        public void Dispose()
        {
            foreach (T item in this)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            Clear();
        }
    }
}
