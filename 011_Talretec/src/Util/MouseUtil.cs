/*
 * Reports whether the left, right or middle mouse button is held at the moment of the call, by
 * testing the high bit (0x8000) of each button's GetKeyState value; the first held button returns
 * true.
 */
using Talretec.Controls.Native;

namespace Talretec.Util
{
    public sealed class MouseUtil
    {
        public static bool IsMouseButtonDown()
        {
            // 마우스 버튼(왼쪽, 오른쪽, 가운데)이 눌려진 상태그림
            if ((NativeMethods.GetKeyState((int)UiVirtualKeys.VK_LBUTTON) & 0x8000) != (int)UiVirtualKeys.NULL) return true;
            if ((NativeMethods.GetKeyState((int)UiVirtualKeys.VK_RBUTTON) & 0x8000) != (int)UiVirtualKeys.NULL) return true;
            if ((NativeMethods.GetKeyState((int)UiVirtualKeys.VK_MBUTTON) & 0x8000) != (int)UiVirtualKeys.NULL) return true;

            return false;
        }
    }
}
