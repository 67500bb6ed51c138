using System.Windows;

using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using Talretec.Office.ShowApp;
using Talretec.Office.UI;
using Talretec.Office.Util;
using Talretec.Core;
using Talretec.Controls;
using Talretec.Controls.Ribbons;
using Talretec.Controls.Views;
using Talretec.Controls.Docking;
using Hsl.Define;
using Hsl.ViewModel;
using Hsl.Dlg;

namespace Hsl.Actor.File
{
    /// <summary>
    /// Declares no members of its own; all behaviour comes from HslActor.
    /// </summary>
    class NewActor : HslActor
    {
    }
}
