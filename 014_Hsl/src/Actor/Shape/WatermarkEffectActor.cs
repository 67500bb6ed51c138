/*
 * Toggles a watermark look by writing a fixed pair of values when checked and zeroing them when
 * unchecked.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
	class WatermarkEffectActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
            if (args == null)
                return false;
                
            Check sender = args.Sender as Check;
            if (sender == null)
                return false;

			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;
 
			TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
			// Only an explicit true turns the effect on. False or an indeterminate state writes 0
			// to both keys. The values 0.7 and -0.5 match what the brightness and contrast actors
			// send for 70 and -50.
			if (sender.IsChecked == true) {
                set.SetFloat(16386, 10, Convert.ToSingle(0.7));
                set.SetFloat(16387, 10, Convert.ToSingle(-0.5));
			}
			else {
                set.SetFloat(16386, 10, Convert.ToSingle(0));
                set.SetFloat(16387, 10, Convert.ToSingle(0));
            }
			bool bResult = frame.ExecuteSetAction(ActionId, set);
			set.Dispose();
			set = null;
			return bResult;
		}
    }
}
