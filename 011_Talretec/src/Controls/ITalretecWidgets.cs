using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// The Edit widget as the program sees it.
    /// </summary>
    public interface ITalretecEdit : ITalretecWidget, ITalretecTextEditable
    {
    }

    /// <summary>
    /// The Combo widget: an editable text with a list of items.
    /// </summary>
    public interface ITalretecCombo : ITalretecWidget, ITalretecTextEditable, ITalretecSelectEditable
    {
    }

    /// <summary>
    /// The List widget: items with single or multiple selection.
    /// </summary>
    public interface ITalretecList : ITalretecWidget, ITalretecItems, ITalretecMultiSelectEditable
    {
    }

    /// <summary>
    /// The Radio widget: one choice of a group.
    /// </summary>
    public interface ITalretecRadio : ITalretecWidget, ITalretecSelectEditable
    {
    }

    /// <summary>
    /// The Check widget.
    /// </summary>
    public interface ITalretecCheck : ITalretecWidget, ITalretecCheckable
    {
    }

    /// <summary>
    /// The Label widget.
    /// </summary>
    public interface ITalretecLabel : ITalretecWidget, ITalretecTextable
    {
    }

    /// <summary>
    /// A check or radio whose toggle button and sub panel UI automation reports.
    /// </summary>
    public interface ITalretecAAToggleButton
    {
        ToggleButton ToggleButton { get; }

        FrameworkElement SubPanel { get; }

        int SubCount { get; }
    }
}
