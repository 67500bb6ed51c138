using System.Reflection;
using Talretec.Util;
using Talretec.Controls.Manager;

namespace Talretec.Controls
{
    public class UpdaterFactory
    {
        /// <summary>
        /// The type of that name that implements IUpdater (another type of the same name, such as
        /// an actor, is passed over); null when there is none or it cannot be created.
        /// </summary>
        protected IUpdater Create(Assembly assembly, string updaterName)
        {
            object instance = ReflectionUtil.CreateInstance(assembly, updaterName, typeof(IUpdater));
            if (instance == null)
            {
                return null;
            }

            if (instance is IUpdater)
            {
                return instance as IUpdater;
            }
            
            return null;
        }

        /// <summary>
        /// Searches the entry assembly first, then the assembly that defines IUpdater, and
        /// returns the first match; the order decides which type wins when names clash.
        /// The Talretec.Office.* and Talretec.Frame.* updaters are in that one assembly
        /// (Talretec.Foundation.UI); loading it again by path would give a second copy of IUpdater
        /// in another load context.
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
