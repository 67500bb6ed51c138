// Stand-in for the native equation editor engine (MathAppModule): the equation is a script typed in a plain Win32 edit box (no equation layout or rendering); format, line spacing and zoom are kept in memory.
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace MathAppModule
{
    public class MathAppProxy : IDisposable
    {
        // The editor's action ids (MathEditor.MathEditorAID) that the engine carries out.
        private const int ActionExit = 0xD61A;
        private const int ActionTextColor = 0xD603;
        private const int ActionBold = 0xd518;
        private const int ActionItalic = 0xd519;
        private const int ActionUnderline = 0xd51A;
        private const int ActionStrikeOut = 0xd51B;
        private const int ActionAlignLeft = 0xd520;
        private const int ActionAlignJustify = 0xd523;
        private const int ActionLineSpacing1 = 0xd524;
        private const int ActionLineSpacing3 = 0xd529;
        private const int ActionSpaceBefore = 0xD580;
        private const int ActionSpaceAfter = 0xD581;

        /// <summary>
        /// Line spacing in 1/240 of a line for the LineSpacing1 … LineSpacing3 actions
        /// (1, 1.15, 1.5, 2, 2.5 and 3 lines).
        /// </summary>
        private static readonly short[] LineSpacings = { 240, 276, 360, 480, 600, 720 };

        /// <summary>
        /// Zoom ratios in percent, in the order of the zoom combo's items.
        /// </summary>
        private static readonly int[] ZoomRatios = { 50, 75, 100, 125, 150, 200, 300, 400 };

        /// <summary>
        /// Space that the "add space before/after paragraph" actions put in, in twips (12 pt).
        /// </summary>
        private const short ParagraphSpace = 240;

        private CMathDataSet dataSet;
        private MathEditorUIHelper uiHelper;
        private IMathEditorFrameSiteCli frameSite;
        private IntPtr frameHandle = IntPtr.Zero;
        private IntPtr viewHandle = IntPtr.Zero;
        private string script = string.Empty;

        private bool bold;
        private bool italic;
        private bool underline;
        private bool strikeOut;
        private int paraAlign;
        // ARGB, opaque black at first; kept as a number so the engine's state needs no WPF type.
        private uint fontColor = 0xFF000000;
        private double fontSize = 200;
        private sbyte lineRule;
        private short lineSpacing = 240;
        private short spaceBefore;
        private short spaceAfter;
        private int zoomIndex = 2;

        /// <summary>
        /// Takes the equation to edit from the host's set; fails without a set.
        /// </summary>
        public bool InitInstance(CMathDataSet managedSet)
        {
            if (managedSet == null || managedSet.Set == null)
            {
                return false;
            }

            dataSet = managedSet;
            script = dataSet.Set.GetString(MathDataItem.Script) ?? string.Empty;
            dataSet.Set.SetInt(MathDataItem.Result, 4, 0);
            uiHelper = new MathEditorUIHelper();
            return true;
        }

        public void ExitInstance()
        {
            if (viewHandle != IntPtr.Zero)
            {
                script = ReadViewText();
                NativeMethods.DestroyWindow(viewHandle);
                viewHandle = IntPtr.Zero;
            }
            frameHandle = IntPtr.Zero;
            frameSite = null;
        }

        public void Dispose()
        {
            ExitInstance();
            uiHelper = null;
            dataSet = null;
        }

        public void SetFrameSiteCli(IMathEditorFrameSiteCli site)
        {
            frameSite = site;
        }

        /// <summary>
        /// The engine's frame lives in the host window given; there is none without it.
        /// </summary>
        public bool CreateFrame(IntPtr windowHandle)
        {
            frameHandle = windowHandle;
            return frameHandle != IntPtr.Zero;
        }

        /// <summary>
        /// Creates the view, a multi-line edit box holding the script, as a child of the frame's
        /// window.
        /// </summary>
        public bool CreateView()
        {
            if (frameHandle == IntPtr.Zero)
            {
                return false;
            }

            if (viewHandle == IntPtr.Zero)
            {
                viewHandle = NativeMethods.CreateWindowEx(0, "EDIT", script,
                    NativeMethods.WS_CHILD | NativeMethods.WS_VISIBLE | NativeMethods.WS_VSCROLL | NativeMethods.ES_MULTILINE | NativeMethods.ES_AUTOVSCROLL | NativeMethods.ES_WANTRETURN,
                    0, 0, 100, 100, frameHandle, IntPtr.Zero, NativeMethods.GetModuleHandle(null), IntPtr.Zero);
            }
            return viewHandle != IntPtr.Zero;
        }

        public IntPtr GetViewHandle()
        {
            return viewHandle;
        }

        public void SetFocusMainView()
        {
            if (viewHandle != IntPtr.Zero)
            {
                NativeMethods.SetFocus(viewHandle);
            }
        }

        /// <summary>
        /// The frame may always close; closing without "insert" leaves the host's equation as it
        /// was.
        /// </summary>
        public bool OnClose()
        {
            return true;
        }

        public MathEditorUIHelper GetUIHelper()
        {
            return uiHelper;
        }

        /// <summary>
        /// Carries out an editor action; false for an action the engine doesn't know.
        /// </summary>
        public bool SendCommandMessage(int actionId)
        {
            switch (actionId)
            {
                case ActionExit:
                    return Commit();
                case ActionTextColor:
                    return true;
                case ActionBold:
                    bold = !bold;
                    return true;
                case ActionItalic:
                    italic = !italic;
                    return true;
                case ActionUnderline:
                    underline = !underline;
                    return true;
                case ActionStrikeOut:
                    strikeOut = !strikeOut;
                    return true;
                case ActionSpaceBefore:
                    spaceBefore = spaceBefore > 0 ? (short)0 : ParagraphSpace;
                    return true;
                case ActionSpaceAfter:
                    spaceAfter = spaceAfter > 0 ? (short)0 : ParagraphSpace;
                    return true;
            }

            if (actionId >= ActionAlignLeft && actionId <= ActionAlignJustify)
            {
                paraAlign = actionId - ActionAlignLeft;
                return true;
            }

            if (actionId >= ActionLineSpacing1 && actionId <= ActionLineSpacing3)
            {
                lineRule = 0;
                lineSpacing = LineSpacings[actionId - ActionLineSpacing1];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts a gallery's preset in at the caret (or, without a view, at the end of the script).
        /// A preview changes nothing. False for an item the gallery doesn't have.
        /// </summary>
        public bool ExecuteGroupItemSelected(int ctrlId, int groupIndex, int itemIndex, bool preview)
        {
            string preset = MathPresets.Get(ctrlId, groupIndex, itemIndex);
            if (preset == null)
            {
                return false;
            }
            if (preview)
            {
                return true;
            }

            if (viewHandle != IntPtr.Zero)
            {
                NativeMethods.SendMessage(viewHandle, NativeMethods.EM_REPLACESEL, new IntPtr(1), preset);
            }
            else
            {
                script = script.Length == 0 ? preset : script + " " + preset;
            }

            if (frameSite != null)
            {
                frameSite.OnCaretPositionChanged();
            }
            return true;
        }

        public bool OnSelZoomRatioCombo(int index)
        {
            if (index < 0 || index >= ZoomRatios.Length)
            {
                return false;
            }

            zoomIndex = index;
            if (frameSite != null)
            {
                frameSite.OnZoomSelChanged();
            }
            return true;
        }

        public int GetZoomComboIndex()
        {
            return zoomIndex;
        }

        /// <summary>
        /// Keeps the size in twips, the size combo's base unit (200 is 10 pt); 0 and below are
        /// refused.
        /// </summary>
        public bool OnSelFontSizeCombo(double size)
        {
            if (size <= 0)
            {
                return false;
            }
            fontSize = size;
            return true;
        }

        public double GetFontSize()
        {
            return fontSize;
        }

        public void OnTextColorChanged(Color color)
        {
            fontColor = (uint)color.A << 24 | (uint)color.R << 16 | (uint)color.G << 8 | color.B;
        }

        public Color GetFontColor()
        {
            return Color.FromArgb((byte)(fontColor >> 24), (byte)(fontColor >> 16), (byte)(fontColor >> 8), (byte)fontColor);
        }

        public bool GetFontBold()
        {
            return bold;
        }

        public bool GetFontItalic()
        {
            return italic;
        }

        public bool GetUnderline()
        {
            return underline;
        }

        public bool GetFontStrike()
        {
            return strikeOut;
        }

        /// <summary>
        /// 0 left, 1 centre, 2 right, 3 justified.
        /// </summary>
        public int GetParaAlign()
        {
            return paraAlign;
        }

        /// <summary>
        /// Rule 0 is a multiple of the line in 1/240 units, rule 2 an exact height in twips; the
        /// space before and after is in twips.
        /// </summary>
        public void GetLineSpacing(ref sbyte rule, ref short spacing, ref short before, ref short after)
        {
            rule = lineRule;
            spacing = lineSpacing;
            before = spaceBefore;
            after = spaceAfter;
        }

        /// <summary>
        /// A negative spacing, space before or space after leaves that value as it was (the rule
        /// goes with the spacing). The space before and after comes in points (the line-spacing
        /// dialog's twips divided by 20) and is kept in twips.
        /// </summary>
        public void SetLineSpacing(sbyte rule, short spacing, short before, short after)
        {
            if (spacing >= 0)
            {
                lineRule = rule;
                lineSpacing = spacing;
            }
            if (before >= 0)
            {
                spaceBefore = (short)(before * 20);
            }
            if (after >= 0)
            {
                spaceAfter = (short)(after * 20);
            }
        }

        /// <summary>
        /// "Insert": the script goes back to the host in its set, marked as inserted.
        /// </summary>
        private bool Commit()
        {
            if (dataSet == null)
            {
                return false;
            }

            if (viewHandle != IntPtr.Zero)
            {
                script = ReadViewText();
            }
            dataSet.Set.SetString(MathDataItem.Script, script);
            dataSet.Set.SetInt(MathDataItem.Result, 4, 1);
            return true;
        }

        private string ReadViewText()
        {
            int length = NativeMethods.GetWindowTextLength(viewHandle);
            StringBuilder text = new StringBuilder(length + 1);
            NativeMethods.GetWindowText(viewHandle, text, text.Capacity);
            return text.ToString();
        }

        private static class NativeMethods
        {
            public const int WS_CHILD = 0x40000000;
            public const int WS_VISIBLE = 0x10000000;
            public const int WS_VSCROLL = 0x00200000;
            public const int ES_MULTILINE = 0x0004;
            public const int ES_AUTOVSCROLL = 0x0040;
            public const int ES_WANTRETURN = 0x1000;
            public const int EM_REPLACESEL = 0x00C2;

            [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
                int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

            [DllImport("user32.dll")]
            public static extern bool DestroyWindow(IntPtr hwnd);

            [DllImport("user32.dll")]
            public static extern IntPtr SetFocus(IntPtr hwnd);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, string lParam);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern int GetWindowTextLength(IntPtr hwnd);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern int GetWindowText(IntPtr hwnd, StringBuilder text, int maxCount);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr GetModuleHandle(string moduleName);
        }
    }
}
