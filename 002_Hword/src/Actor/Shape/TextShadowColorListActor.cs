using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextShadowColorListActor : HwordColorPickerActor
    {
        #region Override

        /// <summary>
        /// The shadow preset action is chosen only after base initialisation succeeds, so the base
        /// value is replaced.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                ActionId = (int)TalretecShapeActionSet.kShadowPreset;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Nests the colour under the outer shadow parameters. Only outer shadow colour is written.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set1 = new TalretecParameterSet((int)TalretecShadowBaseItemID.kOuterShadowParam);
            TalretecParameterSet set2 = new TalretecParameterSet((int)TalretecShadowBaseItemID.kOuterShadowParam);
            TalretecParameterSet set3 = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            set1.SetItemSet((int)TalretecShadowBaseItemID.kOuterShadowParam, set2);
            set2.SetItemSet((int)TalretecShadowParamItemID.kColor, set3);
            set3.Dispose();
            set3 = null;
            set2.Dispose();
            set2 = null;
            return set1;
        }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Shares the picture colour property as its source.
        /// </summary>
        public TextShadowColorListActor()
            : base(FrameProperty.PROPERTY_PICTURE_COLOR)
        {

        }

        #endregion
    }

}
