namespace Talretec.Controls.Native
{
    /// <summary>
    /// Value kind of an attribute grid item.
    /// </summary>
    public enum ItemType
    {
        Int,
        Float,
        Text,
        Bool,
        Color,
        StringList,
        UserDefineData
    }
}
