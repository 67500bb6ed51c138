/*
 * Adds nothing to its base, so the button's enabled state is just the layout check.
 */
namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceLeftScrollUpdater : AnimationWorkspaceButtonBase
    {

    }
}
