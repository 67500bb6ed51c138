/*
 * Turns the selected object's arrow width and length into one list position for a size picker, or
 * -1 when the picker should show no selection. OnGetSelectedIndex, called through the
 * HwordSelectEditableUpdater base, skips chart selections, fetches the base-object parameter set,
 * asks the two virtual getters for width and length, combines them with GetArrowSizeIndex and then
 * disposes the set. In this class both getters return -1, so a derived updater has to override
 * them to name the parameter items that hold an arrow's size.
 */
using Hword.Util;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class ArrowSizeUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Lays out the nine sizes row by row, three lengths per width, so the index is width * 3 +
        /// length; width 1 and length 2 gives 5. Any value outside 0 to 2, including the -1 from
        /// the default getters, falls through to -1.
        /// </summary>
        private int GetArrowSizeIndex(int arrowWidth, int arrowLength)
        {
            switch (arrowWidth)
            {
                case 0 :
                    {
                        switch (arrowLength)
                        {
                            case 0:
                                return 0;
                            case 1:
                                return 1;
                            case 2:
                                return 2;                           
                        }
                        break;
                    }
                case 1:
                    {
                        switch (arrowLength)
                        {
                            case 0:
                                return 3;
                            case 1:
                                return 4;
                            case 2:
                                return 5;
                        }
                        break;
                    }
                case 2:
                    {
                        switch (arrowLength)
                        {
                            case 0:
                                return 6;
                            case 1:
                                return 7;
                            case 2:
                                return 8;
                        }
                        break;
                    }
                   
            }

            return -1;

        }

        protected virtual int GetArrowWidth(TalretecParameterSet set)
        {
            return -1;
        }

        protected virtual int GetArrowLength(TalretecParameterSet set)
        {
            return -1;
        }
        protected override int OnGetSelectedIndex(string id)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return -1;

            // Stays -1 for chart selections, so the list shows nothing selected.
            int ret = -1;
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type != SelectionType.eSelectionChart)
            {
                TalretecParameterSet paraSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (paraSet == null) return -1;
                int arrowWidth = GetArrowWidth(paraSet);
                int arrowLength = GetArrowLength(paraSet);
                ret = GetArrowSizeIndex(arrowWidth, arrowLength);

                paraSet.Dispose();
                paraSet = null;
            }

            return ret;
        }

    }
}
