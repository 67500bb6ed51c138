using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Interface;
using Talretec.Controls.Data;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecControlsExModule;
using Talretec.Office.Util;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Linear text-fill command that adds nothing to the base updater.
    /// </summary>
    class TextFillZoneLinearUpdater : HslUpdater
    {
    }
}
