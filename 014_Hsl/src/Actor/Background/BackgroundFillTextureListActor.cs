/*
 * Converts a selection in the background texture list into an action set. The current frame's UI
 * helper looks up the stored item set for the list type chosen in the constructor at the given
 * group and item index. That item is then nested under key 40966 of a 32788 set, under 32804, and
 * finally under key 28672 of the actor's set. A missing frame, helper or item yields null, so the
 * caller gets nothing to run.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Background
{
  class BackgroundFillTextureListActor:HslSelectEditableActor
  {

    public BackgroundFillTextureListActor()
    {
      ParameterType = HslAppModule.ParameterType.Background_Fill_TextureList;
    }
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
    {
      HslFrame st = HslApp.Instance.Current;
      if (st == null)
      {
        return null;
      }

      HslUIHelper helper = st.GetUIHelper();
      if (helper == null)
      {
        return null;
      }

      // The lookup uses ParameterType from the constructor, so changing that value changes which
      // list the indexes refer to.
      TalretecParameterSetModule.TalretecParameterSet item = helper.GetParameterSet(ParameterType, groupIndex, itemIndex);
      if (item == null)
      {
        return null;
      }

      TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      if (set == null)
      {
        return null;
      }

      var level2 = new TalretecParameterSetModule.TalretecParameterSet(32804);
      if (level2 == null)
      {
        return null;
      }

      var level3 = new TalretecParameterSetModule.TalretecParameterSet(32788);
      if (level3 == null)
      {
        return null;
      }

      level3.SetItemSet(40966, item);
      level2.SetItemSet(40962, level3);
      set.SetItemSet(28672, level2);
      return set;
    }
  }
}
