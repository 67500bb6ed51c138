using Talretec.Actors;
using Talretec.Controls;
using AlbumMaker.Dialogs;
using Talretec.IO;
using Talretec.Office.Dlg;
using Talretec.Office.UI;
using Talretec.Util;
using Talretec.Win;
using TalretecParameterSetModule;
using System.IO;
using Talretec.Office.Controls;

namespace Hsl.Actor.File
{
	/// <summary>
	/// Relies on the base Dropbox dialog actor.
	/// </summary>
	class DropboxDlgActor : OpenDropboxDlgActor
	{
	}
}
