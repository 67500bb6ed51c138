using System.Reflection;
using Talretec.Controls;

namespace MathEditor.Updater
{
    internal class MathEditorUpdaterFactory : UpdaterFactory
    {
        /// <summary>
        /// Updaters are resolved by name from this assembly's types.
        /// </summary>
        public override IUpdater Create(string updaterName)
        {
            return base.Create(Assembly.GetExecutingAssembly(), updaterName);
        }
    }
}
