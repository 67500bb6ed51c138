namespace Hsl.Actor.Picture
{
    /// <summary>
    /// Groups of the picture recolour list: the default recolourings and the duotone ones.
    /// </summary>
    internal enum PictureRepaintTabItem
    {
        Default = 0,
        Duotone = 1,
    }
}
