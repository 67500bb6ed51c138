using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tooltip of a command widget: caption, description, help image and the "press F1 for help"
    /// line. Load attaches it to the widget's element.
    /// </summary>
    public sealed class HelpToolTip : ToolTip, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(HelpToolTip), new PropertyMetadata(null));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(HelpToolTip), new PropertyMetadata(null));

        public static readonly DependencyProperty HelpImageProperty =
            DependencyProperty.Register("HelpImage", typeof(Image), typeof(HelpToolTip), new PropertyMetadata(null));

        public static readonly DependencyProperty HelpTextProperty =
            DependencyProperty.Register("HelpText", typeof(string), typeof(HelpToolTip), new PropertyMetadata(null));

        static HelpToolTip()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HelpToolTip), new FrameworkPropertyMetadata(typeof(HelpToolTip)));
        }

        public HelpToolTip(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public Image HelpImage
        {
            get { return (Image)GetValue(HelpImageProperty); }
            set { SetValue(HelpImageProperty, value); }
        }

        /// <summary>
        /// Help page the F1 key opens while the tooltip is shown.
        /// </summary>
        public string HelpUrl { get; set; }

        public string HelpText
        {
            get { return (string)GetValue(HelpTextProperty); }
            set { SetValue(HelpTextProperty, value); }
        }

        /// <summary>
        /// Called by the owner (a dialog's description tooltip) when it is disposed: closes the
        /// tooltip, detaches it from its target and drops its image.
        /// </summary>
        public void Dispose()
        {
            this.IsOpen = false;

            FrameworkElement target = this.PlacementTarget as FrameworkElement;
            if (target != null && ToolTipService.GetToolTip(target) == this)
                target.ClearValue(ToolTipService.ToolTipProperty);

            this.PlacementTarget = null;
            ClearValue(HelpImageProperty);
            this.Engine = null;
        }

        /// <summary>
        /// Attaches the tooltip to target. In menus it opens to the side of the item, elsewhere
        /// below it.
        /// </summary>
        public void Load(FrameworkElement target, ContainerType containerType)
        {
            if (target == null)
                return;

            this.PlacementTarget = target;
            this.Placement = containerType == ContainerType.Submenu || containerType == ContainerType.SubmenuPanel
                ? PlacementMode.Right
                : PlacementMode.Bottom;

            ToolTipService.SetToolTip(target, this);
        }
    }
}
