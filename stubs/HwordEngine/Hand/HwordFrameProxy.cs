// Stand-in for the engine's frame: runs actions through TalretecAction (the last executed set is kept per set and document, over the action's defaults; a style add adds the document's style; a watermark gallery pick sets the document's watermark; Find Next selects the next match; a dash list's pick is kept; Options sets the display unit, hyphenation the document's, a zoom the view's zoom (a fit keeps the ratio it computes), a mail-merge set the document's recipient list; document properties count the document's text; Edit Recipient List opens on the recipient list), keeps the frame's document, window handle and recent paths in memory.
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

        /// <summary>
        /// The zoom's set (ZoomDlg, and the zoom list's action): item 512 the fit (HwordViewParameter,
        /// and 4 all pages), 513 the ratio.
        /// </summary>
        private const int ZoomSet = 399;
        private const int ZoomAction = 60678;

        /// <summary>
        /// The view's properties the program reads for its zoom list (HwordDocumentPropID): all
        /// pages fitted, the display mode (the fit) and the zoom rate in per cent.
        /// </summary>
        private const uint AllPageFitActive = 100;
        private const uint DisplayMode = 99;
        private const uint ZoomRate = 101;

        /// <summary>
        /// The document properties' set (DocInfoDlg, DocStatisticsDlg).
        /// </summary>
        private const int DocPropertiesSet = 329;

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
        /// Gives the frame its document (again when its window is activated), whose zoom the view
        /// shows; the actions kept for another document are let go.
        /// </summary>
        public void SetDocument(HwordDocProxy doc)
        {
            if (doc != document)
            {
                DisposeActions();
            }
            document = doc;
            if (doc != null)
            {
                TalretecParameterSet zoom = new TalretecParameterSet(ZoomSet);
                DocumentAction(ZoomAction, doc).GetDefault(zoom);
                ShowZoom(zoom, doc);
            }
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
        /// gallery pick sets the document's watermark, Find Next selects the next match (Replace and
        /// Replace All change the text), Edit Recipient List's defaults are the
        /// document's recipient list. Any other action's defaults are those a new
        /// document gives its set (ActionDefaults; the columns action's are the document's
        /// columns), over which the last set that ran on this document with an action of the same
        /// set wins (the document properties' statistics are counted anew each time).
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
            // Find Next selects the next match, Replace and Replace All change the document's text
            // (FindReplace.CreateFindNext, CreateReplace).
            if (actionId == FindReplace.FindAction)
            {
                return GetFindReplace(null).CreateFindNext();
            }
            if (actionId == FindReplace.ReplaceAction || actionId == FindReplace.ReplaceAllAction)
            {
                return GetFindReplace(null).CreateReplace(actionId);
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
            if (actionId == HwordMarkerProxy.ColumnsAction)
            {
                TalretecAction kept = KeptAction(actionId, document);
                return new TalretecAction(actionId, setId, kept.Execute, set => document != null && document.GetMarker().GetColumnsDefault(set) && kept.GetDefault(set), document);
            }
            return DocumentAction(actionId, document);
        }

        /// <summary>
        /// The action as the document runs it: its defaults are those a new document gives its
        /// set, over which the last set that ran on the document with an action of the same set
        /// wins (the document properties' statistics are counted anew each time); running it keeps
        /// its set and applies what the set changes beyond it.
        /// </summary>
        internal static TalretecAction DocumentAction(int actionId, HwordDocProxy document)
        {
            int setId = ActionSets.Of(actionId);
            TalretecAction kept = KeptAction(actionId, document);
            return new TalretecAction(actionId, setId, set => Apply(setId, set, document) && kept.Execute(set), set =>
            {
                ActionDefaults.Fill(setId, set);
                if (!kept.GetDefault(set))
                {
                    return false;
                }
                if (setId == DocPropertiesSet && document != null)
                {
                    document.FillStatistics(set);
                }
                return true;
            }, document);
        }

        /// <summary>
        /// The action that keeps the last set the action ran with on the document: one set per set
        /// id (kept apart from the action ids), which every action of that set reads and writes;
        /// an action without a set keeps its own.
        /// </summary>
        internal static TalretecAction KeptAction(int actionId, HwordDocProxy document)
        {
            int setId = ActionSets.Of(actionId);
            return new TalretecAction(setId != 0 ? -setId : actionId, setId, document);
        }

        /// <summary>
        /// What a set that runs changes beyond the action's kept set: an Options set the engine's
        /// display unit, a hyphenation set's item 512 the document's automatic hyphenation, a zoom
        /// set the view's zoom, a mail-merge set the document's recipient list
        /// (HwordMarkerProxy.ApplyMailMerge).
        /// </summary>
        private static bool Apply(int setId, TalretecParameterSet set, HwordDocProxy document)
        {
            if (setId == HwordUIHelper.OptionsSet)
            {
                HwordUIHelper.KeepOptionsUnit(set);
            }
            if (setId == HyphenationSet && set != null && set.ItemExist(512) && document != null)
            {
                document.GetMarker().GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet().SetUInt(HwordDocPropertiesSetHandlerProxy.AutoHyphenation, set.GetInt(512));
            }
            if (setId == ZoomSet && set != null)
            {
                ShowZoom(set, document);
            }
            if (document != null)
            {
                document.GetMarker().ApplyMailMerge(setId, set);
            }
            return true;
        }

        /// <summary>
        /// The ratio that fits rows by columns pages (ComputeZoomMultiPage): the pages of one row
        /// share the width that one page fills at 100%.
        /// </summary>
        private static float MultiPageRatio(int rows, int cols)
        {
            return 1f / Math.Max(1, Math.Max(rows, cols));
        }

        /// <summary>
        /// Gives the view the zoom of a zoom set: its fit as the display mode (all pages fitted for
        /// 4) and its ratio as the rate in per cent (100 without one). A fit without its ratio (the
        /// zoom list's) keeps in the set the ratio it computes: 1 for the page, its width or its
        /// text (as ComputeZoomFit… give it), the multi-page ratio for the set's columns (514),
        /// else the document's pages, side by side.
        /// </summary>
        private static void ShowZoom(TalretecParameterSet zoom, HwordDocProxy document)
        {
            int fit = zoom.GetUInt(HwordViewParameter.HWORD_PARAM_ZOOM_TYPE);
            float ratio = zoom.GetFloat(HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO);
            if (fit != 0 && ratio <= 0)
            {
                int pages = zoom.GetUInt(514);
                if (pages == 0 && document != null)
                {
                    pages = document.GetTotalPage();
                }
                ratio = fit == 4 ? MultiPageRatio(1, pages) : 1f;
                zoom.SetFloat(HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO, ratio);
            }
            StandInState.Set(CHwordEngineSiteProxy.Properties, "Property:" + DisplayMode, fit);
            StandInState.Set(CHwordEngineSiteProxy.Properties, "Property:" + AllPageFitActive, fit == 4 ? 1 : 0);
            StandInState.Set(CHwordEngineSiteProxy.Properties, "Property:" + ZoomRate, (int)Math.Round((ratio > 0 ? ratio : 1f) * 100));
        }

        /// <summary>
        /// Runs the action on the document (a check's action flips its checked state, as
        /// HwordActionManager.DoAction does, an underline action sets the Font set's underline, a
        /// dash list's action the document's dash pick; the style-add action adds its style);
        /// without a document nothing runs.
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
                HwordActionManager.KeepFontItem(document, actionId, set);
                HwordUIHelper.KeepDashStyle(document, actionId, set);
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
