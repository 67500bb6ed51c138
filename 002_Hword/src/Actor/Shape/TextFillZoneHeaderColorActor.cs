/*
 * Adds only an empty constructor; all colour handling is inherited from TextColorActor.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Actor.Format;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextFillZoneHeaderColorActor : TextColorActor
    {
        #region Constructor & Destructor

        public TextFillZoneHeaderColorActor()
        {

        }

        #endregion
    }

}
