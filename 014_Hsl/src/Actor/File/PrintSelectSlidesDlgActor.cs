/*
 * Reuses PrintDlgActor unchanged, including its converter, handlers and first-time OnInit setup.
 */
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class PrintSelectSlidesDlgActor : PrintDlgActor
    {
    }
}
