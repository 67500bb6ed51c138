/*
 * Default actor. Run takes the MathEditorCommand from the event, caches its ActionId on the first
 * Init, runs OnRun, and on success queues a high-priority main equation update. Subclasses
 * override OnRun; the default sends ActionId through the app proxy.
 */
using Talretec.Controls;
using MathEditor;

namespace MathEditor.Actor
{
    class MathEditorActor : IActor
    {
        protected bool IsInit { get; set; }

        protected int ActionId { get; set; }
        
        public MathEditorActor()
        {
            IsInit = false;
            ActionId = -1;
        }
        
        public virtual bool Run(RunEventArgs args)
        {
            // Only a null command is rejected here; a command of another type becomes null through
            // the as cast, and Init then returns false.
            if (args.Command == null && !(args.Command is MathEditorCommand))
            {
                return false;
            }

            if (!Init(args.Command as MathEditorCommand))
            {
                return false;
            }

            bool result = OnRun(args);
            
            if (result)
            {
                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }
            
            return result;
        }

        public void Dispose()
        {
        }

        public bool Init(MathEditorCommand command)
        {
            if (command == null) {
                return false;
            }

            return OnInit(command);
        }
        
        protected virtual bool OnInit(MathEditorCommand command)
        {
            // Once initialized, the actor keeps the first command's ActionId; later commands do
            // not replace it.
            if (IsInit) {
                return true;
            }

            ActionId = command.ActionId;

            IsInit = true;
            return true;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            return MathEditorApp.Instance.AppProxy.SendCommandMessage(ActionId);
        }
    }
}
