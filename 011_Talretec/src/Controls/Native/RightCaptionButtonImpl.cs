/*
 * A button that, inside a submenu, adds a right-aligned text column showing RightCaption beside
 * its normal content, plus an automation peer that names it by joining the two captions. The
 * column and text block are built in OnApplyTemplate only when ContainerType is Submenu; in other
 * containers RightCaption is stored but not displayed by this code. Dispose clears the text
 * block's binding and drops its references before the base class disposes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    public class RightCaptionButtonImplAutomationPeer : ButtonImplAutomationPeer
    {
        public RightCaptionButtonImplAutomationPeer(RightCaptionButtonImpl owner) : base(owner)
        { }

        protected override string GetClassNameCore()
        {
            return "RightCaptionButtonImpl";
        }

        /// <summary>
        /// The parts are joined with no separator, so "Copy" and "Ctrl+C" give "CopyCtrl+C"; either
        /// part may be missing, and with both missing the name is empty.
        /// </summary>
        protected override string GetNameCore()
        {
            RightCaptionButtonImpl button = this.Owner as RightCaptionButtonImpl;
            if (button == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(button.Caption))
            {
                sb.Append(button.Caption);
            }

            if (!string.IsNullOrEmpty(button.RightCaption))
            {
                sb.Append(button.RightCaption);
            }

            return sb.ToString();
        }
    }

    [TemplatePart(Name = "PART_ContentGrid", Type = typeof(Grid))]
    public sealed class RightCaptionButtonImpl : ButtonImpl
    {
        /// <summary>
        /// No change callback; the submenu text block follows the value through its one-way
        /// binding.
        /// </summary>
        public static readonly DependencyProperty RightCaptionProperty = DependencyProperty.Register("RightCaption",
                                                                                                     typeof(string),
                                                                                                     typeof(RightCaptionButtonImpl),
                                                                                                     new PropertyMetadata((PropertyChangedCallback)null));

        private Grid partContentGrid;
        private TextBlock textBlock;
        private AutomationPeer automationPeer;
        private bool disposed = false;
        public string RightCaption
        {
            get
            {
                return (string)GetValue(RightCaptionProperty);
            }
            set
            {
                SetValue(RightCaptionProperty, value);
            }
        }

        /// <summary>
        /// The engine must be set, because OnApplyTemplate reads a margin from its skin dictionary.
        /// </summary>
        public RightCaptionButtonImpl(Engine engine) : base()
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
                this.RightCaption = null;

                if (textBlock != null)
                {
                    BindingOperations.ClearAllBindings(textBlock);
                    textBlock = null;
                }

                partContentGrid = null;
                automationPeer = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        #region override method
        /// <summary>
        /// The peer is created once and the same instance is returned afterwards.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new RightCaptionButtonImplAutomationPeer(this);

            return automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            partContentGrid = GetTemplateChild("PART_ContentGrid") as Grid;
            // Here the template must contain a Grid named PART_ContentGrid, which is used
            // directly.
            if (this.ContainerType == ContainerType.Submenu)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = new GridLength(1, GridUnitType.Auto);
                partContentGrid.ColumnDefinitions.Add(column);
                textBlock = new TextBlock();
                Binding binding = new Binding();
                binding.Source = this;
                binding.Path = new PropertyPath("RightCaption");
                binding.Mode = BindingMode.OneWay;
                textBlock.SetBinding(TextBlock.TextProperty, binding);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.TextAlignment = TextAlignment.Right;
                textBlock.TextTrimming = TextTrimming.None;
                // The skin entry must hold a Thickness, or the cast throws.
                textBlock.Margin = (Thickness)this.Engine.SkinManager.Dic["_Menu.ShortCut.Margin"];
                // The foreground is copied once, so a later change to the button's Foreground does
                // not reach the text block.
                textBlock.Foreground = this.Foreground;
                // The new column is the last one, so Count - 1 places the text block in it; with
                // two existing columns it lands in column 2.
                Grid.SetColumn(textBlock, partContentGrid.ColumnDefinitions.Count - 1);
                partContentGrid.Children.Add(textBlock);
            }
        }
        #endregion
    }
}
