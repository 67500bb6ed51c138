/*
 * Applies a bullet or numbering preset picked from a gallery list. The base actor asks the UI
 * helper for the parameter set of its list type at the selected index, runs HslAID.HSLAID_BULLET
 * with it, and disposes the set. It returns false when the sender is not a List or when the frame,
 * helper or set is missing. The bullet list actor adds a selection check and trims an extra item
 * first; the numbering actor passes the index through as is.
 */
using HslAppModule;
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Format
{
    class BulletListBaseActor : HslFrameActor
    {
        private ParameterType m_Type;
        public BulletListBaseActor(ParameterType type)
        {
            m_Type = type;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            List list = args.Sender as List;
            if (list == null)
            {
                return false;
            }

            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            HslAppModule.HslUIHelper ui = hslFrame.GetUIHelper();
            if (ui == null)
            {
                return false;
            }

            TalretecParameterSet set = ui.GetParameterSet(m_Type, -1, list.SelectedIndex);
            if (set == null)
            {
                return false;
            }

            bool run = hslFrame.ExecuteSetAction(HslAID.HSLAID_BULLET, set);
            set.Dispose();
            return run;
        }
    }

    class BulletListActor : BulletListBaseActor
    {
        public BulletListActor()
            : base(ParameterType.Bullet)
        {
        }
        protected override bool OnRun(RunEventArgs args)
        {
            List list = args.Sender as List;
            if (list == null)
            {
                return false;
            }

            if(list.SelectedIndex == -1)
            {
                return false;
            }

            // A list longer than 8 items loses the item at index 8 unless that item is the
            // selection. For example, 9 items with selection 2 drop item 8 before running.
            if (list.Count > 8 && list.SelectedIndex != 8)
            {
                list.ItemsSource.RemoveAt(8);
            }

            return base.OnRun(args);
        }
    }

    class ParaNumberListActor : BulletListBaseActor
    {
        public ParaNumberListActor()
            : base(ParameterType.Number)
        {
        }

    }
}
