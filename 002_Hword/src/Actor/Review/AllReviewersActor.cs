/*
 * Toggles the checked state of all track-change authors in the active frame's marker. If every
 * author tested is already checked it unchecks them all, otherwise it checks them all. An empty
 * author list returns before anything changes.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Actor.Review
{
	class AllReviewersActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HwordMarkerProxy markProx = HwordFrameManager.Instance.ActiveFrame.Marker;
			string authorList = markProx.GetTrackChangeAuthorList();
			int len = authorList.Length;
			if (len == 0)
				return false;

			bool isCheckAll = true;
			// 先检查是否是全选状态
			if (authorList.Contains(";"))
			{
				string[] authors = authorList.Split(';');
				// The loop tests every split entry except the last, and the first unchecked author
				// ends the scan; a list without ';' skips the test, so isCheckAll stays true and
				// every author is unchecked.
				for (int i = 0; i < authors.Length - 1; i++)
				{
					if (!markProx.IsCheckedAuthor(authors[i]))
					{
						isCheckAll = false;
						break;
					}
				}
			}
			markProx.CheckAllAuthor(!isCheckAll);

			return false;
		}
	}
}
