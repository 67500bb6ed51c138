namespace Talretec.Builder.Task
{
  /// <summary>
  /// Start commands as HslAppMain compares them with HslCommandParser.HslShellCommand. The values are
  /// the parser's command codes: the base codes (FileNone 0, FileOpen 1, embedded 8) and
  /// HslCommandParser.HslShellCommandType (16 and up); commands the parser never produces get codes
  /// outside both ranges.
  /// </summary>
  public enum CommandId
  {
    /// <summary>No command on the command line.</summary>
    Start = 0,

    /// <summary>Open the files given (none: a new document).</summary>
    Open = 1,

    /// <summary>Make a new document (/n, /new).</summary>
    New = 4,

    /// <summary>Started by OLE to edit an embedded presentation.</summary>
    OpenAsOleBrief = 8,

    /// <summary>Open a document without a frame (/FileOpenNoFrame).</summary>
    PreviewCache = 16,

    /// <summary>Open the preview list only (/l).</summary>
    Preview = 18,

    /// <summary>Export a document to JSON (/doc2json).</summary>
    ConvertDocumentFileTo = 20,

    /// <summary>Import a document from JSON (/json2doc).</summary>
    ConvertTemplateFileTo = 21,

    /// <summary>Export a document to PDF (/doc2pdf).</summary>
    ConvertPDFFileTo = 25,

    OverridePreview = 100,
    OverridePreviewCache = 101,
    ConvertClientOpenGet = 102,
  }
}
