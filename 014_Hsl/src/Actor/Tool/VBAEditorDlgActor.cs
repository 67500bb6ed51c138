using Talretec.Controls;
using Talretec.Controls.Views;

using Talretec.Office.Dlg;
using Hsl.Dlg;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Tool
{
	class VBAEditorDlgActor : HslActor
	{
    }
}
