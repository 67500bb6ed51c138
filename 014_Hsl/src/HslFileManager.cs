using Hsl.Define;
using HslAppModule;
using System;
using System.IO;

namespace Hsl
{
  /// <summary>
  /// Opens, creates, saves, prints and converts documents for the start-up commands and the file
  /// actors: it finds or makes the frame a document goes into (a document already open is only
  /// brought to the front, an empty current frame is reused) and hands the work to that frame.
  /// </summary>
  internal sealed class HslFileManager
  {
    private static readonly HslFileManager s_Instance = new HslFileManager();

    private HslFileManager()
    {
    }

    public static HslFileManager Instance
    {
      get { return s_Instance; }
    }

    /// <summary>A new document in an empty frame, shown or kept hidden (OLE and automation starts).</summary>
    public bool NewDocument(bool isShow)
    {
      HslFrame frame = GetEmptyFrame();
      if (frame == null)
        return false;
      if (frame.NewDocument(isShow, HslApp.Instance.IsDefaultNewDocument) != (int)ReturnTypeValue.Success)
        return false;
      frame.InitFrameLayout(false);
      return true;
    }

    public bool OpenDocument(string filePath, bool isShow)
    {
      return OpenDocument(filePath, isShow, false, false, false);
    }

    /// <summary>
    /// Opens filePath. isShowFile starts the slide show once it is open; isCopy marks a temporary
    /// or template copy, which is not added to the recent documents. A file that is already open
    /// only has its frame activated.
    /// </summary>
    public bool OpenDocument(string filePath, bool isShow, bool isReadOnly, bool isShowFile, bool isCopy)
    {
      if (string.IsNullOrEmpty(filePath))
        return false;

      HslFrame opened = HslApp.Instance.GetFrame(filePath);
      if (opened != null)
      {
        if (isShow)
          opened.Activate();
        return true;
      }

      HslFrame current = HslApp.Instance.Current;
      HslFrame frame = GetEmptyFrame();
      if (frame == null)
        return false;

      if (frame.OpenDocument(filePath, null, false, isReadOnly, isShowFile) != (int)ReturnTypeValue.Success)
      {
        // A frame made for a file that can't be opened goes again; the current one keeps its document.
        if (current != null && frame != current)
          frame.CloseForceFrame();
        return false;
      }

      // Once a shown file has opened, an untouched new presentation gives way to it: its window closes.
      if (isShow && current != null && frame != current && current.GiveWayToOpenedFile())
        current.CloseForceFrame();
      frame.InitFrameLayout(!isCopy);
      // The start page gives way to a shown file; its closing lays the file out (Launcher_Closed).
      if (isShow && frame.FrameWindow.Launcher != null)
        frame.FrameWindow.Launcher.Close();
      if (isShow)
        frame.ShowFrame(true);
      if (isShowFile)
        frame.ExecuteAction(HslAID.HSLAID_RUN_SHOW);
      return true;
    }

    /// <summary>Saves the frame's document to filePath (as a new file when isSaveAs).</summary>
    public bool SaveDocument(HslFrame frame, string filePath, bool isSaveAs)
    {
      if (frame == null || string.IsNullOrEmpty(filePath))
        return false;
      if (!frame.PreSaveDocument(filePath))
        return false;
      bool isSaved = frame.SaveDocument(filePath, isSaveAs, false) == (int)ReturnTypeValue.Success;
      if (isSaved)
        frame.PostSaveDocument(filePath);
      return isSaved;
    }

    /// <summary>
    /// Prints filePath on printerName (the default printer when empty): what to print, the
    /// handout page count and the colour come from the command line.
    /// </summary>
    public bool PrintDocument(string filePath, string printerName, int printOption, int pageCount, int colorType)
    {
      HslFrame frame = OpenHidden(filePath);
      if (frame == null)
        return false;
      return frame.FrameProxy.PrintDocument(printerName, printOption, pageCount, colorType);
    }

    public bool ExportJsonDocument(string filePath, string destPath, string docId, bool isDB, bool isCollection)
    {
      return Export(filePath, destPath, "json", 0f, 0, 0, docId, isDB, isCollection);
    }

    public bool ImportJsonDocument(string sourceFileName, string zipFileName, string extractDir, string docId, bool isDB, bool isCollection)
    {
      if (string.IsNullOrEmpty(sourceFileName) || !File.Exists(sourceFileName))
        return false;
      HslFrame frame = GetEmptyFrame();
      if (frame == null)
        return false;
      return frame.FrameProxy.ImportJson(sourceFileName, zipFileName, extractDir);
    }

    public bool ExportHtml(string filePath, string destPath)
    {
      return Export(filePath, destPath, "html");
    }

    public bool ExportImage(string filePath, string destPath, string imageType, float resolution, int width, int height)
    {
      return Export(filePath, destPath, string.IsNullOrEmpty(imageType) ? "png" : imageType, resolution, width, height);
    }

    public bool ExportText(string filePath, string destPath)
    {
      return Export(filePath, destPath, "txt");
    }

    public bool ExportPdf(string filePath, string destPath)
    {
      return Export(filePath, destPath, "pdf");
    }

    /// <summary>
    /// Opens filePath hidden and writes it to destPath in format, with the image size and JSON
    /// document options the command line gave. A frame opened for it is closed again, but for the
    /// last one: the start closes that once the result has been reported (HslAppMain.StartApp).
    /// </summary>
    private bool Export(string filePath, string destPath, string format, float resolution = 0f, int width = 0, int height = 0, string docId = null, bool isDB = false, bool isCollection = false)
    {
      if (string.IsNullOrEmpty(destPath))
        return false;
      HslFrame opened = HslApp.Instance.GetFrame(filePath);
      HslFrame frame = OpenHidden(filePath);
      if (frame == null)
        return false;
      bool isExported = frame.FrameProxy.ExportDocument(destPath, format, resolution, width, height, docId, isDB, isCollection);
      if (frame != opened && HslApp.Instance.GetFrameCount() > 1)
        frame.CloseForceFrame();
      return isExported;
    }

    private HslFrame OpenHidden(string filePath)
    {
      if (!OpenDocument(filePath, false, true, false, true))
        return null;
      return HslApp.Instance.GetFrame(filePath);
    }

    /// <summary>The current frame when it holds no document yet, else a new frame (null past the window limit).</summary>
    private static HslFrame GetEmptyFrame()
    {
      HslFrame frame = HslApp.Instance.Current;
      if (frame == null || frame.IsAttachDocument())
      {
        frame = HslApp.Instance.CreateFrame();
        if (frame == null)
          return null;
      }
      frame.Init();
      return frame;
    }
  }
}
