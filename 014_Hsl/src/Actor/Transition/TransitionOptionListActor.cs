using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
	/// <summary>
	/// The transition's effect option list (TransitionOptionList, which TransitionOptionListUpdater
	/// fills): entry n, counted as the updater lists them, gives the slide that entry's transition
	/// and option through the pattern's sub-option action (TRANSITION_PATTERN_SUB), with the
	/// transition as the attribute value and the option (direction) as its interval, as the clock
	/// lists' actors do.
	/// </summary>
	internal class TransitionOptionListActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			ITalretecSelectable list = args == null ? null : args.Sender as ITalretecSelectable;
			HslFrame frame = HslApp.Instance.Current;
			if (list == null || frame == null || frame.FrameProxy == null)
			{
				return false;
			}

			List<KeyValuePair<int, int>> entries = GetEntries(frame.FrameProxy, frame.GetTransitionID());
			int index = list.SelectedIndex;
			if (index < 0 || index >= entries.Count)
			{
				return false;
			}

			TalretecParameterSet set = new TalretecParameterSet(ParameterSetType.PARAMETERSET_ATTR_PATTERN);
			set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint)HslDef.AttributeType.ATTR_TYPE_UINT32, entries[index].Key);
			set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_INTERVAL, (uint)HslDef.AttributeType.ATTR_TYPE_UINT32, entries[index].Value);
			bool ret = frame.ExecuteSetAction(this.ActionId, set);
			set.Dispose();
			return ret;
		}

		/// <summary>
		/// The list's entries for the slide's transitionID, each a transition and its option, in the
		/// order TransitionOptionListUpdater adds them: a grouped transition lists its group (the
		/// horizontal then the vertical split's options; fade and fade through black; cut and cut
		/// through black; circle, diamond, then the cross's and the square's options), a numbered
		/// one (attribute type 8) its options 1 to 10, any other with pictured options each of its
		/// attributes, and one without options (types 0 and 10) none.
		/// </summary>
		internal static List<KeyValuePair<int, int>> GetEntries(HslFrameProxy frame, int transitionID)
		{
			List<KeyValuePair<int, int>> entries = new List<KeyValuePair<int, int>>();
			switch (transitionID)
			{
				case 7:
				case 8:
					AddAttributes(entries, frame, 8);
					AddAttributes(entries, frame, 7);
					break;
				case 12:
				case 13:
				case 15:
				case 16:
					// 12 and 15 each come first in their pair, the black variant (13, 16) second.
					int first = transitionID <= 13 ? 12 : 15;
					entries.Add(new KeyValuePair<int, int>(first, 0));
					entries.Add(new KeyValuePair<int, int>(first + 1, 0));
					break;
				case 9:
				case 20:
				case 21:
				case 24:
					entries.Add(new KeyValuePair<int, int>(20, 0));
					entries.Add(new KeyValuePair<int, int>(21, 0));
					AddAttributes(entries, frame, 9);
					AddAttributes(entries, frame, 24);
					break;
				default:
					int attType = frame.GetAttributeType(transitionID);
					if (attType == 8)
					{
						for (int i = 1; i <= 10; i++)
						{
							entries.Add(new KeyValuePair<int, int>(transitionID, i));
						}
					}
					else if (attType != 0 && attType != 10)
					{
						AddAttributes(entries, frame, transitionID);
					}
					break;
			}
			return entries;
		}

		/// <summary>Each attribute of transitionID as the option (direction) the list compares with the slide's.</summary>
		private static void AddAttributes(List<KeyValuePair<int, int>> entries, HslFrameProxy frame, int transitionID)
		{
			int count = frame.GetAttributeCount(transitionID);
			for (int i = 0; i < count; i++)
			{
				entries.Add(new KeyValuePair<int, int>(transitionID, frame.ConvertAttToDir(transitionID, frame.GetAttributeID(transitionID, i))));
			}
		}
	}
}
