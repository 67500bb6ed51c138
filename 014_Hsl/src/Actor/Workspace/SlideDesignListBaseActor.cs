/*
 * Design-list actor that remembers the chosen list item as DataItem. From that item's
 * HslDesignListData tag, it builds a parameter set that carries the tag's file path.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Controls;
namespace Hsl.Actor.Workspace
{
    class SlideDesignListBaseActor : HslSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Without a data item or an HslDesignListData tag, null is returned, and the base then
            // runs the action only if it has no parameters.
            if (DataItem == null)
                return null;

            HslDesignListData data = DataItem.Tag as HslDesignListData;
            if (data == null)
                return null;

            TalretecParameterSet parameterSet = new TalretecParameterSet(12307);
            parameterSet.SetString(28672, data.m_FilePath);
            return parameterSet;
        }

        protected override void OnUpdateDataItem(ITalretecSelectEditable selectEditable, int itemIndex)
        {
            if (selectEditable == null)
                return;

            // A negative index leaves the previous DataItem in place, so the next parameter set is
            // built from the last chosen item.
            if (itemIndex >= 0)
            {
                DataItem = selectEditable.GetItemAt(itemIndex);
            }
        }
    }
}
