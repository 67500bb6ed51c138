/*
 * Returns the name of a routed event or of a NamedEventArgs, and null for null or any other
 * EventArgs type.
 */
using Talretec.Controls.Native;
using System;
using System.Windows;

namespace Talretec.Util
{
    public sealed class EventUtil
    {
        public static string GetEventName(EventArgs e)
        {
            if (e == null)
            {
                return null;
            }

            if (e is RoutedEventArgs)
            {
                return (e as RoutedEventArgs).RoutedEvent.Name;
            }
            else if (e is NamedEventArgs)
            {
                return (e as NamedEventArgs).Name;
            }

            return null;
        }
    }
}
