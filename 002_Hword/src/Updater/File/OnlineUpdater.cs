/*
 * Adds no members, so visibility comes entirely from HwordIsVisibleUpdater and
 * IOptionalVisibility.
 */
using Talretec.Controls;

namespace Hword.Updater.File
{
    internal class OnlineUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
    }
}
