namespace Talretec.Office.Engine
{
    /// <summary>
    /// Ids of the engine site properties the office programs read.
    /// </summary>
    public enum SiteProperty
    {
        /// <summary>
        /// Non-zero when the user measures indents in characters.
        /// </summary>
        IsUserUnitChar = 1
    }
}
