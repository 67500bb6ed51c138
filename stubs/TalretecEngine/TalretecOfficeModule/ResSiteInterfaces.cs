// Stand-ins for the engine's site interfaces (TalretecOfficeModule): what the program hands the native engine when it creates it.
namespace TalretecOfficeModule
{
    /// <summary>The framework, as the engine sees it.</summary>
    public interface IOfficeFrameworkSiteCli
    {
    }

    /// <summary>Resources of the shape engine.</summary>
    public interface IShapeEngineResSiteCli
    {
    }

    /// <summary>Resources of the user-interface engine.</summary>
    public interface IUIEngineResSiteCli
    {
    }

    /// <summary>Resources of the text editor.</summary>
    public interface IEditorResSiteCli
    {
    }

    /// <summary>Resources of the table engine.</summary>
    public interface ITableResSiteCli
    {
    }

    /// <summary>Resources of the chart engine.</summary>
    public interface IChartResSiteCli
    {
    }

    /// <summary>Resources of the diagram engine.</summary>
    public interface IDiagramEngineResSiteCli
    {
    }

    /// <summary>The clipboard task pane, as the engine sees it.</summary>
    public interface IClipboardSiteCli
    {
    }
}
