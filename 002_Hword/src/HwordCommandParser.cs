/*
 * Declares a sealed class with a single parameterless constructor that does nothing; it has no
 * fields and keeps no state.
 */
using static Talretec.Controls.Framework;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using HwordAppModule;

namespace Hword
{
    public sealed class HwordCommandParser
    {
        public HwordCommandParser()
        {
            
        }
    }
}
