/*
 * Adds no members, so it behaves exactly as a plain HslActor.
 */
using Talretec.Controls;
using Talretec.Util;
using TalretecParameterSetModule;
using System.IO;

namespace Hsl.Actor.File
{
    class SendMailFileDlgActor : HslActor
    {
    }
}
