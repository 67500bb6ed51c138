namespace Talretec.Controls.Views
{
    /// <summary>
    /// Builds the child views of a lazy view from its XmlText.
    /// </summary>
    public interface ILazyViewCreater
    {
        void CreateChildViews(ILazyView lazyView, ContainerType type = ContainerType.Submenu);
    }
}
