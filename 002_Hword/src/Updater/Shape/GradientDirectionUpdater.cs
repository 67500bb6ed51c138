using Talretec.Controls.Controller;
using Talretec.Controls.Memento;
using Talretec.Controls.Memento.Caretaker;
using Talretec.Runtime;
using System.CodeDom;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Widgets.Native;

using Hword.Util;
using HwordAppModule;
using HwordDefine;
using HwordGlobal;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// Behaves exactly like the gradient preset list. The subclass only gives the direction control
    /// its own updater type.
    /// </summary>
    class GradientDirectionUpdater : FillGradationListUpdater
    {
    }
}
