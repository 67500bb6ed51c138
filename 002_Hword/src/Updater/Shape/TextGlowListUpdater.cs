/*
 * Owner-drawn text glow gallery of 18 items at 45 by 45. Its highlighted item comes from the UI
 * helper's selection index for text-art glow.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextGlowListUpdater: HwordListOwnerDrawUpdater
    {
        public TextGlowListUpdater()
            : base()
        {
            this.ImageWidth = 45;
            this.ImageHeight = 45;
        }

        protected override int OnGetItemCount(string id)
        {
            return 18;
        }

        protected override void OnInit(Talretec.Controls.Widgets.Widget widget)
        {
            // OnInit sets the command id once, when the widget is initialised.
            this.ActionID = AppModule.UIID.IDCS_DRAGTEXT_GLOW_PARAM;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // Only the Value half of the returned pair is used as the index; the Key is ignored.
            return uiHelper.GetSelctionIndex((int)AppModule.UIID.IDCS_TYPE_HIT_GLOW_TEXTART).Value;
        }
    }
}
