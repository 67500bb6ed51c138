using Talretec.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// The resource sites a program hands to the document engines when it creates them (HwordApp,
    /// HslApp, HclApp): each gives one engine access to the framework's resources through the
    /// ControlEngine it was made with.
    /// </summary>
    public abstract class EngineResSite
    {
        protected EngineResSite(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; private set; }
    }

    public sealed class ShapeEngineResSite : EngineResSite, TalretecOfficeModule.IShapeEngineResSiteCli
    {
        public ShapeEngineResSite(Engine engine) : base(engine)
        {
        }
    }

    public sealed class UIEngineResSite : EngineResSite, TalretecOfficeModule.IUIEngineResSiteCli
    {
        public UIEngineResSite(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Full path of the fill texture with the given index of the texture list, the image
        /// "texture_&lt;index&gt;" of the framework's images; null when there is no such image.
        /// </summary>
        public string GetTextureImage(int index)
        {
            if (Engine == null || Engine.ImageManager == null || index < 0)
                return null;

            return Engine.ImageManager.GetFullPath(string.Format("texture_{0}", index));
        }
    }

    public sealed class EditorResSite : EngineResSite, TalretecOfficeModule.IEditorResSiteCli
    {
        public EditorResSite(Engine engine) : base(engine)
        {
        }
    }

    public sealed class TableResSite : EngineResSite, TalretecOfficeModule.ITableResSiteCli
    {
        public TableResSite(Engine engine) : base(engine)
        {
        }
    }

    public sealed class ChartResSite : EngineResSite, TalretecOfficeModule.IChartResSiteCli
    {
        public ChartResSite(Engine engine) : base(engine)
        {
        }
    }

    public sealed class DiagramEngineResSite : EngineResSite, TalretecOfficeModule.IDiagramEngineResSiteCli
    {
        public DiagramEngineResSite(Engine engine) : base(engine)
        {
        }
    }
}
