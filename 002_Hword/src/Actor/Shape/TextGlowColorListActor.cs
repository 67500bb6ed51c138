/*
 * Applies a glow colour chosen in a colour picker, nested inside a glow set and run under
 * kGlowPreset.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGlowColorListActor : HwordColorPickerActor
    {
        #region Override

        protected override bool OnInit(HwordCommand command)
        {
            // ActionId is replaced only when base initialisation succeeds; a failed init returns
            // false with ActionId untouched.
            if (base.OnInit(command))
            {
                ActionId = (int)TalretecShapeActionSet.kGlowPreset;
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet glowSet = new TalretecParameterSet((int)TalretecGlowItemID.kGlowColorValue);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            // The colour set is attached under kGlowColorValue before it is disposed, and the glow
            // set is returned undisposed.
            glowSet.SetItemSet((int)TalretecGlowItemID.kGlowColorValue, colorSet);
            colorSet.Dispose();
            colorSet = null;
            return glowSet;
        }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// The picker is bound to PROPERTY_PICTURE_COLOR, the same property
        /// TextShadowColorListActor uses.
        /// </summary>
        public TextGlowColorListActor()
            : base(FrameProperty.PROPERTY_PICTURE_COLOR)
        {

        }

        #endregion
    }

}
