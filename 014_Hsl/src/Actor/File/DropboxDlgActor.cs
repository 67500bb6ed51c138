/*
 * Adds nothing to OpenDropboxDlgActor and runs exactly as that actor does.
 */
using Talretec.Controls;
using Talretec.IO;
using Talretec.Util;
using TalretecParameterSetModule;
using System.IO;

namespace Hsl.Actor.File
{
	class DropboxDlgActor : OpenDropboxDlgActor
	{
	}
}
