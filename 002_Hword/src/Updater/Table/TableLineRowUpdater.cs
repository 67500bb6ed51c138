/*
 * Table line-row toggle using HwordCheckableUpdater's default behavior unchanged.
 */
using Talretec.Controls;

namespace Hword.Updater.Table
{
    class TableLineRowUpdater : HwordCheckableUpdater
    {
    }
}
