/*
 * Stores a no-fill outline set in PROPERTY_TEXT_OUTLINE_COLOR and then runs the inherited action.
 * The file also defines TextOutlineZoneHeaderColorActor, which has no members of its own.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextOutlineEmptyActor : HwordActionFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // A white colour is still nested inside the no-fill set, so the stored set carries a
            // colour item even though it describes no fill.
            ColorInfo colorInfo = new ColorInfo(System.Windows.Media.Color.FromRgb(255, 255, 255));
            TalretecParameterSet outlineFillSet = new TalretecParameterSet((int)TalretecShapeItemID.kOutlineFill);
            TalretecParameterSet fillSet = new TalretecParameterSet((int)TalretecFillItemID.kNoFill);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            outlineFillSet.SetItemSet((int)TalretecShapeItemID.kOutlineFill, fillSet);
            fillSet.SetItemSet((int)TalretecColorItemID.kColor, colorSet);
            colorSet.Dispose();
            colorSet = null;
            fillSet.Dispose();
            fillSet = null;
            // outlineFillSet is not disposed because it stays as the stored property value, which
            // TextOutlineFillGlobalColorActor reads back.
            HwordApp.Instance.AppProperty.SetProperty(FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR, outlineFillSet);
            return base.OnRun(args);
        }
    }

    /// <summary>
    /// Inherits all behaviour from TextOutlineColorActor unchanged.
    /// </summary>
    class TextOutlineZoneHeaderColorActor : TextOutlineColorActor
	{

	}
}
