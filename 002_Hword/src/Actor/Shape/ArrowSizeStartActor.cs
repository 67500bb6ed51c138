/*
 * Turns a pick from a list into a line-start arrow length change. Its two overrides give the
 * select-editable base actor a parameter set for the chosen item and a fixed action id.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class ArrowSizeStartActor : HwordSelectEditableActor
    {
        protected override ParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            ParameterSet ps = new ParameterSet(talretecColorParameterSet.PARASET_TERM);
            // The item index is stored unchanged as an unsigned value under key 513; picking item
            // 2 stores 2.
            ps.SetUInt(513, talretecCoreParameterSet.UINT32, (uint)itemIndex);
            return ps;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            return talretecShapeApp.ACTION_ID_LINE_START_LENGTH;
        }

        #region 构造函数
        public ArrowSizeStartActor() { }
        #endregion
    }

}
