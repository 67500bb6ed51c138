/*
 * Runs a document action for the reviewer menu entry that was clicked. The entry's caption is
 * stored as item 512 of set 60, and action 49176 is built from the active frame's marker, view
 * proxy and document. The action's result is returned after both the action and the set are
 * disposed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor.Review
{
	class ReviewersActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			// Only a menu item carries the caption this action needs; any other sender returns
			// false.
			MenuItemBase itemClicked = args.Sender as MenuItemBase;
			if (itemClicked == null)
			{
				return false;
			}

			bool bRet = false;
			string content = itemClicked.Caption;

			TalretecParameterSet parameterSet = new TalretecParameterSet(60);
            parameterSet.SetString(512, content);
			TalretecAction action = HwordActionManager.GetInstance().CreateAction(HwordFrameManager.Instance.ActiveFrame.Marker,
				HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(),
				HwordFrameManager.Instance.ActiveFrame.Document,
				49176);
			bRet = action.Execute(parameterSet);
			action.Dispose();
			parameterSet.Dispose();
			parameterSet = null;
			return bRet;
		}
	}
}
