namespace Hword.Updater.Insert
{
    /// <summary>
    /// Hidden only when both the TalroTo and LightSize options are set.
    /// </summary>
    class InsertClipartDlgUpdater : HwordIsVisibleUpdater, Talretec.Controls.IOptionalVisibility
    {
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            return !widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize");
        }
    }
}
