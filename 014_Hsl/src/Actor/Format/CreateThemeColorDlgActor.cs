/*
 * Converts theme color settings between the engine set and the create-theme-color dialog. ToDlgSet
 * copies the name from the nested set under engine item 28672 into dialog item 0 and keeps the
 * whole nested set in item 30. It also adds the scheme lists of type 1 and type 0 as items 31 and
 * 32. ToEngineSet writes the edited name back into the kept set and nests it under 28672 again, so
 * it depends on item 30 being present in the returned dialog set.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Dlg;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class CreateThemeColorDlgActor : HslDlgActor
    {
        public CreateThemeColorDlgActor()
        {
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new CreateThemeColorDlgParameterSetConvert(0, this.SetId);
        }

        class CreateThemeColorDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public CreateThemeColorDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);

                // Without the nested set, items 0 and 30 stay unset, and ToEngineSet then returns
                // null.
                TalretecParameterSet queryEngine = engineSet.GetItemSet(28672);

                if (queryEngine != null)
                {
                    string name = queryEngine.GetString(40961);
                    dlgSet.SetString(0, name);
                    dlgSet.SetItemSet(30, queryEngine);
                }

                TalretecParameterArray superColors = GetColorSchemes(1);
                if (superColors != null)
                {
                    dlgSet.SetItemArray(31, superColors);
                }

                TalretecParameterArray officeColors = GetColorSchemes(0);
                if (officeColors != null)
                {
                    dlgSet.SetItemArray(32, officeColors);
                }

                return dlgSet;
            }

            /// <summary>
            /// Builds an array with one scheme set at each position from 0 to count - 1. Returns
            /// null when there is no frame, no UI helper or no scheme of that type, and ToDlgSet
            /// then omits the item.
            /// </summary>
            public TalretecParameterArray GetColorSchemes(int type)
            {
                Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
                if (hslFrame == null)
                {
                    return null;
                }

                HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
                if (uiHelper == null)
                {
                    return null;
                }

                int count = uiHelper.GetColorSchemeCount(type);
                if (count == 0)
                {
                    return null;
                }

                TalretecParameterArray arrayList =
                    new TalretecParameterArray(count);

                for (int i = 0; i < count; ++i)
                {
                    TalretecParameterSet queryEngine = uiHelper.GetColorScheme(type, i);
                    arrayList.SetItemSet(i, queryEngine);
                }

                return arrayList;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // A dialog set without item 30 produces null instead of an engine set.
                if (!dlgSet.ItemExist(30))
                {
                    return null;
                }
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                TalretecParameterSet queryEngine = dlgSet.GetItemSet(30);
                queryEngine.SetString(40961,
                    dlgSet.GetString(0));

                engineSet.SetItemSet(
                    28672, 
                    queryEngine);

                return engineSet;
            }
        }
    }

    /// <summary>
    /// OriginThemeColorActor adds no members and behaves as HslActor.
    /// </summary>
    class OriginThemeColorActor : HslActor
    {
    }
}
