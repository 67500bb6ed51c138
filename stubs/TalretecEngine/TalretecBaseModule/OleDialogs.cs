// Stand-ins for the engine's OLE dialogs (TalretecBaseModule): paste special and insert object, chosen without the native OLE user interface.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TalretecBaseModule
{
    /// <summary>
    /// Clipboard formats the OLE dialogs offer besides the standard ones.
    /// </summary>
    public static class ClipboardFormat
    {
        public static readonly uint EmbeddedObject = (uint)DataFormats.GetFormat("Embedded Object").Id;

        public static readonly uint LinkSource = (uint)DataFormats.GetFormat("Link Source").Id;
    }

    /// <summary>
    /// What the user chose in an OLE dialog.
    /// </summary>
    public class OLEInfo
    {
        /// <summary>Paste or insert mode: 0 embed or create new, 1 link or create from file.</summary>
        public int SelectedType { get; set; }

        public int ClipboardFormat { get; set; }

        /// <summary>1 shows the content, 4 shows an icon.</summary>
        public int DrawAspect { get; set; }

        public string IconPath { get; set; }

        public int IconMM { get; set; }

        public int IconWidth { get; set; }

        public int IconHeight { get; set; }

        public string FilePath { get; set; }

        public Guid GUID { get; set; }
    }

    /// <summary>
    /// Paste special. The program lists the formats it can paste, in order of preference; the
    /// choice is the first of them that the system clipboard holds now.
    /// </summary>
    public class PasteSpecialOLEDlg : IDisposable
    {
        private const int DrawContent = 1;

        private sealed class Format
        {
            public uint ClipboardFormat;
            public uint Tymed;
            public string Label;
            public bool AsObject;
            public bool AsLink;
        }

        private readonly IntPtr owner;
        private readonly List<Format> formats = new List<Format>();
        private string caption;

        public PasteSpecialOLEDlg(IntPtr owner)
        {
            this.owner = owner;
        }

        public OLEInfo SelectedOLEInfo { get; private set; }

        public void AddFormat(uint clipboardFormat, uint tymed, string label, bool asObject, bool asLink)
        {
            formats.Add(new Format { ClipboardFormat = clipboardFormat, Tymed = tymed, Label = label, AsObject = asObject, AsLink = asLink });
        }

        public void SetCaption(string caption)
        {
            this.caption = caption;
        }

        /// <summary>
        /// True when the clipboard holds one of the listed formats; SelectedOLEInfo then names it.
        /// </summary>
        public bool ShowDialog()
        {
            SelectedOLEInfo = null;
            IDataObject data = Clipboard.GetDataObject();
            if (data == null)
            {
                return false;
            }
            foreach (Format format in formats)
            {
                string name = DataFormats.GetFormat((int)format.ClipboardFormat).Name;
                if (data.GetDataPresent(name, false))
                {
                    SelectedOLEInfo = new OLEInfo
                    {
                        SelectedType = format.AsLink ? 1 : 0,
                        ClipboardFormat = (int)format.ClipboardFormat,
                        DrawAspect = DrawContent
                    };
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            formats.Clear();
        }
    }

    /// <summary>
    /// Insert object, from a file: the system open dialog picks the file, which is inserted as an
    /// object shown with its content.
    /// </summary>
    public class InsertOLEDlg : IDisposable
    {
        private const int CreateFromFile = 1;
        private const int DrawContent = 1;

        private readonly IntPtr owner;
        private readonly List<Guid> excludedClassIds = new List<Guid>();

        public InsertOLEDlg(IntPtr owner)
        {
            this.owner = owner;
        }

        public OLEInfo SelectedOLEInfo { get; private set; }

        /// <summary>
        /// Object classes that must not be offered for insertion.
        /// </summary>
        public void SetClassIdExclude(List<Guid> classIds)
        {
            excludedClassIds.Clear();
            if (classIds != null)
            {
                excludedClassIds.AddRange(classIds);
            }
        }

        public bool ShowDialog()
        {
            SelectedOLEInfo = null;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                NativeWindow ownerWindow = new NativeWindow();
                if (owner != IntPtr.Zero)
                {
                    ownerWindow.AssignHandle(owner);
                }
                try
                {
                    if (dialog.ShowDialog(ownerWindow) != DialogResult.OK || !File.Exists(dialog.FileName))
                    {
                        return false;
                    }
                }
                finally
                {
                    if (owner != IntPtr.Zero)
                    {
                        ownerWindow.ReleaseHandle();
                    }
                }
                SelectedOLEInfo = new OLEInfo
                {
                    SelectedType = CreateFromFile,
                    DrawAspect = DrawContent,
                    FilePath = dialog.FileName,
                    GUID = Guid.Empty
                };
                return true;
            }
        }

        public void Dispose()
        {
            excludedClassIds.Clear();
        }
    }
}
