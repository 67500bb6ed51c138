// Stand-in for the engine's frame: runs actions through TalretecAction (the last executed set is kept per action and document, over the action's defaults; a style add adds the document's style; a watermark gallery pick sets the document's watermark; Options sets the display unit, hyphenation the document's), keeps the frame's document, window handle and recent paths in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordFrameProxy : IDisposable
    {
        /// <summary>
        /// The Hyphenation dialog's set, whose item 512 is automatic hyphenation (Hyphenation None
        /// and Auto write it too).
        /// </summary>
        private const int HyphenationSet = 344;

        private readonly Dictionary<int, TalretecAction> actions = new Dictionary<int, TalretecAction>();
        private readonly List<string> registeredPaths = new List<string>();
        private HwordUIHelper uiHelper;
        private HwordDocProxy document;
        private IntPtr windowHandle;

        public IntPtr WindowHandle
        {
            get { return windowHandle; }
        }

        public IList<string> RegisteredPaths
        {
            get { return registeredPaths; }
        }

        public void SetWindowHandle(IntPtr handle)
        {
            windowHandle = handle;
        }

        /// <summary>
        /// Gives the frame its document; the actions kept for another document are let go.
        /// </summary>
        public void SetDocument(HwordDocProxy doc)
        {
            if (doc != document)
            {
                DisposeActions();
            }
            document = doc;
        }

        public HwordDocProxy GetDocument()
        {
            return document;
        }

        public bool IsActiveView()
        {
            return document != null;
        }

        public HwordUIHelper GetUIHelper()
        {
            if (uiHelper == null)
            {
                uiHelper = new HwordUIHelper();
                uiHelper.Frame = this;
            }
            return uiHelper;
        }

        /// <summary>
        /// The action with the parameter set it takes (ActionSets), on the frame's document: the
        /// style-add actions' defaults are the document's current style and running them adds the
        /// style, the style status action gives a style's status, the style properties actions'
        /// defaults are the style they name (or the current one) with its status, and a watermark
        /// gallery pick sets the document's watermark. Any other action's defaults are those a new
        /// document gives its set (ActionDefaults; the columns action's are the document's
        /// columns), over which the last set the action ran with on this document wins.
        /// </summary>
        public TalretecAction CreateAction(int actionId)
        {
            int setId = ActionSets.Of(actionId);
            if (actionId == HwordMarkerProxy.StyleAddAction || actionId == HwordMarkerProxy.DirectStyleAddAction)
            {
                return new TalretecAction(actionId, setId, set => document != null && document.GetMarker().AddStyle(set), set => document != null && document.GetMarker().GetStyleAddDefault(set));
            }
            if (actionId == HwordMarkerProxy.StyleStatusAction)
            {
                return new TalretecAction(actionId, setId, null, set => document != null && document.GetMarker().GetStyleStatus(set));
            }
            if (actionId == HwordMarkerProxy.StylePropertiesAction || actionId == HwordMarkerProxy.StylePropertiesWithNameAction)
            {
                return new TalretecAction(actionId, setId, null, set => document != null && document.GetMarker().GetStylePropertiesDefault(set));
            }
            if (actionId == WaterMarkPickAction)
            {
                return new TalretecAction(actionId, setId, PickWaterMark, null, document);
            }
            // Edit Recipient List opens on the document's recipient list, over a new document's none.
            if (setId == HwordMarkerProxy.RecipientListSet)
            {
                return new TalretecAction(actionId, setId, null, set =>
                {
                    ActionDefaults.Fill(setId, set);
                    return document != null && document.GetMarker().GetRecipientListDefault(set);
                }, document);
            }
            TalretecAction kept = new TalretecAction(actionId, setId, document);
            if (actionId == HwordMarkerProxy.ColumnsAction)
            {
                return new TalretecAction(actionId, setId, kept.Execute, set => document != null && document.GetMarker().GetColumnsDefault(set) && kept.GetDefault(set), document);
            }
            return new TalretecAction(actionId, setId, set => Apply(setId, set) && kept.Execute(set), set =>
            {
                ActionDefaults.Fill(setId, set);
                return kept.GetDefault(set);
            }, document);
        }

        /// <summary>
        /// What a set that runs changes beyond the action's kept set: an Options set the engine's
        /// display unit, a hyphenation set's item 512 the document's automatic hyphenation, a
        /// mail-merge set the document's recipient list (HwordMarkerProxy.ApplyMailMerge).
        /// </summary>
        private bool Apply(int setId, TalretecParameterSet set)
        {
            if (setId == HwordUIHelper.OptionsSet)
            {
                HwordUIHelper.KeepOptionsUnit(set);
            }
            if (setId == HyphenationSet && set != null && set.ItemExist(512) && document != null)
            {
                document.GetMarker().GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet().SetUInt(HwordDocPropertiesSetHandlerProxy.AutoHyphenation, set.GetInt(512));
            }
            if (document != null)
            {
                document.GetMarker().ApplyMailMerge(setId, set);
            }
            return true;
        }

        /// <summary>
        /// Runs the action on the document (a check's action flips its checked state, as
        /// HwordActionManager.DoAction does; the style-add action adds its style); without a
        /// document nothing runs.
        /// </summary>
        public bool ExecuteAction(int actionId, TalretecParameterSet set)
        {
            if (document == null || actionId <= 0)
            {
                return false;
            }
            TalretecAction action;
            if (!actions.TryGetValue(actionId, out action))
            {
                action = CreateAction(actionId);
                actions[actionId] = action;
            }
            bool result = action.Execute(set);
            if (result)
            {
                document.SetModified(true);
                if (HwordActionManager.CheckActions.Contains(actionId))
                {
                    HwordActionManager.Toggle(document, actionId);
                }
            }
            return result;
        }

        public void RegisterFilePath(string path)
        {
            registeredPaths.Remove(path);
            registeredPaths.Insert(0, path);
        }

        public string[] GetFontList()
        {
            List<string> names = new List<string>();
            foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
            {
                names.Add(family.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Today's date in the given format and language (an LCID; 0 or an unknown one gives the
        /// current culture).
        /// </summary>
        public string ConvertDateTimeString(int langCode, string format, bool isAutoUpdate)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                if (langCode > 0)
                {
                    culture = new CultureInfo(langCode);
                }
            }
            catch (CultureNotFoundException)
            {
            }
            return DateTime.Now.ToString(string.IsNullOrEmpty(format) ? "d" : format, culture);
        }

        public bool IsResetOwnerDraw(int actionId, int groupIndex, int itemIndex, int ctrlId)
        {
            return false;
        }

        public int GetPresetItemCount(int actionId)
        {
            return 0;
        }

        public void SplitView(bool isColumn, double ratio)
        {
        }

        public void MergeView(bool isColumn)
        {
        }

        public void UpdateRulerInfo(bool horzRuler, bool vertRuler)
        {
        }

        public void Dispose()
        {
            DisposeActions();
            document = null;
        }

        private void DisposeActions()
        {
            foreach (TalretecAction action in actions.Values)
            {
                action.Dispose();
            }
            actions.Clear();
        }
    }
}
