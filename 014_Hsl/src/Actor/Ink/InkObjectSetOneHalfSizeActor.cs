/*
 * Holds the actors for the pen object's size, position and text properties. The size actors run
 * only from a Button and send the same factor for keys 16390 and 16391. The position actors read a
 * value and, when the matching measure-from combo is at index 1, add half the page width or height
 * under a second key. The text actors send an Edit's text under key 40983 or 40984.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Ink
{
    // 펜관련 
    // 펜 크기 조정 1.5배 액터
    class InkObjectSetOneHalfSizeActor : HslFrameActor
    {
        /// <summary>
        /// Sends 1.5 for both keys 16390 and 16391 as this actor's action. A sender that is not a
        /// Button runs nothing.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            if (!(args.Sender is Button))
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // The set uses this actor's SetId and is disposed right after the action runs.
            var param = new TalretecParameterSet(this.SetId);

            param.SetFloat(16390, 10, Convert.ToSingle(1.5));
            param.SetFloat(16391, 10, Convert.ToSingle(1.5));

            bool success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();
            param = null;

            return success;
        }
    }

    // 펜 크기 조정 2배 액터
    class InkObjectSetDoubleSizeActor : HslFrameActor
    {
        /// <summary>
        /// Works like the 1.5 actor but sends 2 for both keys.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            if (!(args.Sender is Button))
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var param = new TalretecParameterSet(this.SetId);

            param.SetFloat(16390, 10, Convert.ToSingle(2));
            param.SetFloat(16391, 10, Convert.ToSingle(2));

            bool success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();
            param = null;

            return success;
        }
    }

    // 펜 가로 위치 액터
    class InkObjectPositionXActor : HslNumberEditableActor
    {
        /// <summary>
        /// Holds 1 when IDC_HorizMeasureFrom is at index 1 and 0 otherwise. OnRun sets it before
        /// calling base.OnRun, and OnGetParameterSet reads it.
        /// </summary>
        private int m_Type = 0;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args.Sender == null)
                return false;

            // The combo is looked up among the sender's siblings through its parent. Without it,
            // the run stops before the base run.
            var comboxSender = args.Sender.Parent.Find("IDC_HorizMeasureFrom") as Talretec.Controls.Widgets.Combo;
            if (comboxSender == null)
                return false;

            if (comboxSender.SelectedIndex == 1) // 1: 용지 시작점에서(Point)
                m_Type = 1;
            else
                m_Type = 0;

            return base.OnRun(args);
        }

        /// <summary>
        /// The value goes under key 40961. When measuring from the page, half the page width is
        /// added under key 40979, so a 600-wide page gives 300. With no frame or UI helper, that
        /// second key is left out.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var param = new TalretecParameterSet(this.SetId);
            param.SetFloat(40961, 10, Convert.ToSingle(value));

            if (m_Type == 1)
            {
                var frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    HslUIHelper CHncslUIHelper = frame.GetUIHelper();
                    if (CHncslUIHelper != null)
                    {
                        // The page size is read from the UI helper each time the set is built.
                        System.Windows.Size pageSIze = CHncslUIHelper.GetPageSize();
                        param.SetFloat(40979, 10, Convert.ToSingle(pageSIze.Width / 2));
                    }
                }
            }
            return param;
        }
    }

    // 펜 세로 위치 액터
    class InkObjectPositionYActor : HslNumberEditableActor
    {
        /// <summary>
        /// Plays the same role as the horizontal field, but is set from IDC_VertMeasureFrom.
        /// </summary>
        private int m_Type = 0;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args.Sender == null)
                return false;

            var comboxSender = args.Sender.Parent.Find("IDC_VertMeasureFrom") as Talretec.Controls.Widgets.Combo;
            if (comboxSender == null)
                return false;

            if (comboxSender.SelectedIndex == 1) // 1: 용지 시작점에서(Point)
                m_Type = 1;
            else
                m_Type = 0;

            return base.OnRun(args);
        }

        /// <summary>
        /// The value goes under key 40962. When measuring from the page, half the page height goes
        /// under key 40980, so 800 gives 400.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var param = new TalretecParameterSet(this.SetId);
            param.SetFloat(40962, 10, Convert.ToSingle(value));

            if (m_Type == 1)
            {
                var frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    HslUIHelper CHncslUIHelper = frame.GetUIHelper();
                    if (CHncslUIHelper != null)
                    {
                        System.Windows.Size pageSIze = CHncslUIHelper.GetPageSize();
                        param.SetFloat(40980, 10, Convert.ToSingle(pageSIze.Height / 2));
                    }
                }
            }

            return param;
        }
    }

    // 펜 가로 위치 기준 액터
    class InkHorizMeasureFromActor : HslFrameActor
    {
        /// <summary>
        /// Runs when the horizontal measure-from combo changes. It resends the current
        /// IDC_ObjectPositionX spin value with the new reference, adding half the page width under
        /// key 40979 for index 1.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var comboxSender = args.Sender as Talretec.Controls.Widgets.Combo;
            if (comboxSender == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // The spin is searched from the combo's grandparent, one level above where the
            // position actors look.
            var senderParent = args.Sender.Parent.Parent.Find("IDC_ObjectPositionX") as Talretec.Controls.Widgets.Spin;
            if (senderParent == null)
                return false;

            var param = new TalretecParameterSet(this.SetId);
            param.SetFloat(40961, 10, Convert.ToSingle(senderParent.Value));

            if (comboxSender.SelectedIndex == 1) // 1: 용지 시작점에서(Point)
            {
                HslUIHelper CHncslUIHelper = frame.GetUIHelper();
                if (CHncslUIHelper != null)
                {
                    System.Windows.Size pageSIze = CHncslUIHelper.GetPageSize();
                    param.SetFloat(40979, 10, Convert.ToSingle(pageSIze.Width / 2));
                }
            }

            var success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();

            return success;
        }
    }

    // 펜 세로 위치 기준 액터
    class InkVertMeasureFromActor : HslFrameActor
    {
        /// <summary>
        /// Vertical counterpart of the horizontal actor: it reads IDC_ObjectPositionY and adds half
        /// the page height under key 40980 when index 1 is chosen.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var comboxSender = args.Sender as Talretec.Controls.Widgets.Combo;
            if (comboxSender == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var senderParent = args.Sender.Parent.Parent.Find("IDC_ObjectPositionY") as Talretec.Controls.Widgets.Spin;
            if (senderParent == null)
                return false;

            var param = new TalretecParameterSet(this.SetId);
            param.SetFloat(40962, 10, Convert.ToSingle(senderParent.Value));

            if (comboxSender.SelectedIndex == 1) // 1: 용지 시작점에서(Point)
            {
                HslUIHelper CHncslUIHelper = frame.GetUIHelper();
                if (CHncslUIHelper != null)
                {
                    System.Windows.Size pageSIze = CHncslUIHelper.GetPageSize();
                    param.SetFloat(40980, 10, Convert.ToSingle(pageSIze.Height / 2));
                }
            }

            var success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();

            return success;
        }
    }

    // 펜 파라메터 액터
    class InkLockAspectRatioActor : HslActor
    {
    }

    // 펜 텍스트 제목 변경
    class InkReplaceTextTitleActor : HslFrameActor
    {
        /// <summary>
        /// Sends the Edit's text under key 40983 as this actor's action. A sender that is not an
        /// Edit sends nothing.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            Talretec.Controls.Widgets.Edit mEdit = args.Sender as Talretec.Controls.Widgets.Edit;
            if (mEdit == null)
                return false;

            TalretecParameterSet param = new TalretecParameterSet(this.SetId);
            param.SetString(40983, mEdit.Text);

            var success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();

            return success;
        }
    }

    // 펜 텍스트 내용 변경
    class InkReplaceTextMessageActor : HslFrameActor
    {
        /// <summary>
        /// Works like the title actor but uses key 40984.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            Talretec.Controls.Widgets.Edit mEdit = args.Sender as Talretec.Controls.Widgets.Edit;
            if (mEdit == null)
                return false;

            TalretecParameterSet param = new TalretecParameterSet(this.SetId);
            param.SetString(40984, mEdit.Text);

            var success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();

            return success;
        }
    }

}
