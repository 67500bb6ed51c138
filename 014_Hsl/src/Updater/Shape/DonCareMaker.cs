using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Puts the editors of a panel into the "don't care" state — the state of a value that
    /// differs across the selection or is not set: number editors and labels show no number,
    /// check boxes the third state, lists no selection, text editors no text. The effect updaters
    /// call Set on their panel before disabling the sub panel, so no stale values stay editable.
    /// </summary>
    class DonCareMaker
    {
        public DonCareMaker()
        {
        }

        /// <summary>
        /// Marks the widget and, for a panel, every widget inside it.
        /// </summary>
        public static void Set(ITalretecView view)
        {
            if (view == null)
            {
                return;
            }

            ITalretecNumberable numberable = view as ITalretecNumberable;
            if (numberable != null)
            {
                numberable.IsDontCare = true;
            }

            ITalretecCheckable checkable = view as ITalretecCheckable;
            if (checkable != null)
            {
                checkable.IsChecked = null;
            }

            ITalretecSelectable selectable = view as ITalretecSelectable;
            if (selectable != null)
            {
                selectable.SelectedIndex = -1;
            }

            ITalretecTextEditable textEditable = view as ITalretecTextEditable;
            if (textEditable != null && numberable == null)
            {
                textEditable.Text = string.Empty;
            }

            IWidgetCollection collection = view as IWidgetCollection;
            if (collection != null && collection.Children != null)
            {
                foreach (Widget child in collection.Children)
                {
                    Set(child);
                }
            }
        }
    }
}
