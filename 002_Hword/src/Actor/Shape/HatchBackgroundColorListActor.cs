/*
 * Applies a color picked from a color picker as the fill color of a hatch background. The action
 * to run is chosen in OnInit from the current selection. OnToParameterSet later reads that
 * ActionId back to decide how to wrap the picked color. A chart selection gets a slider-change set
 * whose fill item holds the color. Any other selection gets a shape fill-setting set. The base
 * picker actor runs the action with the returned set.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class HatchBackgroundColorListActor : HwordColorPickerActor
  {
    /// <summary>
    /// Passes PROPERTY_NONE as the frame property to the picker base.
    /// </summary>
    public HatchBackgroundColorListActor() : base(HwordDefine.Default.FrameProperty.PROPERTY_NONE) { }

    /// <summary>
    /// The selection is checked only after base initialization succeeds, and the ActiveFrame result
    /// is used without a null check. The choice is fixed at init, so a selection change made after
    /// init keeps the earlier ActionId.
    /// </summary>
    protected override bool OnInit(HwordCommand command)
    {
      if (base.OnInit(command))
      {
        var activeFrame = HwordFrameManager.Instance.ActiveFrame;
        HwordMarkerProxy marker = activeFrame.Marker;
        SelectionType selType = marker.GetSelectionType();
        if (selType == SelectionType.SelectionTypeChart) // 차트
        {
          ActionId = (int)ActionIdType.FillRenderFillSldrChangeCmd;
        }
        else // 차트 아님 도형
        {
          ActionId = (int)ActionIdType.ShapeFillSettingCmd;
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// Maps the picked color into the parameter set that matches the ActionId chosen at init. The
    /// caller owns the returned set.
    /// </summary>
    protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
    {
      switch ((ActionId)ActionId)
      {
        case ActionIdType.FillRenderFillSldrChangeCmd:
          {
            // Only the chart branch returns null for a null color. The default branch hands the
            // color straight to the conversion helper.
            if (null == colorInfo) return null;
            TalretecParameterSet frmSet = new TalretecParameterSet((int)ActionParameterType.FillRenderFillSldrChangeCmd);
            TalretecParameterSet fillSet = new TalretecParameterSet((int)ChartParameterType.Fill);
            TalretecParameterSet colorSet = ParameterSetUtil.ToColorParameterSet(colorInfo);
            fillSet.SetItemSet((int)ChartFillItem.FillColor, colorSet);
            // The CommandId item is given the value 4 here. The alpha actors set the same value
            // for the same chart action.
            frmSet.SetUInt((int)CommandIdLogItem.CommandId, 6, 4);
            frmSet.SetItemSet((int)SldrChangeInplaceItem.DataItemset, fillSet);
            fillSet.Dispose();
            fillSet = null;
            return frmSet;
          }
        default:
          {
            TalretecParameterSet set = new TalretecParameterSet((int)ActionParameterType.ShapeFillSettingCmd);
            TalretecParameterSet dataset = new TalretecParameterSet((int)ShapeParameterType.Fill);
            // The converted color set is stored inline and is not disposed here. Only dataset is
            // disposed before the outer set is returned.
            dataset.SetItemSet((int)FillItem.FillColor, HwordParameterSetUtil.ToColorParameterSet(colorInfo));
            set.SetItemSet((int)SettingItem.DataItemSet, dataset);
            dataset.Dispose();
            dataset = null;
            return set;
          }
      }
    }
  }
}
