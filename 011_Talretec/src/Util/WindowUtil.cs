/*
 * Brings a loaded WPF window to the front. When another thread owns the foreground window, this
 * thread's input is attached to that thread for the duration of Activate.
 */
using Talretec.Controls.Native;
using System.Windows;

namespace Talretec.Util
{
    public sealed class WindowUtil
    {
        public static bool TryActivate(Window window)
        {
            if (!window.IsLoaded)
            {
                return false;
            }

            bool result = false;
            System.IntPtr hWnd = NativeMethods.GetForegroundWindow();
            if (hWnd != System.IntPtr.Zero)
            {
                uint pId, cId;

                // With a null second argument this returns the ID of the thread that created the
                // foreground window, which is then compared with the calling thread.
                pId = NativeMethods.GetWindowThreadProcessId(hWnd, System.IntPtr.Zero);
                cId = NativeMethods.GetCurrentThreadId();
                if (pId != cId)
                {
                    bool isAttached = false;
                    try
                    {
                        // If attaching fails or throws, Activate is not called and false is
                        // returned; the finally detaches only when attaching succeeded.
                        isAttached = NativeMethods.AttachThreadInput(pId, cId, true);
                        if (isAttached)
                        {
                            result = window.Activate();
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        if (isAttached)
                        {
                            NativeMethods.AttachThreadInput(pId, cId, false);
                        }
                    }
                }
                else
                {
                    result = window.Activate();
                }
            }
            else
            {
                result = window.Activate();
            }

            return result;
        }
    }
}
