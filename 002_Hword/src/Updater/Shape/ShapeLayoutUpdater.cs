/*
 * Decides whether the shape layout command is enabled, based on the active marker. Notes, headers
 * and footers, and comments rule it out. Pictures and chart areas depend on the display mode read
 * from the object set. Other selections depend on their kind, or on being inside a text box.
 */
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
	class ShapeLayoutUpdater : HwordUpdater
	{
		/// <summary>
		/// Item key in the object parameter set whose value is compared with DISPLAY_WEB.
		/// </summary>
		private const int POSITION_VIEW_STATUS = 549;
		private const int DISPLAY_WEB = 1;

        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if(frame == null) return false;
			HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
			if(markerProxy == null) return false;

			switch(markerProxy.GetStoryType())
			{
				case StoryType.STORY_NOTE:
				case StoryType.STORY_HEADER_FOOTER:
				case StoryType.STORY_COMMENT:
					return false;
			}

			HwordUIHelper storyLocal = frame.FrameProxy.GetUIHelper();
			if (storyLocal == null) return false;
			int curDispMode = -1;
			TalretecParameterSet objectSet = storyLocal.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);
			// Without this item the mode stays -1, which never equals DISPLAY_WEB.
			if (objectSet.ItemExist(POSITION_VIEW_STATUS))
				curDispMode = objectSet.GetUInt(POSITION_VIEW_STATUS);


            SelectionType markerType = markerProxy.GetSelectionType();
            if(markerType == SelectionType.SEL_PICTURE)
            {
                if (curDispMode == DISPLAY_WEB)
                    return false;

                return true;
            }
            else if(markerType == SelectionType.SEL_CHART_AREA)
            {
                // A chart area selection also needs the marker to report the chart area as
                // selected.
                if(!markerProxy.IsSelectedChartArea())
                    return false;

                if (curDispMode == DISPLAY_WEB)
                    return false;

                return true;
            }

			// Math ranges and math-only selections are excluded before the shape kinds are
			// checked. This test applies only to selections other than pictures and chart areas.
			if (markerProxy.IsInMathRange() == true || markerProxy.IsOnlyMathSelection() == true)
				return false;

			switch (markerType)
            {
                case SelectionType.SEL_DRAW:
                case SelectionType.SEL_OLE:
                case SelectionType.SEL_DRAWOBJARR:
                case SelectionType.SEL_GROUPED_SHAPE:
                case SelectionType.SEL_GROUPED_PICTURE:
                    return true;
            }
 
			if(markerProxy.IsInTextBox() == true)
               return true;
				
           return false;
		}
	}
}
