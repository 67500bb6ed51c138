using Talretec.Controls.Widgets;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// Editable combo that selects the first item beginning with what the user types (the font
    /// name combos of the font dialogs).
    /// </summary>
    public class IncSearchCombo : Combo
    {
        public IncSearchCombo(Talretec.Controls.Engine engine)
            : base(engine)
        {
            Init();
            IsEditable = true;
            IsSearchStyle = true;
        }

        public int ItemsCount
        {
            get { return Count; }
        }

        public void AddItem(Talretec.Controls.Data item)
        {
            Add(item);
        }

        public void AddItem(string caption)
        {
            Add(new Talretec.Controls.Data(caption));
        }
    }
}
