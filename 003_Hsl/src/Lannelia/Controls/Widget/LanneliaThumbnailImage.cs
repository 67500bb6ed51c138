namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The picture of a slide in a thumbnail item's template. A drag of the item starts from its
    /// bounds, so the ghost covers the picture without the number and margins around it.
    /// </summary>
    public class LanneliaThumbnailImage : System.Windows.Controls.Image
    {
    }
}
