using Talretec.Controls;
using Talretec.IO;
using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecParameterSetModule;
using System.IO;
using Talretec.Office.Controls;
using Talretec.Office.UI;

namespace Hsl.Actor.File
{
	/// <summary>
	/// Relies on the base Dropbox dialog actor.
	/// </summary>
	class DropboxDlgActor : OpenDropboxDlgActor
	{
	}
}
