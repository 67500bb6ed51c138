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
        /// Searches the entry assembly first, then the two DLLs in the executable directory, and
        /// returns the first match; the order decides which type wins when names clash.
        /// </summary>
        public virtual IUpdater Create(string updaterName)
        {
            IUpdater updater = null;
            updater = Create(Assembly.GetEntryAssembly(), updaterName);
            if (updater != null)
            {
                return updater; 
            }
 
            
            // Assembly.LoadFile throws if the file is missing, so a name not found in the entry
            // assembly depends on these DLLs existing.
            Assembly assembly = Assembly.LoadFile(PathManager.ExeDir + "Talretec.Office.UI.dll");
            updater = Create(assembly, updaterName);
            if (updater != null)
            {
                return updater;
            }


            assembly = Assembly.LoadFile(PathManager.ExeDir + "Talretec.Foundation.UI.dll");
            updater = Create(assembly, updaterName);
            return updater;
        }
    }
}
