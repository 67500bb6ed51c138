using System.Collections.Generic;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Carries the colour widgets' values (ColorInfo, ColorScheme) through parameter sets and back.
    /// A colour set holds the kind, the ARGB value or scheme style, the effects, the description
    /// and the scheme it refers to; a scheme set holds one ARGB item per style and the name.
    /// </summary>
    public static class ParameterSetUtil
    {
        // Items of a colour set.
        private const int ColorType = 0;
        private const int ColorArgb = 1;
        private const int ColorSchemeStyleItem = 2;
        private const int ColorEffects = 3;
        private const int ColorDesc = 4;
        private const int ColorSchemeItem = 5;

        // Items of one effect in the effects array.
        private const int EffectType = 0;
        private const int EffectValue = 1;

        // Items of a scheme set besides the one per style, which uses the style's value as id.
        private const int SchemeName = 1000;

        public static TalretecParameterSet ToColorParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set = new TalretecParameterSet();
            if (colorInfo == null)
            {
                return set;
            }

            set.SetUInt(ColorType, (uint)colorInfo.Type);
            if (colorInfo.Type == ColorInfoType.ColorScheme)
            {
                set.SetUInt(ColorSchemeStyleItem, (uint)colorInfo.ColorSchemeStyle);
            }
            else
            {
                set.SetUInt(ColorArgb, ToUInt(colorInfo.ArgbValue));
            }

            if (colorInfo.ColorEffect != null && colorInfo.ColorEffect.Count > 0)
            {
                TalretecParameterArray effects = new TalretecParameterArray(colorInfo.ColorEffect.Count);
                for (int i = 0; i < colorInfo.ColorEffect.Count; ++i)
                {
                    TalretecParameterSet effect = new TalretecParameterSet();
                    effect.SetUInt(EffectType, (uint)colorInfo.ColorEffect[i].Type);
                    effect.SetFloat(EffectValue, colorInfo.ColorEffect[i].Value);
                    effects.SetItemSet(i, effect);
                }
                set.SetItemArray(ColorEffects, effects);
            }

            if (colorInfo.IsDesc())
            {
                set.SetString(ColorDesc, colorInfo.Desc);
            }

            if (colorInfo.ColorSchemeRef != null)
            {
                set.SetItemSet(ColorSchemeItem, ToColorSchemeParameterSet(colorInfo.ColorSchemeRef));
            }

            return set;
        }

        /// <summary>
        /// The colour a set made by ToColorParameterSet holds; null for a null set or one without a
        /// colour.
        /// </summary>
        public static ColorInfo ToColorInfo(this TalretecParameterSet set)
        {
            if (set == null || !set.ItemExist(ColorType))
            {
                return null;
            }

            ColorScheme scheme = set.ItemExist(ColorSchemeItem) ? ToColorScheme(set.GetItemSet(ColorSchemeItem)) : null;

            ColorEffect effect = null;
            TalretecParameterArray effects = set.ItemExist(ColorEffects) ? set.GetItemArray(ColorEffects) : null;
            if (effects != null)
            {
                effect = new ColorEffect();
                for (int i = 0; i < effects.GetCount(); ++i)
                {
                    TalretecParameterSet item = effects.GetItemSet(i);
                    if (item != null)
                    {
                        effect.Add((ColorEffectType)item.GetUInt(EffectType), item.GetFloat(EffectValue));
                    }
                }
            }

            string desc = set.ItemExist(ColorDesc) ? set.GetString(ColorDesc) : null;

            if ((ColorInfoType)set.GetUInt(ColorType) == ColorInfoType.ColorScheme)
            {
                return new ColorInfo((ColorSchemeStyle)set.GetUInt(ColorSchemeStyleItem), scheme, effect, desc);
            }

            return new ColorInfo(ToColor((uint)set.GetUInt(ColorArgb)), scheme, effect, desc);
        }

        public static TalretecParameterSet ToColorSchemeParameterSet(this ColorScheme colorScheme)
        {
            TalretecParameterSet set = new TalretecParameterSet();
            if (colorScheme == null)
            {
                return set;
            }

            foreach (KeyValuePair<ColorSchemeStyle, Color> item in colorScheme)
            {
                set.SetUInt((int)item.Key, ToUInt(item.Value));
            }

            if (colorScheme.Name != null)
            {
                set.SetString(SchemeName, colorScheme.Name);
            }

            return set;
        }

        /// <summary>
        /// The scheme a set made by ToColorSchemeParameterSet holds; styles the set lacks are left
        /// out. Null for a null set.
        /// </summary>
        public static ColorScheme ToColorScheme(this TalretecParameterSet set)
        {
            if (set == null)
            {
                return null;
            }

            ColorScheme scheme = new ColorScheme();
            for (ColorSchemeStyle style = ColorSchemeStyle.Dark1; style <= ColorSchemeStyle.FollowedHyperlink; ++style)
            {
                if (set.ItemExist((int)style))
                {
                    scheme.Add(style, ToColor((uint)set.GetUInt((int)style)));
                }
            }

            if (set.ItemExist(SchemeName))
            {
                scheme.Name = set.GetString(SchemeName);
            }

            return scheme;
        }

        /// <summary>
        /// A text brush set with the id <paramref name="setId"/> whose item <paramref name="itemId"/>
        /// is the colour set.
        /// </summary>
        public static TalretecParameterSet ToTextBrushParameterSet(ColorInfo colorInfo, int setId, int itemId)
        {
            TalretecParameterSet brush = new TalretecParameterSet(setId);
            brush.SetItemSet(itemId, ToColorParameterSet(colorInfo));
            return brush;
        }

        /// <summary>
        /// The colour set in item <paramref name="itemId"/> of a text brush set, or null when the
        /// brush has none.
        /// </summary>
        public static TalretecParameterSet GetColorFromTextBrush(TalretecParameterSet brushSet, int itemId)
        {
            if (brushSet == null || !brushSet.ItemExist(itemId))
            {
                return null;
            }

            return brushSet.GetItemSet(itemId);
        }

        private static uint ToUInt(Color color)
        {
            return ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
        }

        private static Color ToColor(uint argb)
        {
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
