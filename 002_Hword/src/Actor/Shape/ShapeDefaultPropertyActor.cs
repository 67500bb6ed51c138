/*
 * Declares an HwordActor subclass with no members; all behaviour is inherited.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class ShapeDefaultPropertyActor : HwordActor
    {
    }
}
