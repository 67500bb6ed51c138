// Stand-in for the engine's style table: each document's styles (name and type) kept in memory with its marker, the
// style-add actions that add one, the style status and style properties actions' defaults, and the UI helper's style
// names and style list.
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordMarkerProxy
    {
        /// <summary>
        /// The word processor's style-add action (StyleAddDlg; the stand-in's own number): its set
        /// holds the add flag (512), the name (514) and the style's status set (515).
        /// </summary>
        internal const int StyleAddAction = 60543;

        /// <summary>
        /// The engine's style-add action that the style gallery's Direct Add Style runs itself, with
        /// a set of the same items (134): its defaults and result are the style-add action's.
        /// </summary>
        internal const int DirectStyleAddAction = 54755;

        /// <summary>
        /// The engine's style status action (StylePropertiesDlg.GetStyleStatus): the status of the
        /// style its set names (SID_PI_STYLE_INDEX).
        /// </summary>
        internal const int StyleStatusAction = (int)HwordAppModuleType.HCI_040_201;

        /// <summary>
        /// The style properties actions (StylePropertiesDlg, StylePropertiesWithName; the
        /// stand-in's own numbers): their set holds the style's index (513) and status (515).
        /// </summary>
        internal const int StylePropertiesAction = 60545;
        internal const int StylePropertiesWithNameAction = 60546;

        private const int BuiltInStyleCount = 2;

        /// <summary>
        /// The document's styles by index: a new document has the paragraph style "Normal" and the
        /// character style "Default Paragraph Font" (types 0 paragraph, 1 character, 2 linked).
        /// </summary>
        private readonly List<KeyValuePair<string, int>> styles = new List<KeyValuePair<string, int>>
        {
            new KeyValuePair<string, int>("Normal", 0),
            new KeyValuePair<string, int>("Default Paragraph Font", 1),
        };

        internal int StyleCount
        {
            get { return styles.Count; }
        }

        internal string GetStyleNameAt(int index)
        {
            return index >= 0 && index < styles.Count ? styles[index].Key : string.Empty;
        }

        public int GetStyleType(int index)
        {
            return index >= 0 && index < styles.Count ? styles[index].Value : 0;
        }

        public bool IsCustomStyle(int index)
        {
            return index >= BuiltInStyleCount && index < styles.Count;
        }

        public System.ValueType[] GetStyleListIndex(bool isAll)
        {
            return AllIndexes();
        }

        /// <summary>
        /// The styles a style of the given type can be based on or followed by: all of them.
        /// </summary>
        public System.ValueType[] GetNextStyleListIndex(int styleType)
        {
            return AllIndexes();
        }

        public int GetDefaultRunStyleIndex()
        {
            return 1;
        }

        /// <summary>
        /// The style-add action's defaults: the status of the current paragraph's style (515),
        /// with no base style to take differences from (its 515 is -1).
        /// </summary>
        internal bool GetStyleAddDefault(TalretecParameterSet set)
        {
            using (TalretecParameterSet status = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLE))
            {
                status.SetInt(515, -1);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX, GetCurrentStyleIndex());
                GetStyleStatus(status);
                set.SetItemSet(515, status);
            }
            return true;
        }

        /// <summary>
        /// The status of the style the set names, under what the set already holds: its type, no
        /// base or next style (-1), its font and paragraph properties (empty here: nothing is laid
        /// out), neither protected nor hidden.
        /// </summary>
        internal bool GetStyleStatus(TalretecParameterSet set)
        {
            int index = set.GetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX);
            using (TalretecParameterSet status = new TalretecParameterSet(set.GetSetID()))
            using (TalretecParameterSet font = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES))
            using (TalretecParameterSet para = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES))
            {
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE, GetStyleType(index));
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_STANDARD, -1);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_NEXT_INDEX, -1);
                status.SetItemSet((int)HwordAppModuleType.SID_PS_FONTPROPERTIES, font);
                status.SetItemSet((int)HwordAppModuleType.SID_PS_PARAPROPERTIES, para);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_PROTECT, 0);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_HIDDEN, 0);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_LOCKED, 0);
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_SEMIHIDDEN, 0);
                status.Merge(set);
                status.Clone(set);
            }
            return true;
        }

        /// <summary>
        /// The style properties actions' defaults: the style the set names (513), or else the
        /// current style, and that style's status (515).
        /// </summary>
        internal bool GetStylePropertiesDefault(TalretecParameterSet set)
        {
            int index = set.ItemExist(513) ? set.GetInt(513) : GetCurrentStyleIndex();
            using (TalretecParameterSet status = new TalretecParameterSet((int)HwordAppModuleType.SID_PS_STYLE))
            {
                status.SetInt((int)HwordAppModuleType.SID_PI_STYLE_INDEX, index);
                GetStyleStatus(status);
                set.SetInt(513, index);
                set.SetItemSet(515, status);
            }
            return true;
        }

        /// <summary>
        /// Adds the style the style-add action was run with: its name, and its type from the
        /// status set (a paragraph style when the set names none). False when the set adds none.
        /// </summary>
        internal bool AddStyle(TalretecParameterSet set)
        {
            if (set == null || set.GetInt(512) != 1 || set.GetString(514).Length == 0)
            {
                return false;
            }
            int type = 0;
            TalretecParameterSet status = set.GetItemSet(515);
            if (status != null)
            {
                if (status.ItemExist((int)HwordAppModuleType.SID_PI_STYLE_TYPE))
                {
                    type = status.GetInt((int)HwordAppModuleType.SID_PI_STYLE_TYPE);
                }
                status.Dispose();
            }
            styles.Add(new KeyValuePair<string, int>(set.GetString(514), type));
            return true;
        }

        private System.ValueType[] AllIndexes()
        {
            System.ValueType[] indexes = new System.ValueType[styles.Count];
            for (int i = 0; i < styles.Count; i++)
            {
                indexes[i] = i;
            }
            return indexes;
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// The Styles pane's list (WSStyleList; the stand-in's own number).
        /// </summary>
        private const int StyleListAction = 60669;

        /// <summary>
        /// The frame whose document's styles the helper names.
        /// </summary>
        internal HwordFrameProxy Frame { get; set; }

        private HwordMarkerProxy Marker
        {
            get
            {
                HwordDocProxy doc = Frame == null ? null : Frame.GetDocument();
                return doc == null ? null : doc.GetMarker();
            }
        }

        /// <summary>
        /// A style's name; its aliases are none ("").
        /// </summary>
        public string GetStyleName(int index, bool isAlias, bool isLocale)
        {
            return isAlias || Marker == null ? string.Empty : Marker.GetStyleNameAt(index);
        }

        /// <summary>
        /// The document's style at a place of the style list: the list holds every style in order.
        /// </summary>
        public int GetLocalStyleIndex(int listIndex, bool isPara)
        {
            return Marker != null && listIndex >= 0 && listIndex < Marker.StyleCount ? listIndex : -1;
        }

        public string GetDisplayStyleName(int index, bool isLocale)
        {
            return Marker == null ? string.Empty : Marker.GetStyleNameAt(index);
        }

        /// <summary>
        /// The Styles pane lists the document's styles; other lists hold no engine items.
        /// </summary>
        public int GetItemCount(int actionId, int groupIndex)
        {
            return actionId == StyleListAction && Marker != null ? Marker.StyleCount : 0;
        }

        public string GetItemName(int actionId, int groupIndex, int itemIndex)
        {
            return actionId == StyleListAction && Marker != null ? Marker.GetStyleNameAt(GetLocalStyleIndex(itemIndex, true)) : null;
        }
    }
}
