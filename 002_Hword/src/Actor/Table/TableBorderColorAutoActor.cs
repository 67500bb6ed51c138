/*
 * Resets the table border color to automatic. It converts a null ColorInfo into a color set and
 * stores that set as the app's table outline-color property. It then pushes the same set to the
 * engine as color property 13.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using HwordAppModule;
using Hword.Dlg;
using Hword.Util;
using TalretecOfficeModule;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格边框颜色-自动"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_OUTLINE_COLOR_AUTO)]
    internal class TableBorderColorAutoActor : HwordFrameActor
    {
        public TableBorderColorAutoActor()
        {
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

			// 表格边框颜色 - 自动
			ColorInfo colorInfo = null;
			// Passing null rather than a concrete color is what selects the automatic color here.
			TalretecParameterSetModule.TalretecParameterSet colorSet =
				HwordParameterSetUtil.ToColorParameterSet(colorInfo);
			// If no set comes back for the null color, nothing is stored and the command fails.
			if (colorSet == null)
			{
				return false;
			}

            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR, colorSet);
            // The app property is written first and the engine second, so both hold the same set.
            HwordApp.Instance.EngineSiteProxy.SetColorProperty(13u, colorSet);

            return true;
        }
    }
}
