using Hsl.Define.HslDef;
using Hsl.Dlg;

using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Framework.Diagnostics;
using Talretec.Framework.OpcExt;
using Talretec.Office;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Resource;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using TalretecAlertModule;
using TalreTecCommandModule;
using TalretecPackageResolver;


namespace Hsl.Actor.Tool
{
	/// <summary>
	/// Adds no members; the dialog flow and parameter handling come from HslDlgActor.
	/// </summary>
	class DocAuthRegisterDlgActor : HslDlgActor
	{
    }
}
