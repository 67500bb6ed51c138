/*
 * Creates the actor named by actorName from this assembly, falling back to a plain MathEditorActor
 * when none is found.
 */
using System.Reflection;
using Talretec.Controls;

namespace MathEditor.Actor
{
    class MathEditorActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            IActor actor = Create(Assembly.GetExecutingAssembly(), actorName);
            if (actor == null) {
                actor = new MathEditorActor();
            }
            return actor;
        }
    }
}
