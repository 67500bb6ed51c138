/*
 * The three connector actors share one behavior. They run HslActor's execution and ignore its
 * result, then refresh the current frame window with Update(1). Success depends only on a frame
 * existing.
 */
using HslAppModule;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    class ConnectorActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            base.OnExecute(set);
		    
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            frame.FrameWindow.Update(1);
            return true;
        }
    }
    class StraightConnectorActor : ConnectorActor
    {
        
    }
    class BentConnectorActor : ConnectorActor
    {

    }
    class CurvedConnectorActor : ConnectorActor
    {

    }
}
