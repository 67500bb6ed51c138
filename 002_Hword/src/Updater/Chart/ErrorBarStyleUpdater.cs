/*
 * Supplies a select control's index from one item of the active frame's error bar option set, with
 * the item id chosen by each subclass. A missing frame, helper, set or item yields -1; otherwise
 * the stored value is returned unchanged as the index.
 */
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class ErrorBarStyleUpdater : HwordSelectEditableUpdater
    {
        protected int setId = -1;

        protected ErrorBarStyleUpdater(int setId)
        {
            this.setId = setId;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return -1;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_ErrorBarOption);
            if (ps == null)
                return -1;

            // The set is disposed on this path too before returning.
            if (ps.ItemExist(setId) == false)
            {
                ps.Dispose();
                ps = null;

                return -1;
            }

            int selectedIndex = ps.GetUInt(setId);

            ps.Dispose();
            ps = null;

            return selectedIndex;
        }
    }
}
