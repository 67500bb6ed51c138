namespace Talretec.Controls.Manager
{
    /// <summary>
    /// How the hanja dialog converts the selection.
    /// </summary>
    public enum HanjaDlgStyle
    {
        OnceByDic,
        ContEachChar,
        ContByDic
    }
}
