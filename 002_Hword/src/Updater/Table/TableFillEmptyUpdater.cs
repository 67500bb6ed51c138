/*
 * No-color updater for the table fill, passing BgFill to HwordNoneColorUpdater and adding nothing
 * else.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Table
{
	class TableFillEmptyUpdater : HwordNoneColorUpdater
	{
		public TableFillEmptyUpdater() : base(HwordAppModule.ParameterType.BgFill)
        {
        }
	}
}
