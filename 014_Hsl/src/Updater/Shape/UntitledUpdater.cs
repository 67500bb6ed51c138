/*
 * Declares six updaters, none of which overrides anything, so each behaves exactly as HslUpdater
 * does.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 锁定形状锚点
    /// </summary>
    class LockShapeObjectUpdater : HslUpdater
    {
    }

    class UnLockShapeObjectUpdater : HslUpdater
    {
    }

    class LockShapeObjectAllUpdater : HslUpdater
    {
    }

    class UnLockShapeObjectAllUpdater : HslUpdater
    {
    }

    class ObjectPropertyDlgUpdater : HslUpdater
    {
    }

    class ObjectPropertyWorkspaceUpdater : HslUpdater
    {
    }
}
