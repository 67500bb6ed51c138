using System.Reflection;
using Talretec.Controls;

namespace MathEditor.Updater
{
    internal class MathEditorUpdaterFactory : UpdaterFactory
    {
        /// <summary>
        /// Updaters are resolved by name from this assembly's types; the frame's own commands
        /// (common_commands.xml, such as AddinMenus) get the framework's updaters.
        /// </summary>
        public override IUpdater Create(string updaterName)
        {
            return base.Create(Assembly.GetExecutingAssembly(), updaterName) ?? base.Create(typeof(IUpdater).Assembly, updaterName);
        }
    }
}
