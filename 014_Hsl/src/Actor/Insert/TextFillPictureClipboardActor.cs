/*
 * Fills the caller's set from action 40969, run on a new set with id 16389: the string at item
 * 28673 goes into a one-element array stored at 28672 and the value at 28674 goes to 28675, and
 * the result is 1, or 0 when there is no current frame or that action fails.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Hsl.Define;

namespace Hsl.Actor.Insert
{
    class TextFillPictureClipboardActor : HslActor
	{
        protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            HslFrame currentFrame = HslApp.Instance.Current;
            if (currentFrame == null)
            {
                return 0;
            }
            TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = new TalretecParameterSetModule.TalretecParameterSet(16389);
            if (!currentFrame.ExecuteSetAction(40969, talretecParameterSet))
            {
                return 0;
            }
            string @string = talretecParameterSet.GetString(28673);
            var fillType = talretecParameterSet.GetUInt(28674);
            
            TalretecParameterSetModule.TalretecParameterArray talretecParameterArray = new TalretecParameterSetModule.TalretecParameterArray(1);
            talretecParameterArray.SetString(0, @string);
				
            set.SetItemArray(28672, talretecParameterArray);
            set.SetUInt(28675, 6, fillType);
            return 1;
        }
    }
}
