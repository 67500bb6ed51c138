using System;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    /// <summary>
    /// Flags a command carries for its actor (read from the command description).
    /// </summary>
    [Flags]
    public enum ActorFlag
    {
        None = 0,
    }

    /// <summary>
    /// Which base an actor class is written against: a frame actor that runs by itself, or a dialog
    /// actor that shows a parameter-set dialog first.
    /// </summary>
    public enum HwordActorType
    {
        Frame = 0,
        Dlg = 1,
    }

    /// <summary>
    /// Marks an actor class with its kind and, where it stands for one engine action, the action id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class HwordActorTypeAttribute : Attribute
    {
        public HwordActorTypeAttribute(HwordActorType type)
        {
            ActorType = type;
            HwordCommand = -1;
        }

        public HwordActorType ActorType { get; private set; }

        /// <summary>
        /// The engine action id the actor is registered for (-1 when none is named), or the name of
        /// the command it runs (a dialog command, whose dialog is found by that name).
        /// </summary>
        public object HwordCommand { get; set; }
    }

    /// <summary>
    /// The steps the framework calls by action id (HwordOfficeFramework.GetDefault/Modify/Execute).
    /// </summary>
    public interface IHwordActor : IActor
    {
        bool Init(HwordCommand command);
        bool GetDefault(ref TalretecParameterSet set);
        int Modify(ref TalretecParameterSet set);
        bool Execute(TalretecParameterSet set);
    }

    /// <summary>
    /// Runs the engine action of its command: the action's default parameter set is read, offered to
    /// Modify (a dialog in the dialog actors) and handed to Execute. The factory falls back to this
    /// class for commands whose actor class does not exist, so it must work on the command alone.
    /// </summary>
    public class HwordActor : IHwordActor
    {
        private bool disposed;

        protected bool IsInit { get; set; }
        protected int ActionId { get; set; }
        protected int SetId { get; set; }
        protected TalretecAction Action { get; set; }

        /// <summary>
        /// A message shown as a toast once the run is over; set by the actor while it runs.
        /// </summary>
        protected string Toast { get; set; }

        public HwordActor()
        {
            IsInit = false;
            ActionId = -1;
            SetId = -1;
            Action = null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                ReleaseAction();
            }
            disposed = true;
        }

        public virtual bool Run(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            HwordCommand command = args.Command as HwordCommand;
            if (command == null)
            {
                return false;
            }
            if (!Init(command))
            {
                return false;
            }
            if (!command.IsEnabled)
            {
                return false;
            }
            Toast = null;
            bool result = OnRun(args);
            if (!string.IsNullOrEmpty(Toast))
            {
                ((Talretec.Controls.Framework)HwordApp.Framework).Toast(Toast);
            }
            if (result)
            {
                OnUpdate();
            }
            return result;
        }

        /// <summary>
        /// The default run: default set, modify, execute.
        /// </summary>
        protected virtual bool OnRun(RunEventArgs args)
        {
            TalretecParameterSet set = null;
            if (Action != null && SetId > 0)
            {
                set = new TalretecParameterSet(SetId);
                if (!GetDefault(ref set))
                {
                    set.Dispose();
                    return false;
                }
            }
            if (Modify(ref set) == 0)
            {
                if (set != null)
                {
                    set.Dispose();
                }
                return false;
            }
            bool result = Execute(set);
            if (set != null)
            {
                set.Dispose();
            }
            return result;
        }

        public bool Init(HwordCommand command)
        {
            if (command == null)
            {
                return false;
            }
            return OnInit(command);
        }

        public bool GetDefault(ref TalretecParameterSet set)
        {
            if (!IsInit)
            {
                return false;
            }
            return OnGetDefault(ref set);
        }

        public int Modify(ref TalretecParameterSet set)
        {
            if (!IsInit)
            {
                return 0;
            }
            return OnModify(ref set);
        }

        public bool Execute(TalretecParameterSet set)
        {
            if (!IsInit)
            {
                return false;
            }
            return OnExecute(set);
        }

        public void ReleaseAction()
        {
            if (Action != null)
            {
                Action.Dispose();
                Action = null;
            }
        }

        protected virtual int OnGetActionId(HwordCommand command)
        {
            return command.ActionId;
        }

        protected virtual bool OnInit(HwordCommand command)
        {
            if (command == null)
            {
                return false;
            }
            if (IsInit)
            {
                return true;
            }
            ActionId = OnGetActionId(command);
            SetId = command.ParameterSetId;
            if (ActionId > 0)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                {
                    return false;
                }
                Action = frame.CreateAction(ActionId);
                if (Action == null)
                {
                    return false;
                }
                if (SetId <= 0)
                {
                    SetId = Action.GetSetId();
                }
            }
            IsInit = true;
            return true;
        }

        protected virtual bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (Action == null)
            {
                return true;
            }
            return Action.GetDefault(set);
        }

        protected virtual int OnModify(ref TalretecParameterSet set)
        {
            return (int)Talretec.Office.Dlg.ParameterSetDlg.DialogResults.OK;
        }

        protected virtual bool OnExecute(TalretecParameterSet set)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null || ActionId <= 0)
            {
                return false;
            }
            if (set == null)
            {
                return frame.ExecuteAction(ActionId);
            }
            return frame.ExecuteSetAction(ActionId, set);
        }

        protected virtual void OnUpdate()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame != null)
            {
                frame.Update(-1, OnGetUpdatePriority());
            }
        }

        protected virtual Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return Talretec.Controls.Views.FrameWindow.UpdatePriority.Send;
        }
    }
}
