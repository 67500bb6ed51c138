/*
 * An empty dialog actor whose behavior is all inherited from HslDlgActor.
 */
using Hsl.Dlg;

using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;


namespace Hsl.Actor.Tool
{
	class DocAuthRegisterDlgActor : HslDlgActor
	{
    }
}
