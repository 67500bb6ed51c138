using System.Collections.Generic;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// A view whose children are built from XmlText only when first needed. The creater loads
    /// the text into Children once and clears it.
    /// </summary>
    public interface ILazyView
    {
        ILazyViewCreater LazyViewCreater { get; set; }

        string XmlText { get; set; }

        List<View> Children { get; }
    }
}
