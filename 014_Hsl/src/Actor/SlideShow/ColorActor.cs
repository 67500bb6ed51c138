/*
 * Declares an emphasis-effect actor with no members of its own and a color-picker actor. The
 * picker turns the chosen color into a slide-show color set, packing R, G and B into one integer,
 * and it overrides saving with an empty body.
 */
using System;
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;


namespace Hsl.Actor.SlideShow
{
    class ShowEmpasisEffectActor : HslActor
    {
    }

    class EmphasisColorListActor : HslColorPickerActor
    {
        public EmphasisColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set = new TalretecParameterSet((int)TalretecParameterSetIntType.HST_SLIDESHOWCOLOR);
            // The bytes are R, G, B, 0, so alpha is dropped. On a little-endian machine, R=0x12,
            // G=0x34, B=0x56 gives 0x00563412.
            UInt32 value = BitConverter.ToUInt32(new byte[] { (byte)colorInfo.Argb.R, (byte)colorInfo.Argb.G, (byte)colorInfo.Argb.B, 0 }, 0);
            set.SetInt((uint)HslDef.SetUpShowDlgId.HSL_SET_SHOW_DLG_COLOR, 8, (int)value);
            return set;
        }

        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            //不需要对设置项操作
        }
    }

}
