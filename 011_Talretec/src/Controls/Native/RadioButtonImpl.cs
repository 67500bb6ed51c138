using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Radio button inside a RadioImpl.
    /// </summary>
    public sealed class RadioButtonImpl : RadioButton
    {
    }
}
