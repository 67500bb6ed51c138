namespace Talretec.Controls.Native
{
    /// <summary>
    /// Handler of an event that carries one item of type T.
    /// </summary>
    public delegate void ItemEventHandler<T>(object sender, ItemEventArgs<T> e);
}
