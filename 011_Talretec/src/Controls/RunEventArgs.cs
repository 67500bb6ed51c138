/*
 * Carries one command run to its handlers: the engine, the command and the widget that raised it,
 * how it was triggered, optional preview data and string arguments. Handlers can collect extra
 * data, cancel the run or set its running source through the public members.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace Talretec.Controls
{
	public sealed class RunEventArgs : EventArgs, IRunEventArgs
	{
		public RunEventArgs(Engine engine, Widget sender, CommandType CommandType = CommandType.Done_Click, object[] previewDatas = null)
		{
			this.Engine      = engine;

			// With a null sender, Command and Sender stay null; otherwise the command is taken
			// from the widget's CommandRef.
			if (sender != null)
			{
				this.Command = sender.CommandRef;
				this.Sender  = sender;
			}

			this.CommandType = CommandType;
            this.PreviewDatas = previewDatas;
        }

		public RunEventArgs(Engine engine, Command command, CommandType CommandType = CommandType.Done_Click, object[] previewDatas = null)
		{
			this.Engine      = engine;
			this.Command     = command;
			this.Sender      = null;
			this.CommandType = CommandType;
			this.PreviewDatas = previewDatas;
        }

		/// <summary>
		/// Sets only the engine and arguments, so Command and Sender stay null and CommandType
		/// keeps the enum's default value.
		/// </summary>
		public RunEventArgs(Engine engine, Dictionary<string, string> argDic)
		{
			this.Engine = engine;
			this.ArgDic = argDic;
		}

        /// <summary>
        /// Defaults to Done_Chatbot, the one type CommandTypeUtil.IsChatbot accepts.
        /// </summary>
        public RunEventArgs(Engine engine, Command command, Dictionary<string, string> argDic, CommandType CommandType = CommandType.Done_Chatbot)
        {
            this.Engine = engine;
            this.Command = command;
            this.Sender = null;
            this.CommandType = CommandType;
            this.PreviewDatas = null;
            this.ArgDic = argDic;
        }

		public Engine       Engine  { get; private set; }
		public Command      Command { get; private set; }
		public Widget       Sender  { get; private set; }
		public CommandType  CommandType { get; set; }
		public Dictionary<string, string> ArgDic { get; set; }

		private List<object> addedDatas;
		public IList<object> AddedDatas
		{
			// The list is created on first read, so AddedDatas never returns null.
			get
			{
				if (addedDatas == null)
					addedDatas = new List<object>();

				return addedDatas;
			}
		}
		public object[] PreviewDatas { get; private set; }
		public bool IsCancel { get; set; }
		public ActorManager.RunningSourceType RunningSourceType { get; set; }
	}
}
