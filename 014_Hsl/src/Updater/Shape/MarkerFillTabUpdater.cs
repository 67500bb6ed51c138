/*
 * Drives the marker fill tab widgets from the marker parameter set, parameter type 68, which is
 * fetched through the current frame's UI helper. Most updaters walk from that set into item 40965
 * and then into item 40962, the nested set they treat as the brush. MarkerFillTabUpdater turns
 * that nested set into a brush type number, the brush updaters hand it to their base classes, and
 * the two list updaters work out which entry is selected. Failed lookups return -1 or null, and
 * every early exit disposes the sets opened so far, innermost first.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class MarkerFillTabUpdater : FillTabUpdater
    {
        /// <summary>
        /// When true, GetBrushType first looks at item 40963 of the marker set and reports 6 if it
        /// holds 1. The field is protected, so a derived class can clear it to skip that shortcut
        /// and always read the nested brush set.
        /// </summary>
        protected bool isBrush = true;
        /// <summary>
        /// Resolves the frame, the UI helper and the marker set in turn, returning -1 as soon as
        /// one is null. It then either takes the item 40963 shortcut or reads the type stored in
        /// the nested brush set.
        /// </summary>
        protected override int GetBrushType()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // The marker set is requested with -1 for both trailing arguments, the same form every
            // marker lookup in this document uses.
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return -1;
            }

            // If isBrush is false, or item 40963 exists but holds anything other than 1, the
            // marker set stays open and control falls through to the nested brush lookup.
            if (isBrush && parametermarkerset.ItemExist(40963))
            {
                if (parametermarkerset.GetInt(40963) == 1)
                {
                    parametermarkerset.Dispose();
                    parametermarkerset = null;
                    return 6;
                }
            }

            // From here each level is checked with ItemExist before GetItemSet, and the returned
            // set is also checked for null, because either step can fail independently.
            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return -1;
            }

            // lineitemset is the set under item 40965, and it must be disposed along with the
            // marker set on every later exit.
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return -1;
            }
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return -1;
            }
            // brushset is read from key 40962 and is then queried for an int under that same key
            // 40962.
            TalretecParameterSet brushset = lineitemset.GetItemSet(40962);
            if (brushset == null)
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return -1;
            }
            // Without an int at 40962 there is no type to report, so all three open sets are
            // disposed and -1 is returned.
            if (!brushset.ItemExist(40962))
            {
                brushset.Dispose();
                brushset = null;
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return -1;
            }
            int type = brushset.GetInt(40962);
            #region 统一
            // Values 3 and 4 trade places before returning, and any other value passes through
            // unchanged. A stored 3 comes back as 4, a stored 4 as 3, and a stored 5 as 5.
            if (type == 3)
            {
                type = 4;
            }
            else if (type == 4)
            {
                type = 3;
            }
            #endregion
            // The type is an int copied out before disposal, so all three sets can be released
            // here, innermost first.
            brushset.Dispose();
            brushset = null;
            lineitemset.Dispose();
            lineitemset = null;
            parametermarkerset.Dispose();
            parametermarkerset = null;
            return type;  
        }
    }

    class MarkerSolidBrushUpdater : SolidBrushUpdater
    {
        /// <summary>
        /// Hands SolidBrushUpdater the set under item 40962 of item 40965 of the marker set. It
        /// returns null when the frame, the helper, the marker set or either item is absent.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return null;
            }

            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            // Unlike GetBrushType, this lookup does not check the inner set for null and does not
            // require any item inside it; whatever GetItemSet returns is passed on.
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet parameterset = lineitemset.GetItemSet(40962);

            // The two enclosing sets are disposed before returning but the inner set is not, so
            // releasing it is left to the caller.
            lineitemset.Dispose();
            lineitemset = null;
            parametermarkerset.Dispose();
            parametermarkerset = null;
            return parameterset; 
        }

    }

    class MarkerFillColorUpdater : SolidBrushUpdater
    {
        /// <summary>
        /// Repeats the lookup and disposal steps of MarkerSolidBrushUpdater step for step. Only the
        /// class name differs, and both classes feed SolidBrushUpdater.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return null;
            }

            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet parameterset = lineitemset.GetItemSet(40962);

            lineitemset.Dispose();
            lineitemset = null;
            parametermarkerset.Dispose();
            parametermarkerset = null;
            return parameterset;
        }
    }

    class MarkerFillGradationListUpdater : FillGradationListUpdater
    {
        /// <summary>
        /// Returns the gradient index reported for parameter type 69 only when the gradient's mode
        /// falls in the same group as the list entry named by id. A null id, a null frame or
        /// helper, or a group mismatch gives -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if(id == null)
            {
                return -1;
            }
            HslFrame frame = HslApp.Instance.Current;
            if(frame == null)
            {
                return -1;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return -1;
            }
            KeyValuePair<int, bool> indexandmode = uiHelper.GetGradientBrushIndex((HslAppModule.ParameterType)69);
            // A true mode maps to group 0 and false maps to group 1. For example, a reported key
            // of 3 with value false gives type 1, so an id whose group is 1 yields 3 while an id
            // in group 0 yields -1.
            int type = indexandmode.Value ? 0 : 1;
            int index = indexandmode.Key;
            int nGroupIndex = OnGetGroupIndex(id);
            if(type == nGroupIndex)
            {
                return index;
            }
            return -1;
        }
    }

    class MarkerGradientBrushAngleUpdater : GradientBrushAngleUpdater
    {
        /// <summary>
        /// Uses the same lookup as MarkerSolidBrushUpdater and gives GradientBrushAngleUpdater the
        /// inner brush set, which is not disposed here.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return null;
            }

            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet parameterset = lineitemset.GetItemSet(40962);

            lineitemset.Dispose();
            lineitemset = null;
            parametermarkerset.Dispose();
            parametermarkerset = null;
            return parameterset;
        }
    }

    class MarkerGradientBrushUpdater : GradientBrushUpdater
    {
        /// <summary>
        /// Sets the inherited isTextTab flag to false at construction, before any update runs. This
        /// is the only thing the constructor changes.
        /// </summary>
        public MarkerGradientBrushUpdater()
        {
            isTextTab = false;
        }

        /// <summary>
        /// Walks the same path as MarkerSolidBrushUpdater, but returns the inner brush set only
        /// when it also holds item 40964, and null otherwise.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return null;
            }

            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet parameterset = lineitemset.GetItemSet(40962);
            if (parameterset == null)
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            // A brush set without item 40964 yields null, after the three sets opened so far are
            // disposed innermost first.
            if (!parameterset.ItemExist(40964))
            {
                parameterset.Dispose();
                parameterset = null;
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            return parameterset;
        }
    }

    class MarkerHatchBrushUpdater : HatchBrushUpdater
    {
        /// <summary>
        /// Walks the same path as MarkerGradientBrushUpdater, but requires item 40965 in the inner
        /// brush set, the same key that named the enclosing set at the marker level.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if (parametermarkerset == null)
            {
                return null;
            }

            if (!parametermarkerset.ItemExist(40965))
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet lineitemset = parametermarkerset.GetItemSet(40965);
            if (lineitemset == null)
            {
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            if (!lineitemset.ItemExist(40962))
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            TalretecParameterSet parameterset = lineitemset.GetItemSet(40962);
            if (parameterset == null)
            {
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            // On this failure the three sets opened so far are disposed, innermost first, and null
            // is returned.
            if (!parameterset.ItemExist(40965))
            {
                parameterset.Dispose();
                parameterset = null;
                lineitemset.Dispose();
                lineitemset = null;
                parametermarkerset.Dispose();
                parametermarkerset = null;
                return null;
            }
            return parameterset;
        }
    }

    class MarkerFillHatchListUpdater : FillHatchListUpdater
    {
        /// <summary>
        /// Ignores id and returns the index the UI helper reports for the marker hatch brush, or -1
        /// when there is no frame or helper. Unlike the gradient list, no group matching happens
        /// here.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }
            return uiHelper.GetMarkerHatchBrushIndex();
        }
    }

    /// <summary>
    /// Adds nothing to HatchForegroundColorListUpdater, so it behaves exactly as its base does.
    /// </summary>
    class MarkerHatchForegroundColorListUpdater : HatchForegroundColorListUpdater
    {
    }

    /// <summary>
    /// Likewise adds nothing to HatchBackgroundColorListUpdater.
    /// </summary>
    class MarkerHatchBackgroundColorListUpdater : HatchBackgroundColorListUpdater
    {
    }
}
