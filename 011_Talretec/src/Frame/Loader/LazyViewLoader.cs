using Talretec.Controls;
using Talretec.Controls.Views;

namespace Talretec.Frame.Loader
{
    #region LazyViewLoader
    /// <summary>
    /// 하위 뷰를 필요할 때 생성하는 로더
    /// </summary>
    public sealed class LazyViewLoader : ILazyViewCreater
    {
        private FrameEngine FrameEngine
        {
            get;
            set;
        }

        /// <summary>
        /// LazyViewLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public LazyViewLoader(FrameEngine frameEngine)
        {
            this.FrameEngine = frameEngine;
        }

        /// <summary>
        /// 하위 뷰를 생성한다.
        /// </summary>
        /// <param name="lazyView">하위 뷰를 가질 뷰</param>
        /// <param name="type">컨테이너 종류</param>
        public void CreateChildViews(ILazyView lazyView, ContainerType type = ContainerType.Submenu)
        {
            if (lazyView == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(lazyView.XmlText))
            {
                return;
            }

            System.Xml.XmlNode rootNode = Talretec.Util.XmlUtil.CreateXmlNodeByText(lazyView.XmlText);

            if (rootNode == null)
            {
                return;
            }

            // The text is cleared after loading so the child views are built only once; a later
            // call returns early.
            this.FrameEngine.UxXmlLoader.LoadView(rootNode, type, lazyView);
            // 불러온 노드를 삭제한다.
            lazyView.XmlText = null;
        }
    }
    #endregion
}
