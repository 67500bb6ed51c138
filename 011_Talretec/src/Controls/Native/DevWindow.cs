/*
 * A 500 by 500 window whose whole content is a stretched, always-scrollable text box; callers set
 * Text directly or append lines with AddText.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public sealed class DevWindow : Window
    {
        static DevWindow()
        {
        }

        private TextBox textBox = new TextBox();

        public string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        public DevWindow()
        {
            this.Width = 500;
            this.Height = 500;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Stretch;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            (textBox.Parent as Panel)?.Children.Remove(textBox);

            Grid grid = new Grid()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };
            grid.Children.Add(textBox);
            textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            textBox.VerticalAlignment = VerticalAlignment.Stretch;
            textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            this.Content = grid;
        }

        /// <summary>
        /// Null or empty text is ignored. Every other call adds a line break first, so starting
        /// from "" and adding "a" gives "\na", then adding "b" gives "\na\nb".
        /// </summary>
        public void AddText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            Text += "\n";
            Text += text;

            textBox.ScrollToEnd();
        }
    }
}
