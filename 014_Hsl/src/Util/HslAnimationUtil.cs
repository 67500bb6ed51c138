using System.Collections.Generic;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Util
{
    /// <summary>
    /// Maps an animation's option values to the entries of the animation option lists (the
    /// IDD_AnimationOption* data sources) and names the resources of its directions.
    /// </summary>
    public static class HslAnimationUtil
    {
        /// <summary>Item of the option set telling how text is sent in: 1 as one object, 2 all at once, 3 by paragraph.</summary>
        public const int SequenceItem = 28682;

        /// <summary>Font scale sizes of the font size list, in percent, in list order.</summary>
        private static readonly uint[] FontScales = { 25, 50, 150, 400 };

        /// <summary>Transparency amounts of the percent list, in percent, in list order.</summary>
        private static readonly uint[] Percents = { 25, 50, 75, 100 };

        /// <summary>
        /// The motion path option lists, each by its data source, with the path effects of its
        /// entries in list order, as their actors give them: AnimationOptionPathListActor's line,
        /// arc and turn families (an entry a direction), AnimationOptionShapesListActor's shapes,
        /// AnimationOptionRepeatListActor's repeats.
        /// </summary>
        private static readonly KeyValuePair<string, int[]>[] PathTypeLists =
        {
            new KeyValuePair<string, int[]>("IDD_AnimationOptionPath", new[] { 123, 138, 133, 140 }),
            new KeyValuePair<string, int[]>("IDD_AnimationOptionPath", new[] { 124, 134, 129, 141 }),
            new KeyValuePair<string, int[]>("IDD_AnimationOptionPath", new[] { 122, 125, 139, 127 }),
            new KeyValuePair<string, int[]>("IDD_AnimationOptionShapes", new[] { 18, 13, 21, 19, 24, 25, 17, 22, 20, 16 }),
            new KeyValuePair<string, int[]>("IDD_AnimationOptionRepeat", new[] { 101, 100, 102 }),
        };

        /// <summary>The sequence list's entry (0 as one object, 1 all at once, 2 by paragraph); 0 when unset.</summary>
        public static int GetSquenceSelectIndex(TalretecParameterSet set)
        {
            if (set == null || !set.ItemExist(SequenceItem))
            {
                return 0;
            }
            int value = set.GetUInt(SequenceItem);
            return value >= 1 && value <= 3 ? value - 1 : 0;
        }

        /// <summary>The font size list's entry for the set's scale; -1 for a size that is not listed.</summary>
        public static int GetFontSizeSelectIndex(TalretecParameterSet set)
        {
            int item = (int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle;
            if (set == null || !set.ItemExist(item))
            {
                return -1;
            }
            return System.Array.IndexOf(FontScales, (uint)set.GetUInt(item));
        }

        /// <summary>The percent list's entry for the set's amount; the first entry when it is not listed.</summary>
        public static int GetPropertySelectIndex(TalretecParameterSet set)
        {
            int item = (int)HslAnimationDef.HslPropertyAnimationSub.eProperty;
            if (set == null || !set.ItemExist(item))
            {
                return 0;
            }
            int index = System.Array.IndexOf(Percents, (uint)set.GetUInt(item));
            return index < 0 ? 0 : index;
        }

        /// <summary>The entry of its motion path option list that gives a path effect; -1 for an effect no list gives.</summary>
        public static int GetPathTypeSelectIndex(int optionMainType)
        {
            int index;
            FindPathTypeList(optionMainType, out index);
            return index;
        }

        /// <summary>Name of the data source of the motion path option list that gives a path effect; null for an effect no list gives.</summary>
        public static string GetPathTypeImageString(int optionMainType)
        {
            int index;
            return FindPathTypeList(optionMainType, out index);
        }

        /// <summary>The data source of the list that gives a path effect, with the effect's entry there; null and -1 for none.</summary>
        private static string FindPathTypeList(int optionMainType, out int index)
        {
            foreach (KeyValuePair<string, int[]> pathTypeList in PathTypeLists)
            {
                index = System.Array.IndexOf(pathTypeList.Value, optionMainType);
                if (index >= 0)
                {
                    return pathTypeList.Key;
                }
            }
            index = -1;
            return null;
        }

        /// <summary>
        /// String resource of a direction: "IDS_Animation_Direction_Left"; exits and motion
        /// paths (isReversed) name the way out, "IDS_Animation_Direction_Left_Out".
        /// </summary>
        public static string GetDirectionResourceString(HslAnimationDef.HslDirection direction, bool isReversed)
        {
            return "IDS_Animation_Direction_" + DirectionName(direction) + (isReversed ? "_Out" : string.Empty);
        }

        /// <summary>Image of a direction, named like its string: animation_direction_left(_out).png.</summary>
        public static Talretec.Controls.Image GetDirectionResourceImage(HslAnimationDef.HslDirection direction, bool isReversed)
        {
            string name = "animation_direction_" + DirectionName(direction).ToLowerInvariant() + (isReversed ? "_out" : string.Empty) + ".png";
            return HslApp.ImageManager.GetImage(name);
        }

        private static string DirectionName(HslAnimationDef.HslDirection direction)
        {
            string name = direction.ToString();
            const string prefix = "eAnimationDirection_";
            return name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
        }
    }
}
