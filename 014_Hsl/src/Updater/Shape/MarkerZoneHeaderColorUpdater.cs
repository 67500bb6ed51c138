/*
 * Computes zone header colors for marker fill and marker outline. It walks nested parameter sets
 * below the marker set, type 68, down to a color set and converts that set with
 * ParameterSetUtil.ToColorInfo. The shared base fetches the marker set. Each derived GetColorInfo
 * checks every key with ItemExist, reads the child set and checks it for null. On any failure it
 * disposes all sets opened so far, innermost first, before returning null. On success the color is
 * converted before any set is released.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Adds one helper shared by both marker header color updaters, while keeping
    /// ZoneHeaderColorBaseUpdater's behavior.
    /// </summary>
    class MarkerHeaderColorBaseUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// Returns the marker set from the current frame's UI helper, or null when no frame or
        /// helper exists. The set is not disposed here, and both derived classes dispose it on
        /// every path that receives it.
        /// </summary>
        protected TalretecParameterSet GetParameterMarkerSet()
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
            return uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
        }
    }

    class MarkerFillZoneHeaderColorUpdater : MarkerHeaderColorBaseUpdater
    {
        /// <summary>
        /// Follows item 40965, then 40962, then 40963, then 40962 again, and converts that last
        /// set. The two 40962 lookups happen at different depths.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            // A null marker set means nothing has been opened yet, so null is returned without any
            // disposal.
            TalretecParameterSet parameterMarkerSet = GetParameterMarkerSet();
            if (parameterMarkerSet == null)
            {
                return null;
            }

            if (!parameterMarkerSet.ItemExist(40965))
            {
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // lineset is the set under item 40965, the same first step the marker fill tab
            // updaters take.
            TalretecParameterSet lineset = parameterMarkerSet.GetItemSet(40965);
            if (lineset == null)
            {
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            if (!lineset.ItemExist(40962))
            {
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // brushset comes from key 40962 of lineset. A null result, even with the key present,
            // still returns null after the two outer sets are disposed.
            TalretecParameterSet brushset = lineset.GetItemSet(40962);
            if (brushset == null)
            {
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            if (!brushset.ItemExist(40963))
            {
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // solidbrushset is the set under item 40963 of the brush set. From here three sets are
            // open, and each failure disposes all of them.
            TalretecParameterSet solidbrushset = brushset.GetItemSet(40963);
            if (solidbrushset == null)
            {
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            if(!solidbrushset.ItemExist(40962))
            {
                solidbrushset.Dispose();
                solidbrushset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // colorset is the deepest set, read from key 40962. If it is null, the four enclosing
            // sets are disposed and null is returned.
            TalretecParameterSet colorset = solidbrushset.GetItemSet(40962);
            if (colorset == null)
            {
                solidbrushset.Dispose();
                solidbrushset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            // Conversion happens before disposal so colorset's parent is still alive. colorset
            // itself is disposed first.
            ColorInfo colorInfo = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(colorset);
            // The remaining four sets follow colorset from the inside out, so only the ColorInfo
            // survives the method.
            colorset.Dispose();
            colorset = null;
            solidbrushset.Dispose();
            solidbrushset = null;
            brushset.Dispose();
            brushset = null;
            lineset.Dispose();
            lineset = null;
            parameterMarkerSet.Dispose();
            parameterMarkerSet = null;
            return colorInfo;
        }
    }

    class MarkerOutlineZoneHeaderColorUpdater : MarkerHeaderColorBaseUpdater
    {
        /// <summary>
        /// Follows item 40965, then 40963, 40971, 40963 and 40962. The outline path therefore goes
        /// one level deeper than the fill path, through the set under 40971.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            TalretecParameterSet parameterMarkerSet = GetParameterMarkerSet();
            if (parameterMarkerSet == null)
            {
                return null;
            }

            if (!parameterMarkerSet.ItemExist(40965))
            {
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            TalretecParameterSet lineset = parameterMarkerSet.GetItemSet(40965);
            if (lineset == null)
            {
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            // The outline branch leaves lineset through key 40963, where the fill branch uses
            // 40962.
            if(!lineset.ItemExist(40963))
            {
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            TalretecParameterSet brushset = lineset.GetItemSet(40963);
            if (brushset == null)
            {
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            // penset is the set under item 40971 of brushset. Once it is open there are four open
            // sets, and every failure path disposes all of them innermost first.
            if(!brushset.ItemExist(40971))
            {
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            TalretecParameterSet penset = brushset.GetItemSet(40971);
            if(penset == null)
            {
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            if(!penset.ItemExist(40963))
            {
                penset.Dispose();
                penset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // solidbrushset is reached through key 40963 of penset, repeating the key used one
            // level up at lineset.
            TalretecParameterSet solidbrushset = penset.GetItemSet(40963);
            if (solidbrushset == null)
            {
                penset.Dispose();
                penset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            if(!solidbrushset.ItemExist(40962))
            {
                solidbrushset.Dispose();
                solidbrushset = null;
                penset.Dispose();
                penset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }
            // colorset comes from key 40962. A null result disposes the five enclosing sets and
            // returns null.
            TalretecParameterSet colorset = solidbrushset.GetItemSet(40962);
            if (colorset == null)
            {
                solidbrushset.Dispose();
                solidbrushset = null;
                penset.Dispose();
                penset = null;
                brushset.Dispose();
                brushset = null;
                lineset.Dispose();
                lineset = null;
                parameterMarkerSet.Dispose();
                parameterMarkerSet = null;
                return null;
            }

            // The color is converted while all six sets are still open, and then every set is
            // disposed from colorset outward.
            ColorInfo colorInfo = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(colorset);
            colorset.Dispose();
            colorset = null;
            solidbrushset.Dispose();
            solidbrushset = null;
            penset.Dispose();
            penset = null;
            brushset.Dispose();
            brushset = null;
            lineset.Dispose();
            lineset = null;
            parameterMarkerSet.Dispose();
            parameterMarkerSet = null;
            return colorInfo;
        }
    }
}
