// Stand-in members of the presentation engine's helpers (image manager, translator, workspace animation, marker, printers) that 014 calls; state kept in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace HslAppModule
{
  public partial class HslFrameProxy : IDisposable
  {
    /// <summary>Releases the frame's document; the proxy is not used afterwards.</summary>
    public void Dispose()
    {
      CloseDocument();
    }
  }

  public partial class HslUIImageManager
  {
    /// <summary>
    /// Whether an owner-drawn gallery item has to be drawn again: only the first time it is
    /// asked for (the stand-in's item pictures are plain names, their captions come anew).
    /// </summary>
    public bool IsResetOwnerDraw(int controlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
    {
      string key = string.Format("{0}|{1}|{2}|{3}|{4}", controlId, groupIndex, itemIndex, imageWidth, imageHeight);
      bool isNew = !drawnItems.Contains(key);
      drawnItems.Add(key);
      return isNew;
    }

    private readonly HashSet<string> drawnItems = new HashSet<string>();
  }

  public partial class HslTranslateManager
  {
    private int totalAmount;
    private int remainAmount;
    private bool isStopped;

    /// <summary>Characters of the current translation job, and how many are still to translate.</summary>
    public int GetTranslateTotalAmount() { return totalAmount; }
    public int GetTranslateRemainAmount() { return remainAmount; }

    /// <summary>Stops the current translation job; what is left stays untranslated.</summary>
    public void OnTranslateStop()
    {
      isStopped = true;
      remainAmount = 0;
    }

    public bool IsStopped() { return isStopped; }

    /// <summary>The copy of the document saved before the last translation, or null.</summary>
    public string GetPreviousTempPath()
    {
      return StandInState.Get<string>(this, "PreviousTempPath");
    }
  }

  public partial class HslWSAnimationBase
  {
    /// <summary>Previews the animations at the given list positions; true when there was one to run.</summary>
    public bool Notify_RunPreview(List<int> selectedIndexList)
    {
      return selectedIndexList != null && selectedIndexList.Count > 0;
    }
  }

  public partial class HslMarker
  {
    /// <summary>Clears the selection (all shapes, and the slide selection too when isAll).</summary>
    public void UnselectAll(bool isAll)
    {
      if (Frame != null)
        Frame.SelectObject(default(KeyValuePair<string, int>), 0, 0);
    }
  }

  public partial class HslPrinterManager
  {
    private string activePrinter;

    public void SetActivePrinter(string printerName) { activePrinter = printerName; }
    /// <summary>The printer last chosen in the print dialog, else the system's default printer (none: "").</summary>
    public string GetActivePrinter() { return activePrinter ?? new System.Drawing.Printing.PrinterSettings().PrinterName; }

    /// <summary>Printing to a PDF file needs a writable target folder.</summary>
    public bool IsEnabledPrintToPDF(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
        return false;
      string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
      return Directory.Exists(dir);
    }
  }
}

namespace HslAppModule
{
  public partial class HslMarker
  {
    /// <summary>The frame whose document this marker belongs to.</summary>
    public HslFrameProxy Frame { get; internal set; }
  }
}
