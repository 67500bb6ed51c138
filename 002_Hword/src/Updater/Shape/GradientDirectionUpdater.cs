/*
 * Reuses the gradient preset list behavior unchanged and adds no members of its own.
 */
using System.CodeDom;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using Hword.Util;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class GradientDirectionUpdater : FillGradationListUpdater
    {
    }
}
