/*
 * A button that, inside a submenu, hides its caption and shows RightImage through an ImageImpl in
 * column 1 of its content grid, plus an automation peer reporting its own class name. RightImage
 * is reference counted: setting a new one disposes the old one and raises the new one's RefCount.
 * Dispose sets RightImage to null, which disposes the current image, then clears and disposes the
 * ImageImpl before the base class runs.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    public class RightImageButtonImplAutomationPeer : ButtonImplAutomationPeer
    {
        public RightImageButtonImplAutomationPeer(RightImageButtonImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "RightImageButtonImpl";
        }
    }
    [TemplatePart(Name = "PART_ContentGrid", Type = typeof(Grid))]
    public sealed class RightImageButtonImpl : ButtonImpl
    {
        public static readonly DependencyProperty RightImageProperty = DependencyProperty.Register("RightImage", typeof(Image), typeof(RightImageButtonImpl), new PropertyMetadata((PropertyChangedCallback)null));

        private Grid partContentGrid;
        private ImageImpl imageImpl;
        private bool disposed = false;
        private AutomationPeer automationPeer;

        public Image RightImage
        {
            get
            {
                return (Image)GetValue(RightImageProperty);
            }
            set
            {
                // Setting the same instance is a no-op; setting null disposes the current image
                // and leaves the property empty.
                if (this.RightImage != value)
                {
                    if (this.RightImage != null)
                    {
                        this.RightImage.Dispose();
                    }
                    SetValue(RightImageProperty, value);
                    if (value != null)
                    {
                        value.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// The engine must carry a skin manager, since OnApplyTemplate reads a margin from it for
        /// submenu buttons.
        /// </summary>
        public RightImageButtonImpl(Engine engine) : base()
        {
            this.Engine = engine;
        }

        /// <summary>
        /// 父类嵌套子类的释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.Engine = null;
                this.RightImage = null;
                if (imageImpl != null)
                {
                    BindingOperations.ClearAllBindings(imageImpl);
                    imageImpl.Dispose();
                    imageImpl = null;
                }

                automationPeer = null;
                partContentGrid = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        #region override method
        /// <summary>
        /// Created once and reused for every later request.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new RightImageButtonImplAutomationPeer(this);

            return automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            partContentGrid = GetTemplateChild("PART_ContentGrid") as Grid;

            // Requires PART_ContentGrid with at least two column definitions, as column 1 is
            // resized and used directly.
            if (this.ContainerType == ContainerType.Submenu)
            {
                // Column 1 becomes Auto width so it sizes to the image.
                partContentGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                this.PartCaption.Visibility = Visibility.Collapsed;
                imageImpl = new ImageImpl();
                Binding imageBinding = new Binding();
                imageBinding.Source = this;
                imageBinding.Path = new PropertyPath("RightImage");
                imageBinding.Mode = BindingMode.OneWay;
                // This binding follows RightImage, so assigning a new image replaces the one
                // shown.
                imageImpl.SetBinding(ImageImpl.ImageProperty, imageBinding);

                Binding widthBinding = new Binding();
                // The size bindings take the image object present at this moment as their source,
                // so replacing RightImage later leaves them on the earlier object's Width and
                // Height.
                widthBinding.Source = this.RightImage;
                widthBinding.Path = new PropertyPath("Width");
                widthBinding.Mode = BindingMode.OneWay;
                imageImpl.SetBinding(ImageImpl.WidthProperty, widthBinding);

                Binding heightBinding = new Binding();
                heightBinding.Source = this.RightImage;
                heightBinding.Path = new PropertyPath("Height");
                heightBinding.Mode = BindingMode.OneWay;
                imageImpl.SetBinding(ImageImpl.HeightProperty, heightBinding);
                imageImpl.VerticalAlignment = VerticalAlignment.Center;
                imageImpl.HorizontalAlignment = HorizontalAlignment.Left;
                // Stretch None draws the image at its natural size within the bound width and
                // height instead of scaling it.
                imageImpl.Stretch = System.Windows.Media.Stretch.None;
                imageImpl.Margin = (Thickness)this.Engine.SkinManager.Dic["_Menu.Text.Margin"];
                Grid.SetColumn(imageImpl, 1);
                partContentGrid.Children.Add(imageImpl);
            }
        }
        #endregion
    }
}
