/*
 * Creates actors through the base factory and falls back to a plain HwordActor, so Create never
 * returns null.
 */
using Talretec.Controls;

namespace Hword.Actor
{
    public class HwordActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            IActor actor = null;
            actor = base.Create(actorName);
            if (actor == null)
                return new HwordActor();
            return actor;
        }
    }
}
