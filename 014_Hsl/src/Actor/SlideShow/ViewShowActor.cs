using Hsl.Define.HslDef;
using Talretec.Foundation.Interface;
using TalretecGOObjectModule;
using TalretecLocalePackage;
using HslAppModule;
using Talretec.Controls;
using TalretecOfficeModule;

namespace Hsl.Actor.SlideShow
{
    /// <summary>
    /// Adds no members; all behavior comes from HslActor.
    /// </summary>
    class ViewShowActor : Hsl.Actor.HslActor
    {
    }
}
