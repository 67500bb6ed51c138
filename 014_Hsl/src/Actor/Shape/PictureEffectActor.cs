/*
 * Converts a numeric edit value into a one-entry parameter set for each picture-effect setting and
 * for object rotation. Every class overrides OnGetParameterSet the same way: it creates a set
 * under SetId, stores the value under that class's own key and returns the set. Integer settings
 * go through Convert.ToInt32 and SetUInt with 6, and float settings through SetFloat with 10.
 * Transparency is the only value scaled, divided by 100. No actor reads current state or applies a
 * range here.
 */
using System;
using Talretec.Controls;
using Hsl.Actor;

namespace Hsl.Actor.Shape
{
    class PictureEffectTransparencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// Scales a percentage to a fraction, so 50 becomes 0.5 and 100 becomes 1.0. The division
        /// happens in double before the value is narrowed to float.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetFloat(40962, 10, Convert.ToSingle(value/100));
            return set;
        }
    }

    class PictureEffectMarkerSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer and sends halves to the even neighbour, so
        /// 2.5 gives 2 and 3.5 gives 4. A value outside the Int32 range throws OverflowException
        /// before the entry is written.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40963, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectPaintBrushSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// Brush size follows the same rounding, so 12.6 is stored as 13 under key 40964.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40964, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectIntensityActor : HslNumberEditableActor
    {
        /// <summary>
        /// Negative input is rounded before SetUInt receives it, so -2.4 becomes -2.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40965, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectFrequencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// Frequency rounds like the others, so 4.5 is stored as 4 and 5.5 as 6.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40966, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectRadiusActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40967, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectBlurActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40967, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectPatchWorkBlurActor : HslNumberEditableActor
    {
        /// <summary>
        /// Patch-work blur and grid size use neighbouring keys 40969 and 40968, and each set
        /// carries only its own entry.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40969, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectPatchWorkGridSizeActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40968, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectFilmGrainSizeActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40970, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectScalingActor : HslNumberEditableActor
    {
        /// <summary>
        /// Scaling is rounded rather than kept as a fraction, so 1.4 is sent as 1.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40971, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectDetailActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40972, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectSmoothnessActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40973, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectDistanceActor : HslNumberEditableActor
    {
        /// <summary>
        /// Distance 7.5 rounds to 8, the even neighbour.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40974, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectAngleActor : HslNumberEditableActor
    {
        /// <summary>
        /// Passed unrounded as a float, so 22.5 stays 22.5, unlike the integer settings around it.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetFloat(40975, 10, Convert.ToSingle(value));
            return set;
        }
    }

    class PictureEffectPrintOutFrequencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// Like every integer setting here, 99.5 is sent as 100.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40976, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectWaterColorRadiusActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40977, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectBrushSizeActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40978, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectSketchBrushSizeActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40981, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectSoftnessActor : HslNumberEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40982, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class PictureEffectWarmthActor : HslNumberEditableActor
    {
        /// <summary>
        /// Warmth is integral too, so 0.5 becomes 0.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40983, 6, Convert.ToInt32(value));
            return set;
        }
    }

    class ObjectRotationActor : HslNumberEditableActor
    {
        /// <summary>
        /// Stored as an unscaled float, so 90.5 is sent as 90.5.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetFloat(40967, 10, Convert.ToSingle(value));
            return set;
        }
    }
}
