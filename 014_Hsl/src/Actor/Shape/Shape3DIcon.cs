/*
 * Turns slider values for brightness, color temperature, sharpness, saturation and contrast into
 * one-entry parameter sets. Four actors divide by 100 and store a float; color temperature stores
 * a plain int.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
    class PictureBrightnessActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            // 50 becomes 0.5 and -30 becomes -0.3 under key 16386, the same key number
            // WatermarkEffectActor writes.
            set.SetFloat(16386, 10, Convert.ToSingle(value/100));
            
            return set;
        }
    }

    class PictureColorTemperatureActor : HslNumberEditableActor
    {     	
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
             
            // The cast truncates toward zero, so 6499.9 becomes 6499 and -2.7 becomes -2. This
            // differs from the Convert.ToInt32 rounding in the effect actors.
            set.SetInt(40961, 9, (int)value); 
            
            return set;
        }
    }

    class PictureSharpenSoftenActor : HslNumberEditableActor
    {    	
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
             
            // Sharpen/soften and saturation both write a fraction to key 40961, each under its own
            // actor's SetId.
            set.SetFloat(40961, 10, Convert.ToSingle(value/100)); 
            
            return set;
        }
    }

    class PictureColorSaturationActor : HslNumberEditableActor
    {	
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            
            set.SetFloat(40961, 10, Convert.ToSingle(value/100)); 
            
            return set;
        }
    }

    class PictureContrastActor : HslNumberEditableActor
    {   	
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            
            // Contrast uses key 16387 on the same /100 scale, so 50 is sent as 0.5.
            set.SetFloat(16387, 10, Convert.ToSingle(value/100));
            
            return set;
        }
    }
}
