/*
 * Color picker updater for the table fill. The base receives BgFill and GetParameterType returns
 * BgFill, so its behavior comes from HwordColorPickerUpdater with that type.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Table
{
	class TableFillColorListUpdater : HwordColorPickerUpdater
	{
		public TableFillColorListUpdater() : base(HwordAppModule.ParameterType.BgFill)
        {
        }

		protected override HwordAppModule.ParameterType GetParameterType()
		{
            return HwordAppModule.ParameterType.BgFill;
		}
	}
}
