using Talretec.Controls.ExtendedData;
using Talretec.Controls.Framework;
using Talretec.Controls.Manager;
using Talretec.Controls.Properties;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Manager;
using Talretec.Office.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using StringPlanet;
using Talretec.Controls;
using Talretec.Foundation.UI.Widgets;
using Hwp.Core;
using HwordAppModule;

namespace Hword
{
    /// <summary>
    /// Holds no state or members; it only provides a public parameterless constructor.
    /// </summary>
    public sealed class HwordCommandParser
    {
        public HwordCommandParser()
        {
            
        }
    }
}
