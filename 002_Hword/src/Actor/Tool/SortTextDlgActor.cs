/*
 * Runs the text sort dialog. On init it hooks the dialog's conversion events to a nested
 * converter, and it refuses to pop up while the marker reports fields. The converter lays out up
 * to three keys in int slots of four: key k uses 4k for the sort-by position, 4k+1 for order, 4k+2
 * for next-by position and 4k+3 for case. It also copies each key's item array and inverts the
 * case and tab flags. Going back, it rebuilds key names from the dialog's combo texts and writes
 * the separator and range items.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor.Tool
{
    //////////////////////////////////////////////////////////////////////////
    // 정렬 하기(도구>정렬 하기)
    //////////////////////////////////////////////////////////////////////////
    class SortTextDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Hooks the two conversion events after base.OnInit whatever that returned, then hands
        /// back the base result unchanged. The cast throws InvalidCastException if Dlg is not a
        /// SortTextDlg.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            bool bInit = base.OnInit(command);

            ((Hword.Dlg.SortTextDlg)Dlg).ToEngineSet += new Func<TalretecParameterSet, TalretecParameterSet>(ToEngineSet);
            ((Hword.Dlg.SortTextDlg)Dlg).ToDlgSet += new Func<TalretecParameterSet, TalretecParameterSet>(ToDlgSet);

            return bInit;
        }

        /// <summary>
        /// Event target for the dialog. It forwards to the converter and returns null when no
        /// converter exists, so the dialog must cope with a null set.
        /// </summary>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }

            return null;
        }

        /// <summary>
        /// Same forwarding in the other direction, with the same null result when
        /// ParameterSetConverter is null.
        /// </summary>
        private TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
        {
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToDlgSet(engineSet);
            }

            return null;
        }

        /// <summary>
        /// Uses dialog set id 0 and takes the engine set id from SetId. The converter keeps the
        /// dialog so that ToEngineSet can read combo-box texts.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new SortTextDlgParameterSetConvert(0, SetId, (Hword.Dlg.SortTextDlg)Dlg);
        }

        /// <summary>
        /// When the marker reports a field, the warning keyed IDS_SortFieldError is shown and 0 is
        /// returned without calling base.OnPopup. The dialog is then not opened from here, and
        /// engineSet stays as passed in.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (HwordApp.Marker.IsFieldExists())
            {
                ((Framework)HwordApp.Framework).WarningMessageUsingKey("IDS_SortFieldError");
                return 0;
            }
            return base.OnPopup(ref engineSet);
        }

        private class SortTextDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            private Hword.Dlg.SortTextDlg dlg;
                
            public SortTextDlgParameterSetConvert(int dlgSetId, int engineSetId, Hword.Dlg.SortTextDlg dlg)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.dlg = dlg;
            }
                
            /// <summary>
            /// Builds the dialog set in stages: key names, per-key arrays and positions, next-by
            /// arrays, orders and case flags, then single values. From the tab flag through the
            /// column range, values are read without an ItemExist check.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                List<string> engineListName = new List<string>();
                if( engineSet.ItemExist((int)PS_SortText.PS_SortKeyNameArray) )
                {
                    TalretecParameterArray namelist = engineSet.GetItemArray((int)PS_SortText.PS_SortKeyNameArray);
                    // Names are read in array order, so list index i lines up with key i in the
                    // loop below.
                    for( int i = 0, n = namelist.GetCount(); i < n; i++ )
                    {
                        engineListName.Add( namelist.GetString(i) );
                    }
                }
                
                if( engineSet.ItemExist((int)PS_SortText.PS_FieldNameArray) )
                {
                    TalretecParameterArray keyarray = engineSet.GetItemArray((int)PS_SortText.PS_FieldNameArray);
                    // Keys 0, 1 and 2 go to FieldNameArray, FieldNameArray2 and FieldNameArray3
                    // with position slots 0, 4 and 8. A fourth key would fall back to the first
                    // key's slots.
                    for(int i=0; i< keyarray.GetCount(); i++)
                    {
                        // sortBy, nextby, order, case sensitive
                        TalretecParameterArray keyItem = keyarray.GetItemArray(i);
                        int index		= 0;
                        int setitem		= (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray;

                        // 키 식별
                        if(i == 1)
                        {
                            index = 4;
                            setitem = (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray2;
                        }
                        else if(i == 2)
                        {
                            index = 8;
                            setitem = (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray3;
                        }
                        
                        dlgSet.SetItemArray(setitem,keyItem);   // key pameter array copy

                        int pos = 0;
                        // When no names were found, no position is written and that slot stays
                        // unset.
                        if(engineListName.Count > 0)
                        {
                            // pos is the first index holding the same name as key i, so with names
                            // A, B, A the third key gets position 0. When the list is non-empty,
                            // it needs at least i+1 entries, otherwise the indexer throws
                            // ArgumentOutOfRangeException.
                            pos = engineListName.IndexOf(engineListName[i]);
                            if(pos == -1)
                                pos = 0;
                            
                            dlgSet.SetInt(index, (int)PI_Flags.PIF_Dialog_Screen, pos);
                        }
                    }	
                }

                List<string> engineString = new List<string>();
                if( engineSet.ItemExist((int)PS_SortText.PI_NextNameArray) )
                {
                    TalretecParameterArray namelist = engineSet.GetItemArray((int)PS_SortText.PI_NextNameArray);
                    for( int i = 0, n = namelist.GetCount(); i < n; i++ )
                    {
                        engineString.Add( namelist.GetString(i) );
                    }
                }

                // Engine item 514 holds the next-by key arrays. They are placed like the sort-by
                // ones but at slots 2, 6 and 10, with positions taken from the PI_NextNameArray
                // names.
                if( engineSet.ItemExist(514) )
                {
                    TalretecParameterArray keyarray = engineSet.GetItemArray(514);
                    for(int i=0; i< keyarray.GetCount(); i++)
                    {
                        // sortBy, nextby, order, case sensitive
                        TalretecParameterArray keyItem = keyarray.GetItemArray(i);

                        int index		= 2;
                        int setitem		= (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray_Next;

                        if(i == 1)
                        {
                            index = 6;
                            setitem = (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray_Next2;
                        }
                        else if(i == 2)
                        {
                            index = 10;
                            setitem = (int)PS_PopupSortText.PS_PopupSortText_FieldNameArray_Next3;
                        }
                        dlgSet.SetItemArray(setitem,keyItem);   // key pameter array copy


                        int pos = 0;
                        if(engineString.Count > 0)
                        {
                            // Same first-occurrence lookup as for the sort-by keys, with the same
                            // need for the name list to be at least as long as the key array.
                            pos = engineString.IndexOf(engineString[i]);
                            if(pos == -1)
                                pos = 0;
                            dlgSet.SetInt(index, (int)PI_Flags.PIF_Dialog_Screen, pos);
                        }
                    }	
                }

                // 오름,내림차순
                if( engineSet.ItemExist((int)PS_SortText.PS_SortKeyOrderArray) )
                {
                    // Orders are copied unchanged into slots 1, 5 and 9.
                    TalretecParameterArray keyorderarray = engineSet.GetItemArray((int)PS_SortText.PS_SortKeyOrderArray);
                    for(int i=0; i< keyorderarray.GetCount(); i++)
                    {
                        // sortBy, nextby, order, case sensitive
                        int keyOrder = keyorderarray.GetInt(i);

                        int index = 1;
                        if(i == 1)
                        {
                            index = 5;
                        }
                        else if(i == 2)
                        {
                            index = 9;
                        }
                        dlgSet.SetInt(index, (int)PI_Flags.PIF_Dialog_Screen, keyOrder );
                    }	
                }

                // 대/소문자 구분
                if(engineSet.ItemExist((int)PS_SortText.PS_SortKeyCaseArray))
                {
                    TalretecParameterArray keysensitivearray = engineSet.GetItemArray((int)PS_SortText.PS_SortKeyCaseArray);
                    for(int i=0; i< keysensitivearray.GetCount(); i++)
                    {
                        // sortBy, nextby, order, case sensitive
                        int keySensitive = keysensitivearray.GetInt(i);

                        int index = 3;
                        if(i == 1)
                        {
                            index = 7;
                        }
                        else if(i == 2)
                        {
                            index = 11;
                        }
                        // The case flag is inverted: engine 1 shows as 0, and any other value, for
                        // example 0 or 2, shows as 1. ToEngineSet inverts it back the same way.
                        dlgSet.SetInt(index, (int)PI_Flags.PIF_Dialog_Screen, (keySensitive == 1) ? 0:1 );
                    }	
                }

                //////////////////////////////////////////////////////////////////////////
                // 탭 문자 구분
                {
                    int id			= (int)PS_SortText.PS_SortKeyTabSeperate;
                    // Any engine value other than 1, a missing item's result included, shows as 1
                    // in item 12.
                    int keyTab		= engineSet.GetInt( id );
                    dlgSet.SetInt(12, (int)PI_Flags.PIF_Dialog_Screen,(keyTab == 1) ? 0:1);	// 엔진은 미사용/사용, UI는 사용/미사용
                }
                

                //////////////////////////////////////////////////////////////////////////
                // 머리글 제외
                {
                    int id			= (int)PS_SortText.PS_ExcludeHeader;
                    int keyExcludeHeader	= engineSet.GetInt( id );
                    dlgSet.SetInt(23, (int)PI_Flags.PIF_Dialog_Screen, keyExcludeHeader);
                }

                // Tab gives index 0, comma gives 1 and any other text gives 2. A null or empty
                // separator also leaves the index at 2.
                int separatorIndex = 2;
                string other = engineSet.GetString((int)PS_SortText.PS_SortSeperator);
                
                if(other != null && other.Length > 0)
                {
                    if(other.Equals("\t"))
                        separatorIndex = 0;
                    else if(other.Equals(","))
                        separatorIndex = 1;
                    else 
                        separatorIndex = 2;
                }

                dlgSet.SetInt(13, (int)PI_Flags.PIF_Init_Select, separatorIndex);
                // Item 14 gets the custom text only for index 2 and the placeholder "-" otherwise,
                // which ToEngineSet ignores for indices 0 and 1. With an empty separator, item 14
                // receives that null or empty value.
                dlgSet.SetString(14,(separatorIndex == 2) ? other : "-");
                    

                //////////////////////////////////////////////////////////////////////////
                // 0 또는 1 - 내림차순 or 오름차순, 2 - 값이 없을때 무조건 뒤로, 3 - 값이 없을때 무조건 앞으로.
                {
                    int tabclass	= engineSet.GetInt((int)PS_SortText.PS_UnvaluedPosition);
                    // An engine value of -1 shows as 0. ToEngineSet writes the dialog value back
                    // as it is, so a -1 returns as 0.
                    dlgSet.SetInt(15,(int)PI_Flags.PIF_Dialog_Screen,(tabclass == -1) ? 0: tabclass);
                }
                //////////////////////////////////////////////////////////////////////////
                {
                    int id			= (int)PS_SortText.PS_Header;
                    
                    // The header value goes to item 24 unchanged, as the valued-position value
                    // goes to item 16 below.
                    dlgSet.SetInt(24,(int)PI_Flags.PIF_Dialog_Screen,engineSet.GetInt(id) );
                }

                //////////////////////////////////////////////////////////////////////////
                {
                    int tabclass	= engineSet.GetInt((int)PS_SortText.PS_KeyValuedPosition);
                    dlgSet.SetInt(16,(int)PI_Flags.PIF_Dialog_Screen, tabclass);
                }

                {
                    // The column range array is copied without an existence check, and ToEngineSet
                    // copies it straight back.
                    TalretecParameterArray id			= engineSet.GetItemArray( (int)PS_SortText.PS_ColRangeArray);
                                        
                    dlgSet.SetItemArray( (int)PS_PopupSortText.PS_PopupSortText_ColRangeArray, id);
                }

                //////////////////////////////////////////////////////////////////////////
                // 표-열구분정렬범위 지정 여부 : 표 정렬 범위를 지정해 줌으로써 정렬키 열번호 범위를 넘지 않도록 구분.
                if(engineSet.ItemExist((int)PS_SortText.PS_SortExportTable))
                {
                    // This is the only single value here guarded by ItemExist, so item 26 stays
                    // unset when the engine lacks it.
                    int tabclass	= engineSet.GetInt((int)PS_SortText.PS_SortExportTable);
                    dlgSet.SetInt(26, (int)PI_Flags.PIF_Dialog_Screen, tabclass);
                }


                return dlgSet;
            }
                
            /// <summary>
            /// Rebuilds the engine set from dialog slots and combo texts. The key-name and
            /// next-name arrays are written only when their lookup flag ends true; order, case,
            /// tab, separator, position and range items are always written.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                        
                // bResult chains the sort-by lookups: key 2 is tried only if key 1 gave a name,
                // and key 3 only if bResult is still true. A selection of -1 skips a key without
                // changing bResult.
                bool	bResult = false;
                ////////////////////////////////////////////////////////////////////
                // 필드array
                TalretecParameterArray fieldarray = new TalretecParameterArray(3);
                if(dlgSet.ItemExist((int)PS_PopupSortText.PS_PopupSortText_SortBy))
                {
                    int order1 = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_SortBy);
                    if(order1 > -1) {
                        // GetComboItem turns the selected index into the combo's text. If key 1 is
                        // named but key 2 comes back null, bResult turns false, key 3 is skipped
                        // and the whole name array, key 1 included, is not written.
                        string sortKeyName1		= dlg.GetComboItem("IDC_COMBO_SortBy1", order1);
                        bResult = (sortKeyName1 != null);
                        if(bResult) {
                            fieldarray.SetString(0,sortKeyName1);
                        }
                    }
                }
                
                // 1번이 안되면 2번이고, 2번이 안되면 3번으로..
                if(bResult && dlgSet.ItemExist( (int)PS_PopupSortText.PS_PopupSortText_RowSortBy2 ) )
                {
                    int order2 = dlgSet.GetInt( (int)PS_PopupSortText.PS_PopupSortText_RowSortBy2 );
                    if(order2 > -1) {
                        string sortKeyName2		= dlg.GetComboItem("IDC_COMBO_SortBy2", order2);
                        bResult = (sortKeyName2 != null);
                        if(bResult) {
                            fieldarray.SetString(1,sortKeyName2);
                        }
                    }
                }

                // 1번이 안되면 2번이고, 2번이 안되면 3번으로..
                if(bResult && dlgSet.ItemExist( (int)PS_PopupSortText.PS_PopupSortText_RowSortBy3 ) )
                {
                    int order3 = dlgSet.GetInt( (int)PS_PopupSortText.PS_PopupSortText_RowSortBy3 );
                    if(order3 > -1) {
                        string sortKeyName3		= dlg.GetComboItem("IDC_COMBO_SortBy3", order3);
                        bResult = (sortKeyName3 != null);
                        if(bResult) {
                            fieldarray.SetString(2, sortKeyName3);
                        }
                    }
                }
                
                if(bResult) {
                    engineSet.SetItemArray((int)PS_SortText.PS_SortKeyNameArray, fieldarray );
                }
                ////////////////////////////////////////////////////////////////////

                // 1번이 안되면 2번이고, 2번이 안되면 3번으로..
                bResult = false;
                // The next-by chain resets bResult but tries keys 2 and 3 regardless of earlier
                // results. The array is therefore written only if the last key actually looked up
                // returned a name.
                TalretecParameterArray nextarray = new TalretecParameterArray(3);
                // Next-by selections come from raw dialog slots 2, 6 and 10, the same slots
                // ToDlgSet fills with positions.
                if(dlgSet.ItemExist(2))
                {
                    int next1= dlgSet.GetInt(2);
                    if(next1 > -1) {
                        string nextKeyName1		= dlg.GetComboItem("IDC_COMBO_SortNext1", next1);
                        bResult 		= (nextKeyName1 != null);
                        if(bResult) {
                            nextarray.SetString(0,nextKeyName1);
                        }
                    }
                }

                // 1번이 안되면 2번이고, 2번이 안되면 3번으로..
                if(dlgSet.ItemExist(6))
                {
                    int next2 = dlgSet.GetInt(6);
                    if(next2 > -1) {
                        string nextKeyName2		= dlg.GetComboItem("IDC_COMBO_SortNext2", next2);
                        bResult = (nextKeyName2 != null);
                        if(bResult) {
                            nextarray.SetString(1, nextKeyName2);
                        }
                    }
                }

                // 1번이 안되면 2번이고, 2번이 안되면 3번으로..
                if(dlgSet.ItemExist(10))
                {
                    int next3 = dlgSet.GetInt(10);
                    if(next3 > -1) {
                        string nextKeyName3		= dlg.GetComboItem("IDC_COMBO_SortNext3", next3);
                        bResult = (nextKeyName3 != null);
                        if(bResult) {
                            nextarray.SetString(2, nextKeyName3);
                        }
                    }
                }
                
                if(bResult) {
                    engineSet.SetItemArray((int)PS_SortText.PI_NextNameArray, nextarray );
                }
                ////////////////////////////////////////////////////////////////////
                // 순서 : 내림차순(0), 오름차순(1)
                int id;
                TalretecParameterArray keyorderarray = new TalretecParameterArray(3);
                // Negative orders are clamped to 0 before being stored, so -1 and 0 reach the
                // engine alike.
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy1_Sort);
                if(id < 0) id = 0;
                keyorderarray.SetInt(0, (int)PI_Flags.PIF_Dialog_Screen, id);
                
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy2_Sort);
                if(id < 0) id = 0;
                keyorderarray.SetInt(1, (int)PI_Flags.PIF_Dialog_Screen, id);

                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy3_Sort);
                if(id < 0) id = 0;
                keyorderarray.SetInt(2, (int)PI_Flags.PIF_Dialog_Screen, id);
                engineSet.SetItemArray((int)PS_SortText.PS_SortKeyOrderArray, keyorderarray);
                ////////////////////////////////////////////////////////////////////
                // 대/소문자 구분(0), 비구분(1)
                TalretecParameterArray keysensitivearray = new TalretecParameterArray(3);

                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy1_Case);
                // Dialog case value 1 becomes engine 0 and anything else becomes 1, the inverse of
                // the mapping in ToDlgSet.
                keysensitivearray.SetInt(0, (int)PI_Flags.PIF_Dialog_Screen, (id == 1) ? 0:1 );

                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy2_Case);
                keysensitivearray.SetInt(1, (int)PI_Flags.PIF_Dialog_Screen, (id == 1) ? 0:1 );

                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_RowSortBy3_Case);
                keysensitivearray.SetInt(2, (int)PI_Flags.PIF_Dialog_Screen, (id == 1) ? 0:1 );
                engineSet.SetItemArray((int)PS_SortText.PS_SortKeyCaseArray, keysensitivearray );
                
                //////////////////////////////////////////////////////////////////////////
                //// 탭 문자 구분
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_Separator);
                // Separator option 0 becomes tab flag 1, and any other value becomes 0.
                engineSet.SetInt( (int)PS_SortText.PS_SortKeyTabSeperate, (int)PI_Flags.PIF_Dialog_Screen,(id != 0) ? 0:1 );

                //////////////////////////////////////////////////////////////////////////
                // 구분 문자
                id = dlgSet.GetInt(13);
                // Index 0 writes tab and index 1 writes comma; any other index, not only 2, takes
                // the free text from item 14.
                if(id == 0)
                {
                    engineSet.SetString( (int)PS_SortText.PS_SortSeperator, "\t" );
                }
                else if(id == 1)
                {
                    engineSet.SetString( (int)PS_SortText.PS_SortSeperator, "," );
                }
                else
                {
                    string other = dlgSet.GetString(14);
                    engineSet.SetString( (int)PS_SortText.PS_SortSeperator, other );
                }

                //////////////////////////////////////////////////////////////////////////
                // 1 또는 0 - 내림차순 or 오름차순 
                // 2 - 값이 없을때 무조건 뒤로
                // 3 - 값이 없을때 무조건 앞으로
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_EmptyType);
                engineSet.SetInt( (int)PS_SortText.PS_UnvaluedPosition, (int)PI_Flags.PIF_Dialog_Screen, id);

                //////////////////////////////////////////////////////////////////////////
                // 1 또는 0 - 내림차순 or 오름차순 
                // 2 - 값이 없을때 무조건 뒤로
                // 3 - 값이 없을때 무조건 앞으로
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_ValuedType);
                engineSet.SetInt( (int)PS_SortText.PS_KeyValuedPosition, (int)PI_Flags.PIF_Dialog_Screen, id );

                // The column range array read from the dialog is passed to the engine set as it
                // is.
                TalretecParameterArray scopearray = dlgSet.GetItemArray((int)PS_PopupSortText.PS_PopupSortText_ColRangeArray);
                engineSet.SetItemArray((int)PS_SortText.PS_ColRangeArray, scopearray );

                //////////////////////////////////////////////////////////////////////////
                // 표-열구분정렬범위 지정 여부 : 표 정렬 범위를 지정해 줌으로써 정렬키 열번호 범위를 넘지 않도록 구분.
                id = dlgSet.GetInt((int)PS_PopupSortText.PS_PopupSortText_ColRangeCheck);
                // The table-range flag is always written here, whereas ToDlgSet copies it only
                // when the engine has it.
                engineSet.SetInt( (int)PS_SortText.PS_SortExportTable, (int)PI_Flags.PIF_Dialog_Screen, id );

                return engineSet;
            }
        }        
    }
}
