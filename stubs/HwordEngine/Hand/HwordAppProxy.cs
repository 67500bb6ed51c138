// Stand-in for the engine's application object: creates frames and documents in memory (no native engine, no file parsing).
using System.IO;

namespace HwordAppModule
{
    public partial class HwordAppProxy
    {
        private bool initialized;

        /// <summary>
        /// The program's framework, whose default unit the engine's display unit starts from.
        /// </summary>
        internal static Talretec.Controls.Framework Framework { get; private set; }

        /// <summary>
        /// The engine takes the culture its paths name (${Culture}) from the program's framework.
        /// </summary>
        public HwordAppProxy(TalretecOfficeModule.IOfficeFrameworkSiteCli framework, Talretec.Frame.ShapeEngineResSite shapeEngineResSite, Talretec.Frame.UIEngineResSite uiEngineResSite,
            Talretec.Frame.EditorResSite editorResSite, Talretec.Frame.ChartResSite chartResSite, Talretec.Frame.DiagramEngineResSite diagramResSite)
        {
            Talretec.Controls.Framework site = framework as Talretec.Controls.Framework;
            if (site != null)
            {
                TalretecOfficeModule.PathUtil.ProgramCulture = site.GetCulture;
                Framework = site;
            }
        }

        /// <summary>
        /// The stand-in always has its (managed) instance.
        /// </summary>
        public bool IsValidNativeInstance()
        {
            return true;
        }

        public void InitInstance()
        {
            initialized = true;
        }

        public bool PostInitInstance()
        {
            return initialized;
        }

        public void ExitInstance()
        {
            initialized = false;
        }

        public HwordFrameProxy CreateFrame()
        {
            return new HwordFrameProxy();
        }

        /// <summary>
        /// A new untitled document made from the default template, the one the start page's New
        /// opens (actorLauncher: IDS_DEFAULT_TEMPLATE_NAME, "Normal", under the program's culture).
        /// </summary>
        public HwordDocProxy NewDocument()
        {
            return HwordDocProxy.FromTemplate(TalretecOfficeModule.PathUtil.PathToAbsolute(@"${App}\Hword\Docx\${Culture}\Normal.hwdt"));
        }

        /// <summary>
        /// A document for an existing file (or, with attribute 8, an online address); with
        /// attribute 1 or 4 (a new document, a template) a new untitled document made from the
        /// file. Null when the file is not there.
        /// </summary>
        public HwordDocProxy OpenDocument(string path, int openType, int openAttr)
        {
            if (string.IsNullOrEmpty(path) || ((openAttr & 8) == 0 && !File.Exists(path)))
            {
                return null;
            }
            return (openAttr & 5) != 0 ? HwordDocProxy.FromTemplate(path) : new HwordDocProxy(path);
        }
    }
}

namespace HwordAppModule
{
    public partial class HwordAppProxy : System.IDisposable
    {
        public void Dispose()
        {
            initialized = false;
        }
    }

    public partial class CHwordEngineSiteProxy : System.IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class HwordFrameProxy
    {
        /// <summary>
        /// The engine's font list info: this machine's fonts in the engine's categories.
        /// </summary>
        public System.IntPtr GetFontListInfo()
        {
            return TalretecOfficeModule.FontListInfo.Installed.Handle;
        }
    }
}

namespace HwordAppModule
{
    public partial class HwordFrameProxy
    {
        /// <summary>
        /// The online (server) id of the frame's document; empty for a local one.
        /// </summary>
        public string GetServerFileId()
        {
            return StandInState.Get<string>(this, "ServerFileId") ?? string.Empty;
        }

        /// <summary>
        /// A path on this machine (or a new document's empty one) is local; an address of another
        /// scheme (http, https, a cloud service's) is not.
        /// </summary>
        public bool IsURILocalPath(string path)
        {
            System.Uri uri;
            return !System.Uri.TryCreate(path, System.UriKind.Absolute, out uri) || uri.IsFile;
        }
    }
}

namespace HwordAppModule
{
    public partial class CHwordDrawTemplateMgr : System.IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class CHwordFileTemplateMgr : System.IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class HwordSpellingHelper : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
