/*
 * Declares an actor with no members; all behavior comes from HslActor.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
	class ConfigInternetFolderDlgActor : HslActor
	{
    }
}
