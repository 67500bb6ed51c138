/*
 * Fills a list widget with ten numbered entries and selects the one that matches the current
 * frame's transition direction. The selection is made only when the frame's transition ID is the
 * one tied to the instance's IsCw flag: 22 when IsCw is true and 4140 when it is false. The base
 * class holds that flag, and the two subclasses only fix it to true or false through the
 * constructor. When no entry matches, the selected index is -1.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using Hsl.Updater.Animation;


namespace Hsl.Updater.Transition
{
    class TransitionOptionClockwiseListBaseUpdater : HslUpdater
    {
        /// <summary>
        /// Set once by the constructor. It decides which of the two transition IDs may mark an
        /// entry as selected.
        /// </summary>
        protected bool IsCw { get; private set; }

        public TransitionOptionClockwiseListBaseUpdater(bool isCw)
        {
            IsCw = isCw;     
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(widget);

            Talretec.Controls.Widgets.List wid = widget as Talretec.Controls.Widgets.List;
            if (wid == null || wid.Id == null)
            {
                return;
            }

            // The list is emptied before the frame is checked. If no frame is current, the list
            // stays empty and the old selection is not touched.
            wid.Clear();

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            int transitionOption = frame.GetTransitionID();
            int curDirection = frame.GetTransitionDirection();

            int selectedIndex = -1;

            int maxCnt = 10;

            string description = HslApp.StringManager.GetFormatString("IDS_Transition_Option_Edit_Type", ContainerType.None);


            // Entry i (1 to 10) uses the localized format string with i as argument 0 and sits at
            // index i - 1. If the format string is null or empty, the entry gets a null label.
            for (int i = 1; i <= maxCnt; i = i + 1)
            {
                string entryLabel = null;
                if (!string.IsNullOrEmpty(description))
                {
                    entryLabel = string.Format(description, i);
                }
                        
                Data item = new Data(entryLabel);
                wid.ItemsSource.Add(item);

                // Example: with IsCw true, transition ID 22 and direction 3, index 2 is selected.
                // The same direction with ID 4140 selects nothing and leaves -1.
                if (curDirection == i)
                {
                    bool isChecked = false;
                    if (IsCw && transitionOption == 22)
                    {
                        isChecked = true;
                    }
                    if(!IsCw && transitionOption == 4140)
                    {
                        isChecked = true;
                    }

                    if (isChecked)
                    {
                        selectedIndex = i - 1;
                    }
                }
            }
                  
            // This is written even when nothing matched, so a transition that does not fit sets -1
            // instead of keeping the earlier index.
            wid.SelectedIndex = selectedIndex;
        }
    }

    class TransitionOptionClockwiseListUpdater : TransitionOptionClockwiseListBaseUpdater
    {
        public TransitionOptionClockwiseListUpdater() : base(true)
        {

        }
    }

    class TransitionOptionCounterClockwiseListUpdater : TransitionOptionClockwiseListBaseUpdater
    {
        public TransitionOptionCounterClockwiseListUpdater()
            : base(false)
        {
        }
    }
}
