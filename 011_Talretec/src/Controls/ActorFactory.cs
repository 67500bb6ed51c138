using System.Reflection;
using Talretec.Controls.Manager;
using Talretec.Util;

namespace Talretec.Controls
{
    /// <summary>
    /// Creates IActor instances by type name through reflection.
    /// </summary>
    public class ActorFactory
    {
        /// <summary>
        /// Returns null when the assembly is missing, when no instance is created, or when the
        /// instance does not implement IActor.
        /// </summary>
        protected IActor Create(Assembly assembly, string actorName)
        {
            if (assembly == null)
                return null;

            object obj = ReflectionUtil.CreateInstance(assembly, actorName);
            if (obj == null)
                return null;

            if (obj is IActor)
                return obj as IActor;

            return null;
        }

        /// <summary>
        /// Search order is the entry assembly, then the UI DLL beside the executable, then the
        /// assembly that defines IActor. The first match wins.
        /// </summary>
        public virtual IActor Create(string actorName)
        {
            IActor actor = null;
            actor = Create(Assembly.GetEntryAssembly(), actorName);

            if (actor != null)
                return actor;

            // LoadFile throws if the DLL is absent, so a missing file stops the search before the
            // last assembly is tried.
            Assembly loadAssembly = Assembly.LoadFile(PathManager.ExeDir + "Talretec.Office.UI.dll");
            actor = Create(loadAssembly, actorName);
            if (actor != null)
                return actor;

            Assembly assembly = Assembly.GetAssembly(typeof(IActor));
            actor = Create(assembly, actorName);
            return actor;
        }

    }
}
