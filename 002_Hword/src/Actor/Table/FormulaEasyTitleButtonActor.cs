/*
 * Gatekeeper for the easy-formula command. Run passes the command and a null frame window to the
 * frame site's DRM check. It returns that result unchanged.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Actor.Table
{
	[HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.INSERT_FORMULA_EASY)]
	internal class FormulaEasyTitleButtonActor : IActor, IDisposable
	{
		public bool Run(RunEventArgs args)
		{
			return HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, (FrameWindow)null);
		}

		public void Dispose()
		{
		}
	}
}
