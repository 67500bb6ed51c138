/*
 * Reuses PenWidthStyleListActor for tables without adding any members.
 */
using Talretec.Foundation.Interface;
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hsl.Actor.Table
{
    class TablePenWidthStyleListActor : Hsl.Actor.Shape.PenWidthStyleListActor
    {
    }
}
