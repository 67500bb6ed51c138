/*
 * Applies a shadow colour picked in a colour picker under kShadowPreset, nested as outer-shadow
 * parameters, and binds the picker to PROPERTY_PICTURE_COLOR.
 */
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

        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                // ActionId is replaced only after base initialisation succeeds; otherwise false is
                // returned and ActionId is left alone.
                ActionId = (int)TalretecShapeActionSet.kShadowPreset;
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            // The outer and inner sets share the id kOuterShadowParam. The inner set is attached
            // under that id and carries the colour under kColor.
            TalretecParameterSet shadowSet = new TalretecParameterSet((int)TalretecShadowBaseItemID.kOuterShadowParam);
            TalretecParameterSet outerShadowSet = new TalretecParameterSet((int)TalretecShadowBaseItemID.kOuterShadowParam);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            shadowSet.SetItemSet((int)TalretecShadowBaseItemID.kOuterShadowParam, outerShadowSet);
            outerShadowSet.SetItemSet((int)TalretecShadowParamItemID.kColor, colorSet);
            // The colour set and the inner set are disposed only after both attachments, and the
            // outer set is returned undisposed.
            colorSet.Dispose();
            colorSet = null;
            outerShadowSet.Dispose();
            outerShadowSet = null;
            return shadowSet;
        }

        #endregion

        #region Constructor & Destructor

        public TextShadowColorListActor()
            : base(FrameProperty.PROPERTY_PICTURE_COLOR)
        {

        }

        #endregion
    }

}
