/*
 * Maps three recolor buttons to modes 0, 1 and 2 and runs the matching action through helpers
 * inherited from PictureRecolorListActor.
 */
using Hsl.Actor.Picture;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
    class PictureRecolorActor : PictureRecolorListActor
	{
        protected override bool OnRun(RunEventArgs args)
		{
            if (args == null)
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            
            Button button = args.Sender as Button;
            if (button == null)
            	return false;
            
            // The type is fixed at 0. Any other button id leaves the mode at -1, and the run
            // returns false before anything executes.
            int type = 0;
            int mode = -1;
            if (button.Id == "IDC_Grayscale") {
                mode = 0;
            }
            else if (button.Id == "IDC_BlackOrWhite") {
                mode = 1;
            }
            else if (button.Id == "IDC_Sepia") {
                mode = 2;
            }
            if (mode == -1)
                return false;
            
            TalretecParameterSetModule.TalretecParameterSet set = OnGetParameterSet(type, mode);
            int actionId = OnGetActionId(type, mode);
            // An action id of -1 skips execution. Once a mode is chosen, the method returns true
            // whether or not an action ran or succeeded.
            if (actionId != -1) { 
	            if (set == null) {
	                frame.ExecuteAction(actionId);
	            }
	            else {
	                frame.ExecuteSetAction(actionId, set);
	                set.Dispose();
	                set = null;
	            }
            }
              
            return true;
		}
    }

    /// <summary>
    /// Adds no members, so all behaviour comes from HslActor.
    /// </summary>
    class PictureRemoveColorEffectActor : HslActor
	{
        
	}
}
