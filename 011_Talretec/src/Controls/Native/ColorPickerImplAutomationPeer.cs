/*
 * Exposes ColorPickerImpl to UI Automation as a non-control Custom element with a fixed class name
 * and name. Its children are the peers of its default-palette, standard-palette, spectrum and
 * spuit button sites, followed by its content when that content is a UIElement other than
 * ColorPickerSpectrumImpl.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ColorPickerAutomationPeer
    /// </summary>
    public class ColorPickerImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="owner"></param>
        public ColorPickerImplAutomationPeer(ColorPickerImpl owner)
            : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "ColorPickerImpl";
        }

        protected override string GetNameCore()
        {
            return "ColorPicker";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Children are gathered in a fixed order: default palette, standard palette, spectrum,
        /// spuit, then content. A site is skipped when it is null or has no peer.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();

            // The cast result is used without a null check, so the owner must be a
            // ColorPickerImpl, as the constructor requires.
            ColorPickerImpl OwnerColorPickerImpl = Owner as ColorPickerImpl;
            if (OwnerColorPickerImpl.DefaultPaletteButtonSite != null)
            {
                var defaInvoke = UIElementAutomationPeer.CreatePeerForElement(OwnerColorPickerImpl.DefaultPaletteButtonSite);
                if (defaInvoke != null)
                {
                    children.Add(defaInvoke);
                }
            }
            if (OwnerColorPickerImpl.StandardPaletteButtonSite != null)
            {
                var standardInvoke = UIElementAutomationPeer.CreatePeerForElement(OwnerColorPickerImpl.StandardPaletteButtonSite);
                if (standardInvoke != null)
                {
                    children.Add(standardInvoke);
                }
            }
            if (OwnerColorPickerImpl.SpectrunButtonSite != null)
            {
                var spectrumInvoke = UIElementAutomationPeer.CreatePeerForElement(OwnerColorPickerImpl.SpectrunButtonSite);
                if (spectrumInvoke != null)
                {
                    children.Add(spectrumInvoke);
                }
            }
            if (OwnerColorPickerImpl.SpuitButtonSite != null)
            {
                var spuitInvoke = UIElementAutomationPeer.CreatePeerForElement(OwnerColorPickerImpl.SpuitButtonSite);
                if (spuitInvoke != null)
                {
                    children.Add(spuitInvoke);
                }
            }
            // Spectrum content is left out of the children, while any other UIElement content is
            // included.
            if (OwnerColorPickerImpl.Content != null && OwnerColorPickerImpl.Content is UIElement
             && (OwnerColorPickerImpl.Content is ColorPickerSpectrumImpl == false))
            {
                var spuitInvoke = UIElementAutomationPeer.CreatePeerForElement(OwnerColorPickerImpl.Content as UIElement);
                if (spuitInvoke != null)
                {
                    children.Add(spuitInvoke);
                }
            }

            // An empty list becomes null, which reports no automation children.
            if (children != null && children.Count >= 1)
            {
                return children;
            }
            return null;
        }

        /// <summary>
        /// Returning false keeps this element out of the control view, while its button children
        /// stay visible there.
        /// </summary>
        protected override bool IsControlElementCore()
        {
            return false;
        }
    }
}
