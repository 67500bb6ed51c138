/*
 * Color button updater for the table fill, configured only by passing the table fill color
 * property to HwordColorButtonUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Table
{
	class TableFillColorUpdater : HwordColorButtonUpdater
	{
		public TableFillColorUpdater()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR)
        {
        }
	}
}
