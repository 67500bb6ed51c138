using System.Collections.Generic;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The monitors of this machine.
    /// </summary>
    public sealed class DisplayInfoCollection
    {
    }
}
