/*
 * Hides the widget only when the framework reports both the "TalroTo" and "LightSize" options. If
 * either option is absent, IsVisible returns true.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HwordAppModule;
using Hword.Util;

namespace Hword.Updater.Shape
{
    class FillInsertClipartDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        #region public member
        public override bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TalroTo") && widget.Engine.Framework.IsOption("LightSize"))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}
