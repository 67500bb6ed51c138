/*
 * Drives the ruby text dialog. OnPopup refuses to open the dialog when the engine set has no
 * side-text array (item 516) and shows a warning instead. The nested converter renames items
 * between the engine numbering and the dialog numbering in both directions, including each entry
 * of the array. OnInit also lets the dialog call the same engine conversion directly through its
 * ToEngineSet event.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class RubyTextDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new RubyTextDlgParameterSetConverter(0, SetId);
        }

        protected override bool OnInit(HwordCommand command)
        {
            // The handler is attached whether or not the base setup succeeded.
            bool result = base.OnInit(command);

            ((Hword.Dlg.RubyTextDlg)Dlg).ToEngineSet += ToEngineSet;

            return result;
        }

        /// <summary>
        /// Passes the call to the converter held by the base class, or returns null when there is
        /// none.
        /// </summary>
        TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToEngineSet(dlgSet);

            return null;
        }

        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            // Without item 516 the dialog is not shown and 0 is returned; otherwise the base popup
            // runs.
            if (engineSet.ItemExist(516) == false)
            {
                ((Talretec.Controls.Framework)HwordApp.Framework).InfoMessageUsingKey("IDS_RubyText_Warning");
                return 0;
            }
            else
                return base.OnPopup(ref engineSet);
        }

        class RubyTextDlgParameterSetConverter : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;

            public RubyTextDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Copies the engine set into a new dialog set: 512 to 13, 513 to 14, 514 to 15, 515 to
            /// 16, and array 516 to 18. Missing strings become empty and missing numbers become 0,
            /// so every scalar dialog item is always written.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                const int PARENT_TEXT = 512;
                const int SIDE_TEXT_SIZE_PERCENT = 513;
                const int TEXT_ALIGN = 514;
                const int SIDE_TEXT_POS_ORIGIN = 515;
                const int SIDE_TEXT_ARRAY = 516;
                // Sub-item IDs 512 and 513 are read from each array element rather than from the
                // top-level set, which is why they repeat the top-level numbers.
                const int SIDE_TEXT = 512;
                const int SIDE_TEXT_CODE = 513;


                const int RUBY_PARENT = 13;
                const int PER_SIZE = 14;
                const int TEXT_ALIGN_DLG = 15;
                const int VER_POS = 16;
                const int RUBY_ARRAY_DLG = 18;
                const int RUBY_TEXT = 11;
                const int RUBY_CODE_TEXT = 12;
                // dlgSetId is the value given by OnCreateParameterSetConverter, which is 0.
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                string strParent = "";
                if (engineSet.ItemExist(PARENT_TEXT))
                    strParent = engineSet.GetString(PARENT_TEXT);
                dlgSet.SetString(RUBY_PARENT, strParent);

                float nPerSize = 0;
                if (engineSet.ItemExist(SIDE_TEXT_SIZE_PERCENT))
                    nPerSize = engineSet.GetFloat(SIDE_TEXT_SIZE_PERCENT);
                dlgSet.SetFloat(PER_SIZE, 10, nPerSize);

                float nVerPos = 0.0f;
                if (engineSet.ItemExist(SIDE_TEXT_POS_ORIGIN))
                    nVerPos = engineSet.GetFloat(SIDE_TEXT_POS_ORIGIN);
                dlgSet.SetFloat(VER_POS, 10, nVerPos);

                int nAlign = 0;
                if (engineSet.ItemExist(TEXT_ALIGN))
                    nAlign = engineSet.GetInt(TEXT_ALIGN);
                // Alignment is written with type 5 and the two float values with type 10, the same
                // as in ToEngineSet.
                dlgSet.SetInt(TEXT_ALIGN_DLG, 5, nAlign);

                // When no array is returned, dialog item 18 is not written at all.
                TalretecParameterArray parameterArray = engineSet.GetItemArray(SIDE_TEXT_ARRAY);
                if (parameterArray != null)
                {
                    int count = parameterArray.GetCount();
                    TalretecParameterArray dlgParameterArray = new TalretecParameterArray(count);
                    // Each engine element becomes a set with ID 17 holding the side text in item
                    // 11 and its code text in item 12, stored at the same index. The temporary set
                    // is disposed once it is stored.
                    for (int i = 0; i < count; i++)
                    {
                        TalretecParameterSet set = parameterArray.GetItemSet(i);

                        string strSideText = "";
                        if (set.ItemExist(SIDE_TEXT))
                            strSideText = set.GetString(SIDE_TEXT);

                        string strSideCodeText = "";
                        if (set.ItemExist(SIDE_TEXT_CODE))
                            strSideCodeText = set.GetString(SIDE_TEXT_CODE);

                        TalretecParameterSet subSet = new TalretecParameterSet(17);
                        subSet.SetString(RUBY_TEXT, strSideText);
                        subSet.SetString(RUBY_CODE_TEXT, strSideCodeText);
                        dlgParameterArray.SetItemSet(i, subSet);

                        subSet.Dispose();
                        subSet = null;
                    }
                    dlgSet.SetItemArray(RUBY_ARRAY_DLG, dlgParameterArray);

                    dlgParameterArray.Dispose();
                    dlgParameterArray = null;
                }

                return dlgSet;
            }

            /// <summary>
            /// Reverses the ToDlgSet mapping, with the same defaults for missing items.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                const int PARENT_TEXT = 512;
                const int SIDE_TEXT_SIZE_PERCENT = 513;
                const int TEXT_ALIGN = 514;
                const int SIDE_TEXT_POS_ORIGIN = 515;
                const int SIDE_TEXT_ARRAY = 516;
                // Item 517 carries the array length and is written only in this direction.
                const int SIDE_TEXT_ARRAY_SIZE = 517;
                const int SIDE_TEXT = 512;
                const int SIDE_TEXT_CODE = 513;


                const int RUBY_PARENT = 13;
                const int PER_SIZE = 14;
                const int TEXT_ALIGN_DLG = 15;
                const int VER_POS = 16;
                const int RUBY_ARRAY_DLG = 18;
                const int RUBY_TEXT = 11;
                const int RUBY_CODE_TEXT = 12;
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                string strParent = "";
                if (dlgSet.ItemExist(RUBY_PARENT))
                    strParent = dlgSet.GetString(RUBY_PARENT);
                engineSet.SetString(PARENT_TEXT, strParent);

                float nPerSize = 0;
                if (dlgSet.ItemExist(PER_SIZE))
                    nPerSize = dlgSet.GetFloat(PER_SIZE);
                engineSet.SetFloat(SIDE_TEXT_SIZE_PERCENT, 10, nPerSize);

                float nVerPos = 0;
                if (dlgSet.ItemExist(VER_POS))
                    nVerPos = dlgSet.GetFloat(VER_POS);
                engineSet.SetFloat(SIDE_TEXT_POS_ORIGIN, 10, nVerPos);

                int nAlign = 0;
                if (dlgSet.ItemExist(TEXT_ALIGN_DLG))
                    nAlign = dlgSet.GetInt(TEXT_ALIGN_DLG);
                engineSet.SetInt(TEXT_ALIGN, 5, nAlign);

                TalretecParameterArray parameterArray = dlgSet.GetItemArray(RUBY_ARRAY_DLG);
                if (parameterArray != null)
                {
                    int count = parameterArray.GetCount();
                    // The new array is sized to the dialog array's count before it is filled.
                    TalretecParameterArray engineParameterArray = new TalretecParameterArray(count);
                    for (int i = 0; i < count; i++)
                    {
                        // Each dialog element with ruby text in item 11 and code text in item 12
                        // becomes an engine element with items 512 and 513, at the same index.
                        TalretecParameterSet set = parameterArray.GetItemSet(i);

                        string strRubyText = "";
                        if (set.ItemExist(RUBY_TEXT))
                            strRubyText = set.GetString(RUBY_TEXT);

                        string strRubyCodeText = "";
                        if (set.ItemExist(RUBY_CODE_TEXT))
                            strRubyCodeText = set.GetString(RUBY_CODE_TEXT);

                        TalretecParameterSet subSet = new TalretecParameterSet(17);
                        subSet.SetString(SIDE_TEXT, strRubyText);
                        subSet.SetString(SIDE_TEXT_CODE, strRubyCodeText);
                        engineParameterArray.SetItemSet(i, subSet);

                        subSet.Dispose();
                        subSet = null;
                    }
                    // The count is written only when an array exists, so with no array neither 516
                    // nor 517 is set. For example, two ruby entries give 517 = 2 and elements 0
                    // and 1.
                    engineSet.SetInt(SIDE_TEXT_ARRAY_SIZE, 5, count);
                    engineSet.SetItemArray(SIDE_TEXT_ARRAY, engineParameterArray);

                    engineParameterArray.Dispose();
                    engineParameterArray = null;
                }

                return engineSet;
            }
        }
    }
}
