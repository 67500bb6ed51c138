/*
 * Builds the parameter set for the 3D rotation and field-of-view controls of a shape. The one
 * override reads the camera type, three rotation values and the field of view from the current
 * frame's 3D scene set. It writes all five into a new set under SetId, and only the value whose
 * spin id or command name matches the firing control is replaced by the edit value. The Y, Z and
 * field-of-view actors add nothing, so the same matching serves all four controls.
 */
using System;
using Hsl;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Hsl.Actor;

namespace Hsl.Actor.Shape
{
    class Effect3DRotationXActor : Shape3DNumberEditableCommonActor
    {	
        /// <summary>
        /// Returns null when there is no current frame, UI helper or scene set. Example: a
        /// Y-rotation spin with value 30 over scene values 0, 10, 0 and 45 yields 0, 30, 0 and 45.
        /// If no id or name matches, the set repeats the scene unchanged.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;
            
            HslUIHelper uiHelper = frame.GetUIHelper();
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
            
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            // The camera type is copied through unchanged, so only the four float entries can
            // differ from the scene.
            set.SetUInt(40961, 6, cameraType);
            // A match on either the spin id or the command name sends the edit value to this key,
            // so a command and the spin reach the same entry.
            if ((spin != null && spin.Id == "IDC_Effect3DRotationXSpin") || (command != null && command.Name == "Effect3DRotationX")) {
                set.SetFloat(40964, 10, Convert.ToSingle(value));
            }
            else {
                set.SetFloat(40964, 10, Convert.ToSingle(rotationLon));
            }
            if ((spin != null && spin.Id == "IDC_Effect3DRotationYSpin") || (command != null && command.Name == "Effect3DRotationY")) {
                set.SetFloat(40963, 10, Convert.ToSingle(value));
            }
            else {
                set.SetFloat(40963, 10, Convert.ToSingle(rotationLat));
            }
            if ((spin != null && spin.Id == "IDC_Effect3DRotationZSpin") || (command != null && command.Name == "Effect3DRotationZ")) {
                set.SetFloat(40965, 10, Convert.ToSingle(value));
            }
            else {
                set.SetFloat(40965, 10, Convert.ToSingle(rotationRev));
            }
            if ((spin != null && spin.Id == "IDC_Effect3DRotationFOVSpin") || (command != null && command.Name == "Effect3DFieldOfView")) {
                set.SetFloat(40962, 10, Convert.ToSingle(value));
            }
            else {
                set.SetFloat(40962, 10, Convert.ToSingle(fov));
            }
            
            sceneSet = null;
             
            return set;
        }
    }

    /// <summary>
    /// Adds no members. Which key it edits is decided by the spin id or command name inside the
    /// inherited override, not by the class itself.
    /// </summary>
    class Effect3DRotationYActor : Effect3DRotationXActor
    {
    }

    class Effect3DRotationZActor : Effect3DRotationXActor
    {
    }

    class Effect3DFieldOfViewActor : Effect3DRotationXActor
    {
    }
}
