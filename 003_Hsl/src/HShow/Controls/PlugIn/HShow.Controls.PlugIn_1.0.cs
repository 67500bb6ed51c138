using System;

namespace HShow.Controls.PlugIn
{
    /// <summary>
    /// Contract a plug-in implements. The host hands itself in through SetHost; a false return
    /// refuses the host, and the plug-in may not use it.
    /// </summary>
    public interface IPlug
    {
        /// <returns>注册IHost 调用</returns>
        IPlugEventHandler[] GetEventHandler();
        /// <returns>得到插件到主程序用户界面</returns>
        PlugUserControl GetUserControl();

        /// <summary>
        /// Returns a PlugInRunType. Run's bool is the dialog result in Dialog mode and a success
        /// flag otherwise.
        /// </summary>
        PlugInRunType RunMode();
        /// <returns>当插件是对话框类型时返回对话框的返回值[bool或bool?]，否则返回是否成功执行结果</returns>
        bool Run();
        /// <param name="host">接口实例</param>
        /// <returns>是否成功接收改接口 ture 成功，false 不成功不允许插件使用</returns>
        bool SetHost(IPlugDocMarker host);
        /// <summary>
        /// 设置改变处理函数
        /// </summary>
        void SetChangedHandler(ref EventHandler<PlugInEventArgs> e);
    }

    /// <summary>
    /// Values are implicit, so Dialog is 0 and None is 3; anything storing them as integers depends
    /// on this order.
    /// </summary>
    public enum PlugInRunType
    {
        Dialog,
        UserControl,
        Both,
        None,
        // The names the host's plug-in workspace uses for the same modes.
        Plain = Dialog,
        Control = UserControl,
        Custom = Both
    }

    /// <summary>
    /// 主程序实现，插件开发者调用主程序功能
    /// </summary>
    public interface IPlugDocMarker
    {
        /// <summary>
        /// 得当当前视图
        /// </summary>
        /// <returns>返回当前页的WPF图片对象</returns>
        System.Windows.Controls.Image GetImage();
        /// <summary>
        /// 总页数
        /// </summary>
        uint GetPageCount();
        /// <summary>
        /// 当前页面Shape数量
        /// </summary>
        /// <returns>uint类型数量 以 0 为基数计数</returns>
        uint GetShapeCount(uint pageIndex);
        /// <summary>
        /// 当前页面图层图片
        /// </summary>
        System.Windows.Controls.Image GetShapeImage(uint pageIndex, uint formIndex);

        /// <summary>
        /// Page and shape indices are uint throughout this interface, so a negative index cannot be
        /// expressed.
        /// </summary>
        System.Windows.Controls.Image GetPageThumbnail(uint pageIndex);
        /// <summary>
        /// 获得File图片在文档中的坐标对齐方式包括,在旋转下的处理 1st we lock the aspect ratio,  2nd we only shrink,  3rd use the height not the width
        /// </summary>
        bool GetShapeImageTransform(uint pageIndex, uint formIndex, ref float offsetX, ref float offsetY, ref float width, ref float height);
        /// <summary>
        /// 得到当前工作页的编号
        /// </summary>

        uint GetWorkingPageIndex();
        /// <summary>
        /// 得到选中对象(类型)索引 若为多个 返回的为首个索引(需进一步在添加)
        /// </summary>
        uint GetSelectIndex();
        /// <summary>
        /// 保存当前选定对象到临时文件夹中 返回路径(完整路径)
        /// 现仅支持选定单个对象
        /// </summary>
        string SaveSlectToFile();
        string GetCurrentFilePath();
        string GetCurrentPackagePath();
        System.Windows.Controls.Image GetPageThumbnailFromFile(string path);
        System.Windows.Controls.Image GetSelectShapeImage();

        void AddFormToFile(string path);
        void AddPageFromFile(string path);

    }
}
