using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the UndoRedo widget: the list of steps of the undo (or redo) drop-down.
    /// Pointing at a step selects it and every step above it; clicking undoes them all at once.
    /// </summary>
    public sealed class UndoRedoImpl : ListBox, IDisposable
    {
        public static readonly DependencyProperty IsPreviewProperty =
            DependencyProperty.Register("IsPreview", typeof(bool), typeof(UndoRedoImpl), new PropertyMetadata(false));

        private bool disposed;

        static UndoRedoImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UndoRedoImpl), new FrameworkPropertyMetadata(typeof(UndoRedoImpl)));
        }

        public UndoRedoImpl(Engine engine)
        {
            this.Engine = engine;
            this.SelectionMode = SelectionMode.Multiple;
        }

        /// <summary>
        /// Raised when the user clicked a step.
        /// </summary>
        public event EventHandler Commanding;

        public Engine Engine { get; private set; }

        /// <summary>
        /// Shows the steps without running them (a preview list).
        /// </summary>
        public bool IsPreview
        {
            get { return (bool)GetValue(IsPreviewProperty); }
            set { SetValue(IsPreviewProperty, value); }
        }

        public int ItemCount
        {
            get { return this.Items.Count; }
        }

        /// <summary>
        /// The scroll viewer of the list.
        /// </summary>
        public ScrollViewer Scroll
        {
            get { return Util.FindChild<ScrollViewer>(this); }
        }

        /// <summary>
        /// The last of the selected steps, or -1.
        /// </summary>
        public new int SelectedIndex
        {
            get { return this.SelectedItems.Count - 1; }
        }

        public void AddItem(string item)
        {
            this.Items.Add(item);
        }

        public void Clear()
        {
            this.Items.Clear();
        }

        /// <summary>
        /// Selects the steps from the first through index; -1 selects none.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            this.SelectedItems.Clear();
            for (int i = 0; i <= index && i < this.Items.Count; i++)
                this.SelectedItems.Add(this.Items[i]);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = IndexAt(e.OriginalSource as DependencyObject);
            if (index >= 0 && index != this.SelectedIndex)
                SetSelectedIndex(index);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            int index = IndexAt(e.OriginalSource as DependencyObject);
            if (index < 0)
                return;

            SetSelectedIndex(index);
            if (this.Commanding != null)
                this.Commanding(this, EventArgs.Empty);

            e.Handled = true;
        }

        private int IndexAt(DependencyObject source)
        {
            while (source != null && !(source is ListBoxItem))
                source = VisualTreeHelper.GetParent(source);

            ListBoxItem container = source as ListBoxItem;
            return container != null ? this.ItemContainerGenerator.IndexFromContainer(container) : -1;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.Items.Clear();
            this.Commanding = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
