
/*
 * Two actors feed table auto-fill. The list actor turns a picked item into a set with 28672 = 1
 * and 28673 = the item index. The dialog actor gives the dialog a two-entry array of config file
 * paths, per-user in slot 0 and shared in slot 1, each with the same header line. Before the
 * engine runs, it copies the dialog's items 4 and 5 into 28672 and 28673.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using TalretecOfficeModule;

namespace Hsl.Actor.Table
{
    class TableUserAutoFillListActor : Hsl.Actor.HslSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // With no selection (-1) no set is produced.
            if (itemIndex == -1)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetUInt(28672, 9, 1);
            set.SetUInt(28673, 9, itemIndex);
            return set;
        }
    }

	class TableAutoFillDlgActor : Hsl.Actor.HslDlgActor
	{
		protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
		{
			string filePath = string.Empty;
			int arrayIndex = 0;
			const string _configHeader = "; HShow AutoFill Configuration V9.00";

			/********************* 사용자용.dat *************************/
			TalretecParameterArray ConfigArray = new TalretecParameterArray(2);
			dlgSet.SetItemArray(0, ConfigArray);

			// Slot 0 holds the per-user file, expanded from the ${UserData} placeholder.
			filePath = PathUtil.PathToAbsolute("${UserData}\\User\\HShow\\AutoFill.dat");
			addConfigFilePath(ConfigArray, arrayIndex, filePath, _configHeader);
			arrayIndex++;

			/********************* 공유용.dat *************************/
			filePath = PathUtil.PathToAbsolute("${HShow}\\AutoFill.dat");
			// Slot 1 holds the shared file under the ${HShow} placeholder.
			addConfigFilePath(ConfigArray, arrayIndex, filePath, _configHeader);
			arrayIndex++;

			// Base handling runs only after both path entries are in place.
			base.OnUpdateDlgSet(dlgSet);
		}

		protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
		{


			// Items 4 and 5 are rewritten under the same 28672 and 28673 items the list actor
			// uses.
			int groupTypeId = engineSet.GetUInt(4);
			int itemTypeId = engineSet.GetUInt(5);

			engineSet.SetUInt(28672, 9, groupTypeId);
			engineSet.SetUInt(28673, 9, itemTypeId);

			base.OnUpdateEngineSet(engineSet);
		}

		/// <summary>
		/// Each entry is a set with the path under item 2 and the header under item 3, placed at
		/// the given index.
		/// </summary>
		private void addConfigFilePath(TalretecParameterArray parameterArray, int index, string filePath, string header)
		{
			TalretecParameterSet ConfigPartSet = new TalretecParameterSet(1);
			ConfigPartSet.SetString(2, filePath);
			ConfigPartSet.SetString(3, header);
			parameterArray.SetItemSet(index, ConfigPartSet);
        }
    }
}
