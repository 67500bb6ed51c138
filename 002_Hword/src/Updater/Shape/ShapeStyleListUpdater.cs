/*
 * Owner-drawn shape style list with 30 items drawn as 54 by 54 images. The selected index comes
 * from frame parameter item 556. The list is enabled from the action manager's answer for action
 * 55552.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
	class ShapeStyleListUpdater : HwordListOwnerDrawUpdater
	{
		#region Constructors & Destructor
		public ShapeStyleListUpdater() : base()
		{
			ImageWidth = 54;
			ImageHeight = 54;
		}
		#endregion

		#region Overrides
		protected override int OnGetItemCount(string id)
		{
			return 30;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if(null == uiHelper)
				return -1;

			TalretecParameterSet ps = uiHelper.GetParameterSet(ParameterType.Frame, -1, -1);
			if(ps == null) 
				return -1;
				
			int nThickness = ps.GetInt(556);

			// The parameter set is disposed right after the one read, before the value is
			// returned.
			ps.Dispose();
			ps = null;

			return nThickness;
		}

		protected override bool OnIsEnable()
		{
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            // A missing frame or marker disables the list before the action manager is asked.
            if (frame == null) return false;

            HwordMarkerProxy marker = frame.Marker;
            if (marker == null) return false;

            bool IsEnabled = false;
            IsEnabled = (HwordActionManager.GetInstance().IsEnabledAction(marker, frame.ActiveView.GetViewProxy(), frame.Document, 55552) == true);
		
			return IsEnabled;
		}
		
		protected override void ForcedUpdate(Widget widget)
		{
            // A forced update calls the base update directly with flag -1.
            base.OnUpdate(widget, -1);
		}
		#endregion
	}
}
