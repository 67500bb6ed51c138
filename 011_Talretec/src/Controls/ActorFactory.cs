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
        /// The type of that name that implements IActor (another type of the same name, such as
        /// an updater, is passed over); null when the assembly is missing or holds no such type.
        /// </summary>
        protected IActor Create(Assembly assembly, string actorName)
        {
            if (assembly == null)
                return null;

            object instance = ReflectionUtil.CreateInstance(assembly, actorName, typeof(IActor));
            if (instance == null)
                return null;

            if (instance is IActor)
                return instance as IActor;

            return null;
        }

        /// <summary>
        /// Search order is the entry assembly (the application's own actors), then the assembly
        /// that defines IActor. The first match wins.
        /// Talretec.Office.* and the frame's actors (Talretec.Frame.Actor.*) are compiled into the
        /// IActor assembly itself; loading that file again by path would put a second copy of the
        /// types in another load context, where no actor is an IActor.
        /// </summary>
        public virtual IActor Create(string actorName)
        {
            IActor actor = null;
            actor = Create(Assembly.GetEntryAssembly(), actorName);

            if (actor != null)
                return actor;

            Assembly assembly = Assembly.GetAssembly(typeof(IActor));
            actor = Create(assembly, actorName);
            return actor;
        }

    }
}
