namespace Hsl.Define
{
    /// <summary>
    /// Definitions of the animation features: the four kinds of animation, the property items of
    /// an animation's parameter set, the effect and option numbers the option lists name, and the
    /// effect galleries of the animation tab. Effect numbers follow the preset numbers of the
    /// presentation file format (entrance and exit share them; emphasis and motion paths have
    /// their own); the galleries list, per kind, the effects shown by default and the image and
    /// string resource of each effect the gallery can show.
    /// </summary>
    public static class HslAnimationDef
    {
        /// <summary>Kinds of animation (the Etc dialogs and their actors).</summary>
        public enum AnimationType
        {
            AnimationTypeNone = 0,
            AnimationTypeAppear = 1,
            AnimationTypeImpose = 2,
            AnimationTypeDisappear = 3,
            AnimationTypeMotion = 4,
        }

        /// <summary>Preset classes of a timing node, on the numbers of the timeline's Hsl.Controls.Widget.HslTimeNodePresetClassType.</summary>
        public enum HslTimeNodePresetClassType
        {
            eTimeNodePresetClassType_Entr = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr,
            eTimeNodePresetClassType_Exit = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit,
            eTimeNodePresetClassType_Emph = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph,
            eTimeNodePresetClassType_Path = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path,
            eTimeNodePresetClassType_Verb = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Verb,
            eTimeNodePresetClassType_Mediacall = Hsl.Controls.Widget.HslTimeNodePresetClassType.eTimeNodePresetClassType_Mediacall,
        }

        /// <summary>
        /// Items of the selected effect's property set (HslFrame.GetSelectShapeAnimationProperty),
        /// on the numbers the effect options button reads them by (28672, 28673, 28676, 28679).
        /// </summary>
        public enum HslAnimationProperty
        {
            /// <summary>The effect's preset number; in the option set, which options the effect has (HslDirectionOption, HslFontScaleOption, …).</summary>
            eAnimationProperty_Option = 0x7000,
            /// <summary>Whether the directions are those of an exit (reversed).</summary>
            eAnimationProperty_DirectionIsExit = 0x7001,
            /// <summary>The nested set with the option's values.</summary>
            eAnimationProperty_ParaSet = 0x7004,
            /// <summary>The effect's preset class (HslTimeNodePresetClassType: 3 a motion path).</summary>
            eAnimationProperty_MainType = 0x7007,
        }

        /// <summary>
        /// Option kinds, at eAnimationProperty_Option of an effect's option set, on the numbers the
        /// effect options button and the option panels read them by: 0 directions, 1 font name, 2
        /// font style, 3 font size, 4 and 5 colours, 6 percent, 8 rotation (the direction panel
        /// shows for 0 and 8).
        /// </summary>
        public enum HslDirectionOption
        {
            eDirection_Option = 0,
            eDirection_RotateOption = 8,
        }

        public enum HslFontScaleOption
        {
            eFONT_SCALE = 3,
        }

        public enum HslPropertyOption
        {
            eProperty_Option = 6,
        }

        public enum HslColorBtnOption
        {
            eCOLOR_BTN = 4,
        }

        public enum HslTwoColorBtnOption
        {
            eColor_TexExpandFade = 5,
        }

        /// <summary>The effects (by number) whose directions show the split pictures: vertical (24) and horizontal (25).</summary>
        public enum HslAnimationOption
        {
            eAnimationOption_SurfaceSplit = 24,
            eAnimationOption_LevelSplit = 25,
        }

        /// <summary>Items of the option sets: the direction at the item the effect options button reads it by (28673).</summary>
        public enum HslDirectionAnimationSub
        {
            eDirection = 0x7001,
        }

        public enum HslRotationAnimationSub
        {
            eRotation = 0x7102,
        }

        public enum HslFontScaleAnimationSub
        {
            eFontScaleStyle = 0x7103,
            eFontScaleStyle_Bold = 0x7104,
            eFontScaleStyle_Italic = 0x7105,
            eFontScaleStyle_Underline = 0x7106,
        }

        public enum HslPropertyAnimationSub
        {
            /// <summary>The amount of a property effect (transparency), in percent.</summary>
            eProperty = 0x7107,
        }

        /// <summary>Directions of an effect (the option list's entries), as direction bits.</summary>
        public enum HslDirection
        {
            eAnimationDirection_None = 0,
            eAnimationDirection_Up = 0x1,
            eAnimationDirection_Right = 0x2,
            eAnimationDirection_Down = 0x4,
            eAnimationDirection_Left = 0x8,
            eAnimationDirection_UpRight = 0x10,
            eAnimationDirection_DownRight = 0x20,
            eAnimationDirection_DownLeft = 0x40,
            eAnimationDirection_UpLeft = 0x80,
            eAnimationDirection_Horizontal = 0x100,
            eAnimationDirection_Vertical = 0x200,
            eAnimationDirection_InToOut = 0x400,
            eAnimationDirection_OutToIn = 0x800,
        }

        /// <summary>Entrance (and exit) effects, by preset number; the Chars* effects animate text by character.</summary>
        public enum HslAnimationEntranceEffect
        {
            eEntrance_Appear = 1,
            eEntrance_FlyIn = 2,
            eEntrance_Blinds = 3,
            eEntrance_Box = 4,
            eEntrance_Checkerboard = 5,
            eEntrance_Circle = 6,
            eEntrance_Diamond = 8,
            eEntrance_Dissolve = 9,
            eEntrance_Fade = 10,
            eEntrance_Plus = 13,
            eEntrance_RandomBars = 14,
            eEntrance_Split = 16,
            eEntrance_Strips = 18,
            eEntrance_Wedge = 20,
            eEntrance_Wheel = 21,
            eEntrance_Wipe = 22,
            eEntrance_Zoom = 23,
            eEntrance_Random = 24,
            eEntrance_Chars = 100,
            eEntrance_CharsBlinds = 103,
            eEntrance_CharsCheckerboard = 105,
            eEntrance_CharsCircle = 106,
            eEntrance_CharsDiamond = 108,
            eEntrance_CharsPlus = 113,
            eEntrance_CharsUncover = 117,
            eEntrance_CharsWheel = 121,
        }

        /// <summary>Emphasis effects, by preset number.</summary>
        public enum HslAnimationEmphasisEffect
        {
            eEmphasis_FillColor = 1,
            eEmphasis_FontColor = 3,
            eEmphasis_GrowShrink = 6,
            eEmphasis_LineColor = 7,
            eEmphasis_Spin = 8,
            eEmphasis_Transparency = 9,
        }

        /// <summary>Repeating emphasis effects.</summary>
        public enum HslAnimationRepeatEffect
        {
            eRepeat_Effect = 0,
            eRepeat_HPulse = 26,
            eRepeat_ColorPulse = 27,
        }

        /// <summary>
        /// Motion paths, by preset number: line, arc and turn are the first of their families of
        /// four, whose other directions AnimationOptionPathListActor gives (123, 138, 133, 140;
        /// 124, 134, 129, 141; 122, 125, 139, 127).
        /// </summary>
        public enum HslMotionPathEffect
        {
            eMotionPath_Line = 123,
            eMotionPath_Arc = 124,
            eMotionPath_Turn = 122,
            eMotionPath_Circle = 4,
            eMotionPath_Custom = 5,
        }

        /// <summary>Pixels per second of the animation timeline: the zoom buttons halve and double it within these bounds (it starts at 2.5).</summary>
        public const double TimeLineSecondsUnitSizeMin = 0.3125;
        public const double TimeLineSecondsUnitSizeMax = 20.0;

        /// <summary>An effect a gallery can show: its number, image resource and caption string resource.</summary>
        public struct AnimationMappingItem
        {
            public AnimationMappingItem(int animationId, string imageFileName, string stringRes)
            {
                AnimationId = animationId;
                ImageFileName = imageFileName;
                StringRes = stringRes;
            }

            public int AnimationId;
            public string ImageFileName;
            public string StringRes;
        }

        private static AnimationMappingItem Item(string group, int id, string name)
        {
            return new AnimationMappingItem(id, string.Format("animation_{0}_{1}.png", group, name.ToLowerInvariant()), string.Format("IDS_Animation_{0}_{1}", group, name));
        }

        // The "no animation" gallery: one entry.
        public static readonly AnimationMappingItem[] s_NoneGroupMappingTable = { Item("none", 0, "None") };
        public static readonly int s_NoneGroupCount = s_NoneGroupMappingTable.Length;
        public static readonly int s_NoneAnimationDefaultListCount = 1;

        // Entrance gallery.
        public static readonly AnimationMappingItem[] s_ApperGroupMappingTable =
        {
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Appear, "Appear"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Fade, "Fade"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_FlyIn, "FlyIn"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Wipe, "Wipe"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Split, "Split"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Wheel, "Wheel"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_RandomBars, "RandomBars"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Zoom, "Zoom"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Blinds, "Blinds"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Box, "Box"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Checkerboard, "Checkerboard"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Circle, "Circle"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Diamond, "Diamond"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Dissolve, "Dissolve"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Plus, "Plus"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Strips, "Strips"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Wedge, "Wedge"),
            Item("appear", (int)HslAnimationEntranceEffect.eEntrance_Random, "Random"),
        };
        public static readonly int s_ApperGroupCount = s_ApperGroupMappingTable.Length;
        public static readonly int[] s_ApperAnimationDefaultList = Ids(s_ApperGroupMappingTable, 8);
        public static readonly int s_ApperAnimationDefaultListCount = s_ApperAnimationDefaultList.Length;

        // Emphasis gallery.
        public static readonly AnimationMappingItem[] s_EmphasisGroupMappingTable =
        {
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_Spin, "Spin"),
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_GrowShrink, "GrowShrink"),
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_Transparency, "Transparency"),
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_FillColor, "FillColor"),
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_LineColor, "LineColor"),
            Item("emphasis", (int)HslAnimationEmphasisEffect.eEmphasis_FontColor, "FontColor"),
            Item("emphasis", (int)HslAnimationRepeatEffect.eRepeat_HPulse, "Pulse"),
            Item("emphasis", (int)HslAnimationRepeatEffect.eRepeat_ColorPulse, "ColorPulse"),
        };
        public static readonly int s_EmphasisGroupCount = s_EmphasisGroupMappingTable.Length;
        public static readonly int[] s_EmphasisAnimationDefaultList = Ids(s_EmphasisGroupMappingTable, 6);
        public static readonly int s_EmphasisAnimationDefaultListCount = s_EmphasisAnimationDefaultList.Length;

        // Exit gallery (the entrance effects played out).
        public static readonly AnimationMappingItem[] s_FinishGroupMappingTable =
        {
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Appear, "Disappear"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Fade, "Fade"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_FlyIn, "FlyOut"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Wipe, "Wipe"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Split, "Split"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Wheel, "Wheel"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_RandomBars, "RandomBars"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Zoom, "Zoom"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Dissolve, "Dissolve"),
            Item("exit", (int)HslAnimationEntranceEffect.eEntrance_Random, "Random"),
        };
        public static readonly int s_FinishGroupCount = s_FinishGroupMappingTable.Length;
        public static readonly int[] s_FinishAnimationDefaultList = Ids(s_FinishGroupMappingTable, 8);
        public static readonly int s_FinishAnimationDefaultListCount = s_FinishAnimationDefaultList.Length;

        // Motion path gallery.
        public static readonly AnimationMappingItem[] s_MovePathGroupMappingTable =
        {
            Item("path", (int)HslMotionPathEffect.eMotionPath_Line, "Line"),
            Item("path", (int)HslMotionPathEffect.eMotionPath_Arc, "Arc"),
            Item("path", (int)HslMotionPathEffect.eMotionPath_Turn, "Turn"),
            Item("path", (int)HslMotionPathEffect.eMotionPath_Circle, "Circle"),
            Item("path", (int)HslMotionPathEffect.eMotionPath_Custom, "Custom"),
        };
        public static readonly int s_MovePathGroupCount = s_MovePathGroupMappingTable.Length;
        public static readonly int[] s_MovePathAnimationDefaultList = Ids(s_MovePathGroupMappingTable, 5);
        public static readonly int s_MovePathAnimationDefaultListCount = s_MovePathAnimationDefaultList.Length;

        /// <summary>The numbers of the first count entries of a gallery: those shown by default.</summary>
        private static int[] Ids(AnimationMappingItem[] table, int count)
        {
            int[] ids = new int[System.Math.Min(count, table.Length)];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = table[i].AnimationId;
            }
            return ids;
        }
    }
}

namespace Hsl.Define
{
    /// <summary>
    /// How an animation's length is given (the effect options dialog's duration and repeat
    /// items): in seconds, until the next key frame, or over one key frame list.
    /// </summary>
    public enum DurationType
    {
        Sec = 0,
        KeyFrameInterval = 1,
        OneKeyFrameList = 2,
    }

    /// <summary>When an animation starts (GetSelectShapeAnimationStartBy): on click, with the previous one, after the previous one.</summary>
    public enum iStartType
    {
        itype_ani_click = (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_CLICK,
        itype_ani_before = (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_WITH,
        itype_ani_after = (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_AFTER,
    }
}
