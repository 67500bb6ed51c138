/*
 * Builds commands by name and decides whether each is enabled. The factory delegates to
 * HwordCommand.Create, which creates and initializes the command. IsEnabled checks the active
 * frame, then its document, then an updater created from the command name plus "Updater", and
 * defers to the updater's own IsEnabled when it is one of the two Hword updater types.
 */
using Talretec.Frame;
using Talretec.Controls;
using Talretec.Static;
namespace Hword
{
	public sealed class HwordCommandFactory : ICommandFactory
	{
		#region ICommandFactory member
		public Command Create(string commandName)
		{
			return HwordCommand.Create(commandName);
		}
		#endregion
	}
	public sealed class HwordCommand : Command
	{
		#region Properties
		public int ActionId
		{
			get;
			set;
		}
		public Hword.Actor.ActorFlag ActorFlag
		{
			get;
			set;
		}
		public int ParameterSetId
		{
			get;
			set;
		}
		public string DlgName
		{
			get;
			set;
		}
		public uint ActorFlags
		{
			get;
			set;
		}
		public uint ActorFlagsEx
		{
			get;
			set;
		}
		/// <summary>
		/// The update flags (bits) on which the command's updater runs; -1 runs it on every update.
		/// </summary>
		public int UpdateFlag
		{
			get;
			set;
		} = -1;
		#endregion

        public static HwordCommand Create(string commandName)
		{
            HwordCommand command = new HwordCommand();
			command.Init(commandName);
			return command;
		}
		/// <summary>
		/// The getter computes the state on every read and ignores the value stored by the setter.
		/// </summary>
		public override bool IsEnabled
		{
			get
			{
				HwordFrame curFrame = HwordFrameManager.Instance.ActiveFrame;
				if (curFrame == null)
				{
					return false;
				}
				HwordAppModule.HwordDocProxy docProxy = HwordFrameManager.Instance.ActiveFrame.Document;
				if (docProxy == null)
				{
					// With no document, the combined mask 0xDFFFFFFF & 0x20000040 leaves only bit
					// 0x40, so the command is enabled only when ActorFlagsEx has that bit.
					if (this != null && (ActorFlagsEx & 0xDFFFFFFFu & 0x20000040u) != 0u)
					{
						return true;
					}
					return false;
				}
				object updater = HwordApp.UpdaterManager.UpdaterFactory.Create(Name + "Updater");
				if (updater == null)
				{
					// With no updater, only commands whose ActionId is zero or negative are
					// enabled.
					if(ActionId <= 0)
					{
						return true;
					}
					return false;
				}
				Hword.Updater.HwordFrameUpdater frameUpdater = updater as Hword.Updater.HwordFrameUpdater;
				if (frameUpdater != null)
					return frameUpdater.IsEnabled(this);
				Hword.Updater.HwordUpdater hwordUpdater = updater as Hword.Updater.HwordUpdater;
				if (hwordUpdater != null)
					return hwordUpdater.IsEnabled(this);
				// An updater of any other type leaves the command enabled.
				if (updater != null)
					return true;
				return false;
			}
			set
			{
				base.IsEnabled = value;
			}
		}
	}
}
