using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Interface;
using Talretec.Controls.Data;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecControlsExModule;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Delete-previous command that adds nothing to the base updater.
    /// </summary>
    class DeletePrevUpdater : HslUpdater
    {
    }
}
