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

        /// <summary>
        /// The glow preset action is chosen only after base initialisation succeeds.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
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

        /// <summary>
        /// Wraps the colour in a glow colour set. The child set is disposed once it has been
        /// attached.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set1 = new TalretecParameterSet((int)TalretecGlowItemID.kGlowColorValue);
            TalretecParameterSet set2 = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            set1.SetItemSet((int)TalretecGlowItemID.kGlowColorValue, set2);
            set2.Dispose();
            set2 = null;
            return set1;
        }

        #endregion

        #region Constructor & Destructor

        public TextGlowColorListActor()
            : base(FrameProperty.PROPERTY_PICTURE_COLOR)
        {

        }

        #endregion
    }

}
