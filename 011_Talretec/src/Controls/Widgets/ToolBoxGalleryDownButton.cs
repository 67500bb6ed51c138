/*
 * Builds the down-scroll button of a toolbox gallery: Create runs the constructor, which points
 * this button's native implementation at the gallery's native implementation, and then calls Init.
 * OnCreateButtonImpl supplies the native type that the constructor's cast expects.
 */
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 工具箱群组框下翻按钮
    /// </summary>
    public sealed class ToolBoxGalleryDownButton : Button
    {

        private ToolBoxGalleryDownButton(Engine engine, ToolBoxGallery toolBoxGalleryRef)
            : base(engine)
        {
           (this.GetImpl() as Native.ToolBoxGalleryDownButtonImpl).ToolBoxGalleryImplRef = toolBoxGalleryRef.GetNativeImpl() as Native.ToolBoxGalleryImpl;
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="engine">主引擎</param>
        /// <returns></returns>
        public static ToolBoxGalleryDownButton Create(Engine engine, ToolBoxGallery toolBoxGalleryRe)
        {
            var instance = new ToolBoxGalleryDownButton(engine, toolBoxGalleryRe);
            instance.Init();
            return instance;
        }

        /// <summary>
        /// Supplies the native type that the constructor casts GetImpl() to.
        /// </summary>
        protected override Native.ButtonImpl OnCreateButtonImpl()
        {
            return new Native.ToolBoxGalleryDownButtonImpl();
        }
    }
}
