/*
 * Generic EventArgs holding a single value of type T; the implicit conversion lets a raw T be
 * passed wherever these args are expected.
 */
using System;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// item 우클릭 이벤트의 EventArgs를 제공한다.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs
    {
        public T EventData { get; set; }

        public ItemEventArgs(T eventData)
        {
            this.EventData = eventData;
        }

        public static implicit operator ItemEventArgs<T>(T item)
        {
            return new ItemEventArgs<T>(item);
        }
    }
}
