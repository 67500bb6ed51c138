/*
 * Keeps at most one DevWindow alive: GetDevWindow creates it on first use, and its Closed handler
 * unhooks itself and clears the cached field, so the next call builds a fresh window.
 */
using Talretec.Controls.Native;
using System;

namespace Talretec.Util
{
    public sealed class DevModeUtil
    {
        private static DevWindow devWindow;

        public static DevWindow GetDevWindow()
        {
            if (null == devWindow)
            {
                devWindow = new DevWindow();
                devWindow.Closed += DevWindow_Closed;
            }
            return devWindow;
        }

        private static void DevWindow_Closed(object sender, EventArgs e)
        {
            devWindow.Closed -= DevWindow_Closed;
            devWindow = null;
        }
    }
}
