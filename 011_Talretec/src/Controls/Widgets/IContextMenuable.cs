namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A text widget that the edit context menu and the edit extensions (hanja, symbol) work on.
    /// </summary>
    public interface IContextMenuable
    {
        string Text { get; set; }

        string SelectedText { get; set; }

        int SelectionStart { get; }

        int SelectionLength { get; }

        int MaxLength { get; }

        bool IsEditable { get; set; }

        bool IsNumeric { get; set; }

        void Select(int start, int length);

        void SetSelectedText(string text);

        /// <summary>
        /// The native element the menu's edit commands (cut, copy, paste…) are routed to.
        /// </summary>
        System.Windows.FrameworkElement GetNativeCommandTarget();
    }
}
