using System;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Win32 RECT, in pixels unless a method says otherwise.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public int Width
        {
            get { return this.right - this.left; }
        }

        public int Height
        {
            get { return this.bottom - this.top; }
        }

        public RECT PixelRectToDipRect()
        {
            return CoordinateUtil.PixelRectToDipRect(this);
        }
    }

    /// <summary>
    /// Win32 POINT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;

        public POINT(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// MONITORINFO of GetMonitorInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public sealed class MONITORINFO
    {
        public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
        public RECT rcMonitor;
        public RECT rcWork;
        public int dwFlags;
    }

    /// <summary>
    /// MINMAXINFO sent with WM_GETMINMAXINFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }

    /// <summary>
    /// MSLLHOOKSTRUCT passed to a low-level mouse hook.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HOOKINFO
    {
        public POINT pt;
        public int mouseData;
        public int flags;
        public int time;
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// APPBARDATA of SHAppBarMessage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        public int cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public uint uEdge;
        public RECT rc;
        public IntPtr lParam;

        public APPBARDATA(IntPtr hWnd)
        {
            this.cbSize = Marshal.SizeOf(typeof(APPBARDATA));
            this.hWnd = hWnd;
            this.uCallbackMessage = 0;
            this.uEdge = 0;
            this.rc = new RECT();
            this.lParam = IntPtr.Zero;
        }
    }

    /// <summary>
    /// MENUITEMINFO of GetMenuItemInfo. The caption is read into the buffer given to the
    /// constructor, cch characters at most.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public sealed class MENUITEMINFO : IDisposable
    {
        public uint cbSize = (uint)Marshal.SizeOf(typeof(MENUITEMINFO));
        public MenuItemInfoMask fMask;
        public uint fType;
        public uint fState;
        public uint wID;
        public IntPtr hSubMenu;
        public IntPtr hbmpChecked;
        public IntPtr hbmpUnchecked;
        public IntPtr dwItemData;
        public IntPtr dwTypeData;
        public uint cch;
        public IntPtr hbmpItem;

        public MENUITEMINFO(IntPtr buffer)
        {
            this.dwTypeData = buffer;
        }

        public string GetCaption()
        {
            if (this.dwTypeData == IntPtr.Zero)
                return null;

            return Marshal.PtrToStringUni(this.dwTypeData, (int)this.cch);
        }

        /// <summary>
        /// Drops the buffer pointer; the buffer itself belongs to the caller.
        /// </summary>
        public void Dispose()
        {
            this.dwTypeData = IntPtr.Zero;
        }
    }

    /// <summary>
    /// MIIM_* flags of MENUITEMINFO.fMask.
    /// </summary>
    [Flags]
    public enum MenuItemInfoMask : uint
    {
        STATE = 0x0001,
        ID = 0x0002,
        SUBMENU = 0x0004,
        CHECKMARKS = 0x0008,
        TYPE = 0x0010,
        DATA = 0x0020,
        STRING = 0x0040,
        BITMAP = 0x0080,
        FTYPE = 0x0100
    }

    /// <summary>
    /// MFT_* menu item types.
    /// </summary>
    public enum MenuItemType : uint
    {
        String = 0x0000,
        Separator = 0x0800
    }

    /// <summary>
    /// MF_* flags of InsertMenu and RemoveMenu.
    /// </summary>
    [Flags]
    public enum MenuFlags : uint
    {
        MF_BYPOSITION = 0x0400,
        MF_SEPARATOR = 0x0800
    }

    public enum SystemMetric
    {
        SM_CMONITORS = 80
    }

    public enum SPI : uint
    {
        SPI_GETWORKAREA = 0x0030
    }

    public enum MONITOR : uint
    {
        MONITOR_DEFAULTTONEAREST = 2
    }

    public enum ASSOCF : uint
    {
        ASSOCF_NONE = 0
    }

    public enum ASSOCSTR
    {
        ASSOCSTR_EXECUTABLE = 2
    }

    public enum ShowCommands
    {
        SW_SHOW = 5
    }

    public enum HTMLHelpCommand : uint
    {
        HH_DISPLAY_TOPIC = 0
    }

    public enum ShowWindowConsts
    {
        SW_HIDE = 0,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_MAXIMIZE = 3,
        SW_RESTORE = 9
    }

    /// <summary>
    /// Virtual keys read with GetKeyState; NULL is the "not pressed" result.
    /// </summary>
    public enum UiVirtualKeys
    {
        NULL = 0,
        VK_LBUTTON = 0x01,
        VK_RBUTTON = 0x02,
        VK_MBUTTON = 0x04
    }

    public static class GWL
    {
        public const int GWL_STYLE = -16;
    }

    public static class GW
    {
        public const int GW_OWNER = 4;
    }

    public static class GetWindowConstants
    {
        public const int GW_OWNER = 4;
    }

    public static class WS
    {
        public const int WS_SYSMENU = 0x00080000;
    }

    public static class Constants
    {
        /// <summary>
        /// Low-level hook types.
        /// </summary>
        public enum WM
        {
            WH_KEYBOARD_LL = 13,
            WH_MOUSE_LL = 14
        }
    }

    /// <summary>
    /// One monitor: its whole area and its work area, in DIPs.
    /// </summary>
    public sealed class DisplayInfo
    {
        public string Availability { get; set; }

        public string ScreenWidth { get; set; }

        public string ScreenHeight { get; set; }

        public RECT MonitorArea { get; set; }

        public RECT WorkArea { get; set; }
    }

    /// <summary>
    /// The monitors of this machine, in enumeration order.
    /// </summary>
    public sealed class DisplayInfoCollection : System.Collections.Generic.List<DisplayInfo>
    {
    }
}
