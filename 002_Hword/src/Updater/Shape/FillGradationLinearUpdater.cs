/*
 * Shows, hides and captions the bright and dark gradient lists inside a linear panel, according to
 * the gradient group type reported for the current selection. The group type comes from the chart
 * query or the shape query, depending on the selection. All four controls are looked up by id
 * before anything changes. The visibility of each separator on entry decides which controls
 * switch, and whether the enclosing popup border is told to measure its height again.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using Button = Talretec.Controls.Widgets.Button;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hword.Updater.Shape
{
    class FillGradationLinearUpdater : HwordUpdater
    {
	/// <summary>
	/// Values are compared as ints against the value the UI helper returns, so this order sets the
	/// numbers: None is 0, BrightOnly is 3 and DarkOnly is 4.
	/// </summary>
	protected enum GroupType {None, EqualGradientStop, SolidBrush, BrightOnly, DarkOnly};
	/// <summary>
	/// Returns the raw group value from the UI helper, using the chart query when a chart area is
	/// selected. Without a frame or helper it returns None, which falls into the last branch of the
	/// update and shows both lists.
	/// </summary>
	protected virtual int GetGradientGroupType()
	{
		HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
		if (frame == null) return (int)GroupType.None;
		HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
		if (uiHelper == null) return (int)GroupType.None;
		HwordMarkerProxy markerProxy = frame.Marker;

		int brightDarkValue = -1;
		SelectionType markerType = markerProxy.GetSelectionType ();
		if(markerType == SelectionType.SEL_CHART_AREA)
		{
			brightDarkValue = uiHelper.GetChartGradientGroupType();
		}
		else 
		{
			brightDarkValue = uiHelper.GetGradientGroupType();
		}
		return brightDarkValue;
	}
    protected override void OnUpdate(Widget widget, int flag)
    {
		if(widget == null) return;
		Linear linear = widget as Linear;
		if(linear == null) return;

		int nBrightDarkValue = GetGradientGroupType();

		//1. 필요한 컨트롤 얻기
		Separator separatorDark = linear.Find("IDC_DarkSeparator", true) as Separator;
		if(separatorDark==null) return;
		List listDark = linear.Find("IDC_Dark", true) as List;
		if(listDark==null) return;

		Separator separatorBright = linear.Find("IDC_BrightSeparator", true) as Separator;
		if(separatorBright==null) return;
		List listBright = linear.Find("IDC_Bright", true) as List;
		if(listBright==null) return;


		//2. 상태 기록
		bool darkVisible = false;
		bool brightVisible = false;
		if(separatorDark.Visibility == Visibility.Show)
			darkVisible = true;
		if(separatorBright.Visibility == Visibility.Show)
			brightVisible = true;

		//3. list 상태 교정
		if(nBrightDarkValue == (int)GroupType.EqualGradientStop
		||nBrightDarkValue == (int)GroupType.BrightOnly )
		{
			// Both lists showing on entry means this branch will shrink the panel to one list, so
			// the popup border is asked to measure its height again.
			if(darkVisible)
			{
				if(brightVisible)
				{
					//size를 새롭게 구했는데도 오차가 생절수 있으니 팔딸폴 다시 자동으로 잡으라고 함
					PopupBorder border = Talretec.Controls.Util.FindParent<PopupBorder>(linear.GetNativeImpl() as System.Windows.DependencyObject);
					if (border != null)
						border.ResetHeightMeasure();
				}
			}

			//a. 그라데이션 그룹이 EqualGradientStop이거나, BrightOnly 라면 어두운 목록을 없앤다.
			if(darkVisible)
			{
				separatorDark.Visibility = Visibility.Hide;
				listDark.Visibility = Visibility.Hide;
			}
			if(!brightVisible)
			{
				separatorBright.Visibility = Visibility.Show;
				listBright.Visibility = Visibility.Show;
			}

			// With only the bright list left, its separator takes the generic gradation caption
			// instead of the bright-list caption.
			separatorBright.Caption = HwordApp.StringManager.GetString("IDS_Gradation", false);
		}
		else if(nBrightDarkValue == (int)GroupType.DarkOnly)
        {
			if(darkVisible)
			{
				if(brightVisible)
				{
					//size를 새롭게 구했는데도 오차가 생절수 있으니 팔딸폴 다시 자동으로 잡으라고 함
					PopupBorder border = Talretec.Controls.Util.FindParent<PopupBorder>(linear.GetNativeImpl() as System.Windows.DependencyObject);
					if (border != null)
						border.ResetHeightMeasure();
				}
			}				

			if(!darkVisible)
			{
				separatorDark.Visibility = Visibility.Show;
				listDark.Visibility = Visibility.Show;
			}
			if(brightVisible)
			{
				separatorBright.Visibility = Visibility.Hide;
				listBright.Visibility = Visibility.Hide;
			}

			// The dark-only case mirrors the bright one: the dark separator carries the generic
			// caption.
			separatorDark.Caption = HwordApp.StringManager.GetString("IDS_Gradation", false);
        }
		else
		{
			// Exactly one list visible on entry means the panel is about to grow to two lists, so
			// the height is measured again. With both or neither visible, no reset is made.
			if((darkVisible && !brightVisible)
			||(!darkVisible && brightVisible))
			{
				//size를 새롭게 구했는데도 오차가 생절수 있으니 팔딸폴 다시 자동으로 잡으라고 함
				PopupBorder border = Talretec.Controls.Util.FindParent<PopupBorder>(linear.GetNativeImpl() as System.Windows.DependencyObject);
				if (border != null)
					border.ResetHeightMeasure();
			}
			
			if(!darkVisible)
			{
				separatorDark.Visibility = Visibility.Show;
				listDark.Visibility = Visibility.Show;
			}
			if(!brightVisible)
			{
				separatorBright.Visibility = Visibility.Show;
				listBright.Visibility = Visibility.Show;
			}
			// Both separators go back to their own bright and dark captions, replacing the generic
			// caption that the single-list branches set.
			separatorBright.Caption = HwordApp.StringManager.GetString("IDS_FillGradationBrightList", false);
			separatorDark.Caption = HwordApp.StringManager.GetString("IDS_FillGradationDarkList", false);
		}
    }
    }
}
