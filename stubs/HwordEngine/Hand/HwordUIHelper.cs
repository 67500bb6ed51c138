// Stand-in for the engine's UI helper members whose results the program reads in two forms, the font, its size and its underline at the insertion point, the picture lists' picks, the dash list's pick, the product's entries, the display unit, and the engine's application properties.
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    /// <summary>
    /// The selected entry of a gallery control: its group and item index (-1 when nothing is
    /// selected). Callers read it as a (group, item) pair or as the item index alone.
    /// </summary>
    public struct SelectionIndex
    {
        public SelectionIndex(int group, int item)
        {
            Group = group;
            Item = item;
        }

        public int Group { get; private set; }
        public int Item { get; private set; }

        /// <summary>
        /// The pair's names when it is read as a (group, item) pair.
        /// </summary>
        public int Key
        {
            get { return Group; }
        }

        public int Value
        {
            get { return Item; }
        }

        public static implicit operator KeyValuePair<int, int>(SelectionIndex index)
        {
            return new KeyValuePair<int, int>(index.Group, index.Item);
        }

        public static implicit operator int?(SelectionIndex index)
        {
            return index.Item < 0 ? (int?)null : index.Item;
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// The picture lists by their own actions (saturation, temperature, the pane's recolour) and
        /// the group of the picture preset control (55323) their picks run (PictureActor).
        /// </summary>
        private static readonly Dictionary<int, int> PicturePresetGroups = new Dictionary<int, int> { { 60422, 0 }, { 60424, 1 }, { 60418, 2 } };
        private const int PicturePresetControl = 55323;

        /// <summary>
        /// The selection last stored for the control (SetSelctionIndex), or none; a picture list's is
        /// the preset last picked in its group on the document (OnGroupItemSelected keeps it).
        /// </summary>
        public SelectionIndex GetSelctionIndex(int ctrlId)
        {
            int group;
            object stored = StandInState.Get<object>(this, "SelctionIndex:" + ctrlId);
            if (PicturePresetGroups.TryGetValue(ctrlId, out group) && Frame != null && Frame.GetDocument() != null)
            {
                stored = StandInState.Get<object>(Frame.GetDocument(), HwordFrameWidgetEventHandleHelper.PickKey(PicturePresetControl, group));
            }
            return stored is SelectionIndex index ? index : new SelectionIndex(-1, -1);
        }

        public void SetSelctionIndex(int ctrlId, int group, int item)
        {
            StandInState.Set(this, "SelctionIndex:" + ctrlId, new SelectionIndex(group, item));
        }

        /// <summary>
        /// The dash list's actions (DashStyleListActor): the outline's and the shape's dash style,
        /// run with the UI helper's set for the place picked (item 1), and the shape's empty
        /// outline, its item 0 ("None").
        /// </summary>
        private static readonly int[] DashStyleActions = { HwordActionId.SetOutlineLineDashLineStyle, HwordActionId.SetShapeOutlineLineDashLineStyle };
        private const string DashStyleKey = "DashStyleIndex";

        /// <summary>
        /// The dash list's place that the document keeps (KeepDashStyle), the first ("None") before
        /// a pick; none without a document.
        /// </summary>
        public int GetDashStyleIndex()
        {
            return Frame == null || Frame.GetDocument() == null ? -1 : StandInState.Get<int>(Frame.GetDocument(), DashStyleKey);
        }

        /// <summary>
        /// Keeps the place a dash list's action that ran on the document picked.
        /// </summary>
        internal static void KeepDashStyle(HwordDocProxy doc, int actionId, TalretecParameterSet set)
        {
            if (actionId == HwordActionId.SetActionShapeOutlineLineNull)
            {
                StandInState.Set(doc, DashStyleKey, 0);
            }
            else if (set != null && System.Array.IndexOf(DashStyleActions, actionId) >= 0 && set.ItemExist(1))
            {
                StandInState.Set(doc, DashStyleKey, set.GetInt(1));
            }
        }

        /// <summary>
        /// The Font dialog's action (FontDlg) and its set, whose item 514 is the Latin face, 516
        /// its size in points and 520 the underline.
        /// </summary>
        internal const int FontAction = 60191;
        private const int FontSet = 337;
        private const int LatinFace = 514;
        private const int LatinSize = 516;
        internal const int Underline = 520;
        private const int TwipsPerPoint = 20;

        /// <summary>
        /// The Options dialog's set (ConfigDlg), whose sub-set 1 holds the display unit at item 4.
        /// </summary>
        internal const int OptionsSet = 316;

        /// <summary>
        /// The display unit the Options dialog last set (the engine's numbers: 1 point, 2
        /// millimeter, 3 centimeter, 4 inch, 5 pica, 6 pixel), 0 before it ran: one for the engine.
        /// </summary>
        private static int optionsUnit;

        /// <summary>
        /// The face at the insertion point: the Latin face of the set the document gives the Font
        /// dialog (a new document's Normal font, or the face the dialog last set); empty without a
        /// document.
        /// </summary>
        public string GetCurrentFont()
        {
            TalretecParameterSet font = GetCurrentFontSet();
            return font == null ? string.Empty : font.GetString(LatinFace) ?? string.Empty;
        }

        /// <summary>
        /// The size at the insertion point in twips (the unit FontSizeComboUpdater converts from):
        /// the size of the set the document gives the Font dialog; 0 (no one size) without a
        /// document.
        /// </summary>
        public double GetCurrentFontSize()
        {
            TalretecParameterSet font = GetCurrentFontSet();
            return font == null ? 0 : font.GetFloat(LatinSize) * TwipsPerPoint;
        }

        /// <summary>
        /// The underline at the insertion point: the style of the set the document gives the Font
        /// dialog (item 520, which the underline list, Underline and the Font dialog write).
        /// </summary>
        public UnderLineType GetCurrentUnderlineIndex()
        {
            TalretecParameterSet font = GetCurrentFontSet();
            return font == null ? UnderLineType.None : (UnderLineType)font.GetInt(Underline);
        }

        private TalretecParameterSet GetCurrentFontSet()
        {
            if (Frame == null || Frame.GetDocument() == null)
            {
                return null;
            }
            return DocumentFontSet(Frame.GetDocument());
        }

        /// <summary>
        /// The set the document gives the Font dialog (its action's defaults on the document).
        /// </summary>
        internal static TalretecParameterSet DocumentFontSet(HwordDocProxy doc)
        {
            TalretecParameterSet font = new TalretecParameterSet(FontSet);
            HwordFrameProxy.DocumentAction(FontAction, doc).GetDefault(font);
            return font;
        }

        /// <summary>
        /// The product's long name, version text, product code and patch level, from the running
        /// program's assembly.
        /// </summary>
        public string[] GetProductInfo()
        {
            System.Reflection.Assembly exe = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(HwordUIHelper).Assembly;
            System.Version version = exe.GetName().Version;
            return new[] { "Talretec Hword", version.ToString(), exe.GetName().Name, version.Revision.ToString() };
        }

        /// <summary>
        /// The display unit (boxed, in the engine's numbers): the one the Options dialog last set,
        /// else the program's default unit (the framework engine's DefaultUnit: the unit stored in
        /// the program's settings or its culture's); centimeters without the program's framework or
        /// for a unit the Options dialog doesn't list.
        /// </summary>
        public object GetDefualtUnit()
        {
            if (optionsUnit != 0)
            {
                return optionsUnit;
            }
            Talretec.Controls.Framework framework = HwordAppProxy.Framework;
            switch (framework != null && framework.Engine != null ? framework.Engine.DefaultUnit : Talretec.Controls.UnitType.Centimeter)
            {
                case Talretec.Controls.UnitType.Point: return 1;
                case Talretec.Controls.UnitType.Milimeter: return 2;
                case Talretec.Controls.UnitType.Inch: return 4;
                case Talretec.Controls.UnitType.Pica: return 5;
                case Talretec.Controls.UnitType.Pixel: return 6;
                default: return 3;
            }
        }

        /// <summary>
        /// Keeps the display unit of an Options set that ran (ConfigDlgActor's converter writes it
        /// whenever the dialog had one).
        /// </summary>
        internal static void KeepOptionsUnit(TalretecParameterSet options)
        {
            TalretecParameterSet autoCorrect = options == null ? null : options.GetItemSet(1);
            if (autoCorrect != null && autoCorrect.GetInt(4) >= 1 && autoCorrect.GetInt(4) <= 6)
            {
                optionsUnit = autoCorrect.GetInt(4);
            }
        }
    }

    public partial class CHwordEngineSiteProxy
    {
        /// <summary>
        /// The engine's application properties, one store for every site object: a property the
        /// engine sets (a watermark gallery pick's language) is what the program then reads.
        /// </summary>
        internal static readonly object Properties = new object();

        /// <summary>
        /// A flag property; unset properties read as false.
        /// </summary>
        public void GetProperty(uint id, ref bool value)
        {
            object stored = StandInState.Get<object>(Properties, "Property:" + id);
            if (stored is bool flag)
            {
                value = flag;
            }
            else if (stored is int number)
            {
                value = number != 0;
            }
        }

        /// <summary>
        /// A number property; unset properties keep the caller's value.
        /// </summary>
        public void GetProperty(uint id, ref int value)
        {
            object stored = StandInState.Get<object>(Properties, "Property:" + id);
            if (stored is int number)
            {
                value = number;
            }
            else if (stored is bool flag)
            {
                value = flag ? 1 : 0;
            }
        }
    }
}
