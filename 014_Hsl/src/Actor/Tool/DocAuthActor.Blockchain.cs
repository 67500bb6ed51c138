/*
 * Declares an actor with no members; HslActor supplies everything.
 */
using System.IO.Packaging;

using Talretec.Controls;
using TalretecParameterSetModule;
using Hsl.Dlg;

namespace Hsl.Actor.Tool
{
	class DocAuthBlockchainActor : HslActor
	{
    }
}
