/*
 * Applies a line style picked from a list. The selected index is sent to the engine as property
 * 11. A pen width is then chosen from that index and sent as property 14.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格虚线列表"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_DASH_STYlE_LIST)]
    internal class TableDashStyleListActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            List box = args.Sender as List;
            if (box == null)
            {
                return false;
            }

            int index = box.SelectedIndex;
            // The raw index is sent before any width is chosen, so property 11 changes even when
            // no width follows.
            HwordApp.Instance.EngineSiteProxy.SetProperty(11u,
                index);

            // A value of -1 means no width for this index.
            int nWidth = -1;
            // Worked cases: index 9 gives width 2, 12 gives 6, 18 gives 0 and 21 gives 3. Indexes
            // 0–7, 14–16, 22 and 23 give 1.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 14:
                case 15:
                case 16:
                case 22:
                case 23:
                    {
                        nWidth = 1;
                        break;
                    }
                case 8:
                case 9:
                case 10:
                    {
                        nWidth = 2;
                        break;
                    }
                case 11:
                case 12:
                case 13:
                    {
                        nWidth = 6;
                        break;
                    }
                case 17:
                case 18:
                case 19:
                    {
                        nWidth = 0;
                        break;
                    }
                case 20:
                case 21:
                    {
                        nWidth = 3;
                        break;
                    }
            }

            // Indexes outside the listed cases, such as 24 or -1, leave property 14 unchanged.
            if (nWidth != -1)
            {
                HwordApp.Instance.EngineSiteProxy.SetProperty(14u,
                    nWidth);
            }

            return true;
        }
    }
}
