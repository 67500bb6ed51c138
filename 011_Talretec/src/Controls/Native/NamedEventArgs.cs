/*
 * Event arguments that carry only a name and are built through the two Create factories, because
 * the constructor is private. From a RoutedEventArgs the name is taken from its RoutedEvent, any
 * other EventArgs gives a null name, and the string overload stores the given name as is.
 */
using System;
using System.Windows;

namespace Talretec.Controls.Native
{
    public class NamedEventArgs : EventArgs, IDisposable
    {
        private bool disposed = false;
        public string Name { get; set; }

        private NamedEventArgs(string name)
        { this.Name = name; }

        public void Dispose()
        { this.Dispose(true); }

        /// <summary>
        /// Dispose only clears Name; the disposed flag turns every later call into a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) { return; }

            if (disposing)
            {
                this.Name = null;
            }

            this.disposed = true;
        }

        public static NamedEventArgs Create(EventArgs args)
        {
            NamedEventArgs retValue = null;
            // Any args that are not routed, including null, fall to the else branch and get a null
            // Name.
            if (args is RoutedEventArgs)
            {
                retValue = new NamedEventArgs((args as RoutedEventArgs).RoutedEvent.Name);
            }
            else
            {
                retValue = new NamedEventArgs(null);
            }

            return retValue;
        }

        public static NamedEventArgs Create(string name)
        {
            return new NamedEventArgs(name);
        }
    }
}
