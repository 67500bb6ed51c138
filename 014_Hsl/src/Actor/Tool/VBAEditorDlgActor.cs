using Talretec.Controls;
using Talretec.Controls.Views;

using Talretec.Office.Dlg;
using Hsl.Dlg;
using TalretecParameterSetModule;
using Hsl.Define.HslDef;
using Talretec.Foundation.Interface;
using TalretecAppScriptModule;
using TalretecMCROModule;
using TalretecPackageResolver;
using TalreTecCommandModule;

namespace Hsl.Actor.Tool
{
	class VBAEditorDlgActor : HslActor
	{
    }
}
