/*
 * An empty actor class whose behavior comes entirely from HslActor.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

using Hsl.Dlg;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Tool
{
	class VBAEditorDlgActor : HslActor
	{
    }
}
