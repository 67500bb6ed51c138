using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// One entry of the colour theme menu of the colour picker: the theme's name and its row of
    /// main colours. The gradation theme has no fixed colours; it is built from the colour the
    /// user picks in the sub picker its expander opens.
    /// </summary>
    public sealed class ColorThemeItemImpl : MenuItem, IDisposable
    {
        public static readonly DependencyProperty ColorsProperty =
            DependencyProperty.Register("Colors", typeof(Color[]), typeof(ColorThemeItemImpl), new PropertyMetadata(null));

        private int index;

        static ColorThemeItemImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorThemeItemImpl), new FrameworkPropertyMetadata(typeof(ColorThemeItemImpl)));
        }

        public ColorThemeItemImpl(Engine engine)
        {
            this.Engine = engine;
            this.IsCheckable = false;
            this.Index = 0;
        }

        /// <summary>
        /// Raised when the entry was clicked.
        /// </summary>
        public event EventHandler ColorThemeItemSelected;

        public Engine Engine { get; private set; }

        public string Id { get; set; }

        /// <summary>
        /// Index of the theme in ColorTheme.Infos. Setting it takes the theme's name and colours.
        /// </summary>
        public int Index
        {
            get { return this.index; }
            set
            {
                this.index = Math.Max(0, Math.Min(value, ColorTheme.Infos.Length - 1));
                ColorTheme.ColorThemeInfo info = ColorTheme.Infos[this.index];
                this.Header = this.Engine != null && this.Engine.StringManager != null ? this.Engine.StringManager.GetString(info.Name) : info.Name;
                if (info.Colors != null)
                    this.Colors = info.Colors;
                else if (this.Colors == null)
                    SetGradationColor(System.Windows.Media.Colors.Black);
            }
        }

        /// <summary>
        /// The theme's main colours, left to right.
        /// </summary>
        public Color[] Colors
        {
            get { return (Color[])GetValue(ColorsProperty); }
            private set { SetValue(ColorsProperty, value); }
        }

        /// <summary>
        /// True for the gradation theme, whose colour is picked in a sub picker.
        /// </summary>
        public bool HasExpander
        {
            get { return ColorTheme.Infos[this.index].Colors == null; }
        }

        /// <summary>
        /// Rebuilds the gradation theme's colours from its base colour: the base colour first,
        /// then ever lighter shades of it. Fixed themes keep their colours.
        /// </summary>
        public void SetGradationColor(Color color)
        {
            if (!HasExpander)
                return;

            Color[] colors = new Color[ColorTheme.ColCount];
            colors[0] = color;
            for (int i = 1; i < colors.Length; i++)
                colors[i] = ColorTheme.GetThemeColor(color, Math.Min(i - 1, ColorTheme.RowCount - 2)).ArgbValue;

            this.Colors = colors;
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (this.ColorThemeItemSelected != null)
                this.ColorThemeItemSelected(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            this.Items.Clear();
            this.ColorThemeItemSelected = null;
            this.Engine = null;
        }
    }
}
