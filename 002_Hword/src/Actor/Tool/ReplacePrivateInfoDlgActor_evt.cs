/*
 * Event handlers for the private-information dialog's buttons. Find, Replace and Replace All each
 * take the active frame, convert the dialog's set to an engine set with the actor's converter, and
 * run their own engine action: 54421, 54422 and 54423. The two replace handlers first require that
 * the document is not read-only and that its DRM authority has bit 2 set. Only Find reports its
 * outcome through e.Handled.
 */
using System.Windows;
using Talretec.Controls;

namespace Hword.Actor.Tool
{
	/// <summary>
	/// 专有信息的Dlg处理Actor
	/// 
	/// 所有的Dlg都会有一个Actor.
	/// 此Actor用于处理Dlg的行为
	/// 在实例化Dlg时,会自动同时初始化此Actor
	/// Dlg接收到事件时,会将事件传递给此Actor处理
	/// 因此,如果Dlg中的按钮在单击时,不是调用此类中相应的函数的话需要相关注掉.
	/// </summary>
	internal partial class ReplacePrivateInfoDlgActor : HwordDlgActor
	{
		#region 事件处理函数

		private void ReplacePrivateInfoDlgActor_ExecuteCheck(object sender, RoutedEventArgs e)
		{
		}

		private void ReplacePrivateInfoDlgActor_ExecuteFind(object sender, RoutedEventArgs e)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return;
			}

			TalretecParameterSetModule.TalretecParameterSet sendSet =
				ParameterSetConverter.ToEngineSet(this.Dlg.Set);

			// A fresh action is created for each click and disposed right after it runs.
			TalretecParameterSetModule.TalretecAction action = frame.CreateAction(54421);
			bool bSuccess = action.Execute(sendSet);
			action.Dispose();
			// A failed find leaves e.Handled false, so the routed event keeps travelling.
			e.Handled = bSuccess;
		}

		private void ReplacePrivateInfoDlgActor_ExecuteReplace(object sender, RoutedEventArgs e)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return;
			}
			bool readMode = frame.Document.GetReadOnlyMode();
			// Example: an authority of 3 (binary 11) has bit 2 and passes; 5 (binary 101) lacks
			// it, and the replace is skipped.
			bool drmModify = (frame.Document.GetDRMAuthority() & 2L) == 2L;
			if (readMode || (!drmModify))
			{
				return;
			}
			TalretecParameterSetModule.TalretecParameterSet sendSet =
				ParameterSetConverter.ToEngineSet(this.Dlg.Set);

			// The replace result is not checked and e.Handled is never set.
			TalretecParameterSetModule.TalretecAction action = frame.CreateAction(54422);
			action.Execute(sendSet);
			action.Dispose();

		}

		private void ReplacePrivateInfoDlgActor_ExecuteReplaceAll(object sender, RoutedEventArgs e)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return;
			}
			bool readMode = frame.Document.GetReadOnlyMode();
			bool drmModify = (frame.Document.GetDRMAuthority() & 2L) == 2L;
			if (readMode || (!drmModify))
			{
				return;
			}
			TalretecParameterSetModule.TalretecParameterSet sendSet =
				ParameterSetConverter.ToEngineSet(this.Dlg.Set);

			// Replace All uses the same checks and flow as Replace and differs only in the action
			// id.
			TalretecParameterSetModule.TalretecAction action = frame.CreateAction(54423);
			action.Execute(sendSet);
			action.Dispose();

		}

		#endregion
	}
}
