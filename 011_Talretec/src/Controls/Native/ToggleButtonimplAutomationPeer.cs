/*
 * Automation peer that exposes a ToggleButton through the UI Automation Toggle pattern. It reports
 * the owner's IsChecked as the toggle state and shows no child elements.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Talretec.Controls.Native
{
    public class ToggleButtonimplAutomationPeer : FrameworkElementAutomationPeer, IToggleProvider
    {
        public ToggleButtonimplAutomationPeer(System.Windows.Controls.Primitives.ToggleButton owner)
            : base(owner)
        {
        }

        public override Object GetPattern(PatternInterface patternInterface)
        {
            // Returning this for the Toggle pattern lets clients reach the IToggleProvider
            // members; every other pattern falls back to the base peer.
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }
            else
            {
                return base.GetPattern(patternInterface);
            }
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null hides the button's content from the automation tree.
            return null;
        }
        #region IToggleProvider Members

        protected void Toggle()
        {
        }

        protected ToggleState ToggleState
        {
            get
            {
                System.Windows.Controls.Primitives.ToggleButton toggleButton = this.Owner as System.Windows.Controls.Primitives.ToggleButton;
                // The owner must be a ToggleButton, as the constructor requires, for the cast to
                // succeed.
                return ConvertToToggleState(toggleButton.IsChecked);
            }
        }

        void IToggleProvider.Toggle()
        {
            Toggle();
        }
        /// <summary>
        /// UI Automation reads the state through this explicit interface member, which forwards to
        /// the protected property.
        /// </summary>
        ToggleState IToggleProvider.ToggleState
        {
            get
            {
                return ToggleState;
            }
        }


        private static ToggleState ConvertToToggleState(bool? value)
        {
            if (value.HasValue)
            {
                // true maps to On, false to Off, and null (the third state of a three-state
                // button) to Indeterminate.
                return value.Value ? ToggleState.On : ToggleState.Off;
            }
            return ToggleState.Indeterminate;
        }

        #endregion
    }
}
