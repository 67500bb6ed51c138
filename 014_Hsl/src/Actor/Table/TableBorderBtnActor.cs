/*
 * Adds nothing to TableZoneHeaderActor, whose id-to-border-style mapping drives this actor.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl.Dlg;
using TalretecParameterSetModule;
using Hsl;
using TalretecOfficeModule;

namespace Hsl.Actor.Table
{
    class TableBorderBtnActor : Hsl.Actor.Table.TableZoneHeaderActor
	{
    }
}
