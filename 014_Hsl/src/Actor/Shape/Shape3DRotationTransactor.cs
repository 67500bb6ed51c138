/*
 * Steps a shape's 3D rotation or field of view by 5 units per button press or command. OnRun
 * stores the sender button and the command in static fields. GetParameterSet then reads those
 * fields, takes the camera type, three rotations and the field of view from the current 3D scene
 * set, adjusts the one value chosen by the button id or command name, and returns all five in a
 * new set. Because the fields are static, every actor in this hierarchy shares them, and
 * GetParameterSet depends on OnRun having just assigned them. The seven subclasses add nothing;
 * the id or name alone picks the direction.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
	class RotationXLeftActor : HslFrameActor
	{
        /// <summary>
        /// Shared by all instances and subclasses and overwritten on every OnRun, so each run
        /// replaces the previous sender and command.
        /// </summary>
        protected static Button button;
        protected static Command command;
        
		protected override bool OnRun(RunEventArgs args)
		{
            if (args == null)
                return false;
                
            button = args.Sender as Button;
            command = args.Command;
            // Either a Button sender or a command is enough. When both are present, either the id
            // test or the name test can select the step.
            if (button == null && command == null)
            	return false;
    
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            
            TalretecParameterSetModule.TalretecParameterSet set = GetParameterSet(button != null ? button.Id : null);
            bool bResult = true;
            // When no set can be built (no frame, UI helper or scene set), the action runs without
            // parameters. Otherwise the set is disposed after ExecuteSetAction.
            if (set == null) {
           	    bResult = frame.ExecuteAction(ActionId);
            }
            else {
                bResult = frame.ExecuteSetAction(ActionId, set);
                set.Dispose();
                set = null;
            }
              
            return bResult;
		}
	 
		protected TalretecParameterSetModule.TalretecParameterSet GetParameterSet(string id)
		{
          	HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null; 
            
           	HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;
            
            TalretecParameterSetModule.TalretecParameterSet sceneSet = uiHelper.GetScene3DSet(HslAppModule.ParameterType.hpt_Shape3D);
            if (sceneSet == null)
                return null;
 
            int cameraType = sceneSet.GetUInt(40961);
            float rotationLon = sceneSet.GetFloat(40964);
            float rotationLat = sceneSet.GetFloat(40963);
            float rotationRev = sceneSet.GetFloat(40965);
            float fov = sceneSet.GetFloat(40962);   
            
            float left = 5.0f;
            float top = 5.0f;
            float clockwise = 5.0f;
            float fovNarrow = 5.0f;
            if ((button != null && button.Id == "IDC_Effect3DRotationXLeftButton") || (command != null && command.Name == "RotationXLeft")) { 
                // Stepping left from exactly 0 wraps to 355; otherwise 5 is subtracted, so 10
                // becomes 5. The wrap is taken only on an exact match.
                if (rotationLon == Convert.ToSingle(0.0)) {
                    rotationLon = Convert.ToSingle(355.0);
                }
                else {
                    rotationLon -= left;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationXRightButton") || (command != null && command.Name == "RotationXRight")) { 
                // Stepping right from exactly 355 wraps to 0; otherwise 5 is added, so 350 becomes
                // 355.
                if (rotationLon == Convert.ToSingle(355.0)) {
                    rotationLon = Convert.ToSingle(0.0);
                }
                else {
                    rotationLon += left;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationYTopButton") || (command != null && command.Name == "RotationYTop")) { 
                // Top raises this value and wraps 355 to 0, and bottom lowers it and wraps 0 to
                // 355, the same pattern as right and left.
                if (rotationLat == Convert.ToSingle(355.0)) {
                    rotationLat = Convert.ToSingle(0.0);
                }
                else {
                    rotationLat += top;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationYBottomButton") || (command != null && command.Name == "RotationYBottom")) { 
                if (rotationLat == Convert.ToSingle(0.0)) {
                    rotationLat = Convert.ToSingle(355.0);
                }
                else {
                    rotationLat -= top;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationCWButton") || (command != null && command.Name == "RotationZClockwise")) { 
                // Clockwise lowers this value and counterclockwise raises it, with the same 0 and
                // 355 wrap as the other axes.
                if (rotationRev == Convert.ToSingle(0.0)) {
                    rotationRev = Convert.ToSingle(355.0);
                }
                else {
                    rotationRev -= clockwise;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationCCWButton") || (command != null && command.Name == "RotationZCounterClockwise")) { 
                if (rotationRev == Convert.ToSingle(355.0)) {
                    rotationRev =Convert.ToSingle(0.0);
                }
                else {
                    rotationRev += clockwise;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationFOVNarrowButton") || (command != null && command.Name == "FieldOfViewNarrow")) {
                // The field of view is clamped rather than wrapped: any value at or below 5 drops
                // to 0, so 3 becomes 0 and 20 becomes 15.
                if (fov <= Convert.ToSingle(5.0)) {
                    fov = Convert.ToSingle(0.0);
                }
                else {
                    fov -= fovNarrow;
                }
            }
            else if ((button != null && button.Id == "IDC_Effect3DRotationFOVWideButton") || (command != null && command.Name == "FieldOfViewWide")) {
                // At 115 or above the value is set to 120, so 117 becomes 120 and 100 becomes 105.
                // A start value between 0 and 120 therefore stays in that range.
                if (Convert.ToSingle(115.0) <= fov) {  
                    fov = Convert.ToSingle(120.0);
                }
                else {
                    fov += fovNarrow;
                }
            }
             
            // If no id or name matched, this set repeats the scene's current values unchanged.
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetUInt(40961, 6, cameraType);
            set.SetFloat(40964, 10, Convert.ToSingle(rotationLon));
            set.SetFloat(40963, 10, Convert.ToSingle(rotationLat));
            set.SetFloat(40965, 10, Convert.ToSingle(rotationRev));
            set.SetFloat(40962, 10, Convert.ToSingle(fov));
            
            sceneSet = null; 
            return set;
		}
	}

	class RotationXRightActor : RotationXLeftActor
	{
		
	}

	class RotationYTopActor : RotationXLeftActor
	{
		
	}

	class RotationYBottomActor : RotationXLeftActor
	{
		
	}

	class RotationZClockwiseActor : RotationXLeftActor
	{
		
	}

	class RotationZCounterClockwiseActor : RotationXLeftActor
	{
		
	}

	class FieldOfViewNarrowActor : RotationXLeftActor
	{
		
	}

	class FieldOfViewWideActor : RotationXLeftActor
	{
		
	}
}
