/*
 * Number actors for the object's X and Y position spins. Before the base run, each one reads the
 * neighbouring "measure from" combo. When the combo's second entry is selected, the parameter set
 * also carries half the page width or height as the inverted position. OnRun sets m_Type before it
 * calls base.OnRun, so the flag is already in place when OnGetParameterSet reads it.
 */
using System;
using System.Windows;

using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

using Talretec.Foundation.Interface;

using HslAppModule;

namespace Hsl.Actor.Shape
{
    class ObjectPositionXActor : HslNumberEditableActor
    {
        /// <summary>
        /// Set to 1 when the combo has its second entry selected; every run makes a new actor, so
        /// it starts at 0 each time.
        /// </summary>
        private int m_Type = 0;

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The sender has to be a View because its Parent is searched for the combo; any other
            // sender ends the run with false.
            if (args.Sender is Talretec.Controls.Views.View == false)
                return false;

            // The search starts at the spin's parent, so the combo is found as a control in the
            // same container.
            var combo = ((Talretec.Controls.Views.View)args.Sender).Parent.Find("IDC_HorizMeasureFrom", true) as Combo;
            if (combo == null)
                return false;
            // Only index 1 raises the flag; any other index leaves m_Type as it was.
            if (combo.SelectedIndex == 1)
                m_Type = 1;

            return base.OnRun(args);
        }

        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(this.SetId);
            // The plain X position is always written, whatever the combo says.
            parameterSet.SetFloat((int)ObjectPropertyParam.Id.PositionX, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(value));
            if (m_Type == 1)
            {
                // If the frame or UI helper is missing, the inverted value is left out without an
                // error and only the plain position is sent.
                HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
                if (hslFrame != null)
                {
                    HslUIHelper hslUIHelper = hslFrame.GetUIHelper();
                    if (hslUIHelper != null)
                    {
                        Size pageSize = (Size)hslUIHelper.GetPageSize();
                        // For example, a page width of 800 gives an inverted X value of 400.
                        parameterSet.SetFloat((int)ObjectPropertyParam.Id.PositionXInverted, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(pageSize.Width / 2.0));
                    }
                }

            }
            return parameterSet;
        }

    }

    class ObjectPositionYActor : HslNumberEditableActor
    {
        /// <summary>
        /// Like the X actor, it starts at 0 on every run.
        /// </summary>
        private int m_Type = 0;

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args.Sender is Talretec.Controls.Views.View == false)
                return false;

            // Same lookup as the X actor, but for the vertical measure-from combo.
            var combo = ((Talretec.Controls.Views.View)args.Sender).Parent.Find("IDC_VertMeasureFrom", true) as Combo;
            if (combo == null)
                return false;
            if (combo.SelectedIndex == 1)
                m_Type = 1;
            return base.OnRun(args);

        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(this.SetId);
            parameterSet.SetFloat((int)ObjectPropertyParam.Id.PositionY, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(value));
            if (m_Type == 1)
            {
                HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
                if (hslFrame != null)
                {
                    HslUIHelper hslUIHelper = hslFrame.GetUIHelper();
                    if (hslUIHelper != null)
                    {
                        Size pageSize = (Size)hslUIHelper.GetPageSize();
                        // For example, a page height of 1100 gives an inverted Y value of 550.
                        parameterSet.SetFloat((int)ObjectPropertyParam.Id.PositionYInverted, (int)ObjectPropertyParam.Level.Position, Convert.ToSingle(pageSize.Height / 2.0));
                    }
                }

            }

            return parameterSet;
        }

    }
}
