using System.Reflection;
using Talretec.Util;
using Talretec.Controls.Manager;

namespace Talretec.Controls
{
    public class UpdaterFactory
    {
        /// <summary>
        /// Returns null when the type cannot be created or does not implement IUpdater.
        /// </summary>
        protected IUpdater Create(Assembly assembly, string updaterName)
        {
            object obj = ReflectionUtil.CreateInstance(assembly, updaterName);
            if (obj == null)
            {
                return null;
            }

            if (obj is IUpdater)
            {
                return obj as IUpdater;
            }
            
            return null;
        }

        /// <summary>
        /// Searches the entry assembly first, then the assembly that defines IUpdater, and
        /// returns the first match; the order decides which type wins when names clash.
        /// The first commit loaded "Talretec.Office.UI.dll" and "Talretec.Foundation.UI.dll"
        /// beside the executable instead; in this build both are this one assembly
        /// (Talretec.Foundation.UI, holding Talretec.Office.* and Talretec.Frame.* updaters), and
        /// loading it again by path would give a second copy of IUpdater in another load context.
        /// </summary>
        public virtual IUpdater Create(string updaterName)
        {
            IUpdater updater = null;
            updater = Create(Assembly.GetEntryAssembly(), updaterName);
            if (updater != null)
            {
                return updater; 
            }

            updater = Create(Assembly.GetAssembly(typeof(IUpdater)), updaterName);
            return updater;
        }
    }
}
