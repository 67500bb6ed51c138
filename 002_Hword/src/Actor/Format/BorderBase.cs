/*
 * Converts border, page-border and shading settings between an engine parameter set and the
 * format-dialog parameter set, and keeps per-side border data in static arrays that the dialog
 * reaches through delegates. OnInit connects the dialog's getter and setter events to this class,
 * and OnCreateParameterSetConverter supplies the nested converter. ToDlgSet fills dialog items and
 * allocates the eight-element static arrays from the engine's per-side border sets. The dialog may
 * then overwrite array elements through the setters, and ToEngineSet rebuilds the engine set from
 * dialog items plus those arrays. Dialog item 0, set by the derived actors, picks whether page
 * borders or ordinary borders and shading are written back.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;
using Hword.Util;

namespace Hword.Actor.Format
{
    /// <summary>
    /// The arrays below are static, so a border dialog and a page-border dialog opened through
    /// different subclasses read and write the same storage. Whichever ToDlgSet call ran last
    /// decides their contents.
    /// </summary>
    class BorderBase : HwordDlgActor
    {
        /* 테두리 ComboBox ListItem으로 사용 */
        public enum BorderType
        {
            /// <summary>
            /// Values 0-7 index the eight-element per-side arrays, and every loop in this class
            /// stops at 8. COUNT (9) only sizes the engine arrays, so index 8 (BETWEEN) is never
            /// filled here.
            /// </summary>
            TOP       = 0,
            LEFT      = 1,
            BOTTOM    = 2,
            RIGHT     = 3,
            INSIDE_H  = 4,
            INSIDE_V  = 5,
            TL2BR     = 6,
            TR2BL     = 7,
            BETWEEN   = 8,
            COUNT     = 9
        }

        /* 쪽 테두리 ComboBox ListItem으로 사용 */
        public enum PageBorderOffsetFrom
        {
            PAGE    = 0,
            TEXT    = 1
        }

        /// <summary>
        /// Shared by every BorderBase-derived actor and by the nested converter. ToDlgSetBorders
        /// replaces these with fresh eight-element arrays, the dialog reads and edits them through
        /// the delegates wired in OnInit, and ToEngineSetBorders reads them back.
        /// </summary>
        public static int[] m_borderLineStyle;
        public static float[] m_borderLineSize;
        public static int[] m_border;
        public static ColorInfo[] m_borderColorInfo;
        /// <summary>
        /// Page-border counterparts of the arrays above: ToDlgSetPageBorders allocates them and
        /// ToEngineSetPageBorders consumes them.
        /// </summary>
        public static int[] m_pageBorderLineStyle;
        public static float[] m_pageBorderLineSize;
        public static int[] m_pageBorder;
        public static ColorInfo[] m_pageBorderColorInfo;
       
        protected override bool OnInit(HwordCommand command)
        {
            // The base result is kept and returned at the end, but the subscriptions below happen
            // whether or not base.OnInit succeeded.
            bool isSuccess = base.OnInit(command);

            // The direct cast means this actor works only with a PageBordersDlg. Any other dialog
            // type throws InvalidCastException here, before any handler is attached.
            PageBordersDlg dlg = (PageBordersDlg)Dlg;

            // These getters return the static array references themselves, so edits the dialog
            // makes to a returned array change the shared state directly.
            dlg.BorderLineStyle  += GetBorderLineStyle;
            dlg.BorderLineSize   += GetBorderLineSize;
            dlg.Border           += GetBorder;
            dlg.BorderColorInfo  += GetBorderColorInfo;
            // Lets the dialog convert its own set to an engine set on demand through the converter
            // held by the base class.
            dlg.ToEngineSet      += ToEngineSet;

            // The setters copy into the existing static arrays rather than replacing them, so they
            // need ToDlgSet to have allocated the arrays first.
            dlg.SetBorderColorInfo += SetBorderColorInfo;
            dlg.SetBorderLineStyle += SetBorderLineStyle;
            dlg.SetBorderLineSize  += SetBorderLineSize;
            dlg.SetBorders         += SetBorders;

            // Same getter and setter wiring for the page-border arrays, which ToDlgSetPageBorders
            // allocates.
            dlg.PageBorderLineStyle  += GetPageBorderLineStyle;
            dlg.PageBorderLineSize   += GetPageBorderLineSize;
            dlg.PageBorder           += GetPageBorder;
            dlg.PageBorderColorInfo  += GetPageBorderColorInfo;

            dlg.SetPageBorderColorInfo += SetPageBorderColorInfo;
            dlg.SetPageBorderLineStyle += SetPageBorderLineStyle;
            dlg.SetPageBorderLineSize  += SetPageBorderLineSize;
            dlg.SetPageBorders         += SetPageBorders;
            return isSuccess;
        }

        /// <summary>
        /// Returns null when the base class holds no converter, so the dialog must handle a null
        /// result.
        /// </summary>
        private TalretecParameterSet ToEngineSet( TalretecParameterSet dlgSet )
        {
            if( null != ParameterSetConverter )
            {
                return ParameterSetConverter.ToEngineSet( dlgSet );
            }
            return null;
        }
        
        /// <summary>
        /// Returns null until ToDlgSetBorders has allocated the array, which happens only when the
        /// engine's nested border set carries item 513.
        /// </summary>
        private int[] GetBorderLineStyle()
        {
            return m_borderLineStyle;
        }

        private float[] GetBorderLineSize()
        {
            return m_borderLineSize;
        }

        private int[] GetBorder()
        {
            return m_border;
        }

        private ColorInfo[] GetBorderColorInfo()
        {
            return m_borderColorInfo;
        }
        
        /// <summary>
        /// Copies element by element into the existing array. The input must not be longer than the
        /// stored array (eight after ToDlgSetBorders), and a shorter input leaves the trailing
        /// elements unchanged. For example, a three-element input updates TOP, LEFT and BOTTOM
        /// only. The result is always 1.
        /// </summary>
        private int SetBorderLineStyle( int[] borderLineStyle )
        {
            int borderCount = borderLineStyle.Length;
            for( int i = 0; i < borderCount; i ++ )
            {
                m_borderLineStyle[ i ] = borderLineStyle[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Same element-wise copy rule as SetBorderLineStyle, applied to the line widths.
        /// </summary>
        private int SetBorderLineSize( float[] borderLineSize )
        {
            int borderCount = borderLineSize.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_borderLineSize[ i ] = borderLineSize[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Same element-wise copy rule, applied to the m_border values that ToEngineSetBorders
        /// writes into the engine's item 512 array.
        /// </summary>
        private int SetBorders( int[] borders )
        {
            int borderCount = borders.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_border[ i ] = borders[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Same copy rule for colors. A null element copied in makes ToEngineSetBorders omit key
        /// 518 for that side.
        /// </summary>
        private int SetBorderColorInfo( ColorInfo[] colorInfo )
        {
            int borderCount = colorInfo.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_borderColorInfo[ i ] = colorInfo[ i ];
            }
            return 1;
        }


        /// <summary>
        /// Page-border getters. Like the border getters, they return the live static references,
        /// which are null until ToDlgSetPageBorders allocates them.
        /// </summary>
        private int[] GetPageBorderLineStyle()
        {
            return m_pageBorderLineStyle;
        }

        private float[] GetPageBorderLineSize()
        {
            return m_pageBorderLineSize;
        }

        private int[] GetPageBorder()
        {
            return m_pageBorder;
        }

        private ColorInfo[] GetPageBorderColorInfo()
        {
            return m_pageBorderColorInfo ;
        }

        /// <summary>
        /// Page-border setters follow the same element-wise rule: the input may be no longer than
        /// the stored array, trailing elements stay untouched, and the return value is always 1.
        /// </summary>
        private int SetPageBorderLineStyle( int[] borderLineStyle )
        {
            int borderCount = borderLineStyle.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_pageBorderLineStyle[ i ] = borderLineStyle[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Copies page line widths by index. ToEngineSetPageBorders later writes each one as a
        /// side's key 513.
        /// </summary>
        private int SetPageBorderLineSize( float[] borderLineSize )
        {
            int borderCount = borderLineSize.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_pageBorderLineSize[ i ] = borderLineSize[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Copies page m_border values by index. ToEngineSetPageBorders writes them into a
        /// nine-slot array, leaving slot 8 unset.
        /// </summary>
        private int SetPageBorders( int[] borders )
        {
            int borderCount = borders.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_pageBorder[ i ] = borders[ i ];
            }
            return 1;
        }

        /// <summary>
        /// Copies page colors by index. A null entry makes ToEngineSetPageBorders skip key 518 for
        /// that side.
        /// </summary>
        private int SetPageBorderColorInfo( ColorInfo[] colorInfo )
        {
            int borderCount = colorInfo.Length;
            for( int i = 0; i < borderCount; i++ )
            {
                m_pageBorderColorInfo[ i ] = colorInfo[ i ];
            }
            return 1;
        }

        /// <summary>
        /// The converter gets dialog set id 0 and the actor's SetId as its engine set id. ToDlgSet
        /// creates dialog sets with the first, and ToEngineSet creates engine sets with the second.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new PageBorderDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// Holds only the two ids. All per-side data it reads or writes lives in BorderBase's
        /// static arrays, so ToEngineSet depends on an earlier ToDlgSet having filled them.
        /// </summary>
        class PageBorderDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId = 0;
            private int engineSetId = 0;

            public PageBorderDlgParameterSetConvert( int dlgSetId, int engineSetId )
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// The three fillers run in a fixed order, and that order matters. ToDlgSetShading
            /// writes dialog item 3 from pattern item 516 when present, which overwrites the value
            /// ToDlgSetBorders put there from PARASET item 514.
            /// </summary>
            public TalretecParameterSet ToDlgSet( TalretecParameterSet engineSet )
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet( dlgSetId );
                ToDlgSetBorders( ref engineSet, ref dlgSet );
                ToDlgSetPageBorders( ref engineSet, ref dlgSet );
                ToDlgSetShading( ref engineSet, ref dlgSet );
                return dlgSet;
            }

            /// <summary>
            /// Copies PARASET flags into dialog items 2-12. Only when the nested border set holds
            /// the per-side array (item 513) does it also summarise the outer sides into items 13,
            /// 14, 19 and 21, reload the static arrays, and write the four side margins into items
            /// 15-18.
            /// </summary>
            private void ToDlgSetBorders( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                int engineSetId = engineSet.GetSetID();

                TalretecParameterSet parasetPar = engineSet.GetItemSet( 512 );                       // PARASET
                // PARASET item 513 becomes dialog item 2. ToEngineSetBorders reads item 2 back to
                // decide empty-style encoding and margin zeroing.
                int borderFill = parasetPar.GetInt( 513 );
                dlgSet.SetInt( 2, 5, borderFill );

                borderFill = parasetPar.GetInt( 514 );
                dlgSet.SetInt( 3, 5, borderFill );

                // This nested set under PARASET key 512 holds the transparency and effect flags,
                // the per-side sets (513) and the m_border values (512).
                TalretecParameterSet borderPar = parasetPar.GetItemSet( 512 );

                // Each optional key from here reuses borderFill when it is absent, so a missing
                // value inherits whatever was read last. For example, if 515 is missing, dialog
                // item 7 receives PARASET item 514, and if 516 is also missing, item 8 gets that
                // same value.
                if (borderPar.ItemExist(515))
                {
                    borderFill = borderPar.GetInt( 515 );
                }
                dlgSet.SetInt( 7, 5, borderFill );
                if (borderPar.ItemExist(516))
                {
                    borderFill = borderPar.GetInt( 516 );
                }
                dlgSet.SetInt( 8, 5, borderFill );
                // Key 514 of the nested set is read without an existence check and feeds dialog
                // item 6. It also becomes the carried value for keys 517-520 when they are
                // missing.
                borderFill = borderPar.GetInt( 514 );
                dlgSet.SetInt( 6, 5, borderFill );

                if (borderPar.ItemExist(517))
                {
                    borderFill = borderPar.GetInt( 517 );
                }
                dlgSet.SetInt( 9, 5, borderFill );
                if (borderPar.ItemExist(518))
                {
                    borderFill = borderPar.GetInt( 518 );
                }
                dlgSet.SetInt( 10, 5, borderFill );
                if (borderPar.ItemExist(519))
                {
                    borderFill = borderPar.GetInt( 519 );
                }
                dlgSet.SetInt( 11, 5, borderFill );
                if (borderPar.ItemExist(520))
                {
                    borderFill = borderPar.GetInt( 520 );
                }
                dlgSet.SetInt( 12, 5, borderFill );

                if (borderPar.ItemExist(513))
                {
                    TalretecParameterArray borders = borderPar.GetItemArray( 513 );
                    TalretecParameterSet borderHorzPar = new TalretecParameterSet( 74 );
                    TalretecParameterSet borderVertPar = new TalretecParameterSet( 74 );

                    // Only indexes 0-3 pass the filter. TOP and LEFT are merged into one set and
                    // BOTTOM and RIGHT into another, so the diagonal and inner entries (4-7) never
                    // affect the summary values.
                    for( int i = 0; i < 8; i++ )
                    {
                        if( BorderBase.BorderType.TOP == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.LEFT == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.BOTTOM == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.RIGHT == (BorderBase.BorderType)i )
                        {
                            TalretecParameterSet border = borders.GetItemSet( i );
                            switch( (BorderBase.BorderType)i )
                            {
                                case BorderBase.BorderType.TOP:
                                    borderHorzPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.LEFT:
                                    borderHorzPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.BOTTOM:
                                    borderVertPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.RIGHT:
                                    borderVertPar.Merge( border );
                                    break;
                            }
                        }
                    }

                    // Each index below the item count for which ItemExist reports false is handed
                    // to RemoveItem. The same pass is repeated for the vertical set and for the
                    // combined set.
                    int itemCount = borderHorzPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !borderHorzPar.ItemExist( i ) )
                        {
                            borderHorzPar.RemoveItem( i );
                        }
                    }
                    itemCount = borderVertPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !borderVertPar.ItemExist( i ) )
                        {
                            borderVertPar.RemoveItem( i );
                        }
                    }

                    // Width, color and color type are looked up in this merge of all four outer
                    // sides. The line style, by contrast, is looked up only in the TOP/LEFT half.
                    TalretecParameterSet clickedBorderPar = new TalretecParameterSet( 74 );
                    clickedBorderPar.Merge( borderHorzPar );
                    clickedBorderPar.Merge( borderVertPar );
                    itemCount = clickedBorderPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !clickedBorderPar.ItemExist( i ) )
                        {
                            clickedBorderPar.RemoveItem( i );
                        }
                    }

                    // Dialog item 13 is written only if TOP or LEFT supplied a style; otherwise it
                    // keeps whatever the dialog set already held.
                    if( borderHorzPar.ItemExist( 512 ) )
                    {
                        /* 테두리의 종류 */
                        int borderLineType = borderHorzPar.GetInt( 512 );
                        dlgSet.SetInt( 13, 5, borderLineType );
                    }

                    if( clickedBorderPar.ItemExist( 518 ) )
                    {
                        TalretecParameterSet colorPar1 = clickedBorderPar.GetItemSet( 518 );
                        dlgSet.SetItemSet( 19, colorPar1 );
                        colorPar1.Dispose();
                        colorPar1 = null;
                    }

                    // The line width is written as a float into dialog item 14. ToEngineSetBorders
                    // does not read item 14 back; it uses m_borderLineSize instead.
                    if( clickedBorderPar.ItemExist( 513 ) )
                    {
                        float fLineWidth = clickedBorderPar.GetFloat( 513 );
                        dlgSet.SetFloat( 14, 10, fLineWidth );
                    }

                    // The color type goes to dialog item 21, which ToEngineSetBorders later writes
                    // back to key 520 on all eight sides.
                    if( clickedBorderPar.ItemExist( 520 ) )
                    {
                        int colorType = clickedBorderPar.GetInt( 520 );
                        dlgSet.SetInt( 21, 5, colorType );
                    }

                    borderHorzPar.Dispose();
                    borderVertPar.Dispose();
                    clickedBorderPar.Dispose();

                    borderHorzPar = null;
                    borderVertPar = null;
                    clickedBorderPar = null;

                    // Fresh arrays replace any earlier ones on every conversion that reaches this
                    // point. An array the dialog obtained from an earlier getter call is no longer
                    // the one ToEngineSet reads.
                    m_borderLineStyle = new int[ 8 ];
                    m_borderLineSize = new float[ 8 ];
                    m_border = new int[ 8 ];
                    m_borderColorInfo = new ColorInfo[ 8 ];

                    // Key 512 of the nested border set supplies the per-side values for m_border.
                    // Only its first eight entries are read.
                    TalretecParameterArray borderArray = borderPar.GetItemArray( 512 );
                    for( int i = 0; i < 8; i++ )
                    {
                        m_border[ i ] = borderArray.GetInt( i );
                    }

                    // Style, width and color are copied only when present, so a missing key leaves
                    // the fresh array's default of 0, 0f or null for that side.
                    for( int i = 0; i < 8; i++ )
                    {
                        TalretecParameterSet border = borders.GetItemSet( i );
                        if( border.ItemExist( 512 ) )
                        {
                            m_borderLineStyle[ i ] = border.GetInt( 512 );
                        }
                        if( border.ItemExist( 513 ) )
                        {
                            m_borderLineSize[ i ] = border.GetFloat( 513 );
                        }
                        if( border.ItemExist( 518 ) )
                        {
                            m_borderColorInfo[ i ] = HwordParameterSetUtil.ToColorInfo( border.GetItemSet( 518 ) );
                        }

                        // A style of 0 or 196 clears the side's m_border entry to 0 unless the
                        // entry is -1. For example, entries 1 and -1 with style 196 become 0 and
                        // -1.
                        if( 0 == m_borderLineStyle[ i ] ||
                            196 == m_borderLineStyle[ i ] )
                        {
                            if( -1 != m_border[ i ] )
                            {
                                m_border[ i ] = 0;
                            }
                        }
                    }

                    // The outer sides take their margins from different keys: TOP 514 goes to
                    // dialog 15, LEFT 515 to 16, BOTTOM 517 to 18, and RIGHT 516 to 17. A missing
                    // key, or any value of -1 or less, gets a default of 20 for TOP and BOTTOM and
                    // 80 for LEFT and RIGHT. Example: a TOP set without 514 leaves fOffset at -1,
                    // so 20 is written.
                    for( int i = 0; i < 4; i++ )
                    {
                        TalretecParameterSet pOffsetSet = borders.GetItemSet( i );
                        // A null side set is skipped, and its dialog margin item is left
                        // unwritten.
                        if( null != pOffsetSet )
                        {
                            double fOffset = -1;

                            switch( i )
                            {
                                case 0:
                                    if( pOffsetSet.ItemExist( 514 ) )
                                        fOffset = pOffsetSet.GetInt( 514 );
                                    if( fOffset <= -1 )
                                        fOffset = 20;
                                    dlgSet.SetDouble( 15, 11, fOffset );
                                    break;

                                case 1:
                                    if( pOffsetSet.ItemExist( 515 ) )
                                        fOffset = pOffsetSet.GetInt( 515 );
                                    if( fOffset <= -1 )
                                        fOffset = 80;
                                    dlgSet.SetDouble( 16, 11, fOffset );
                                    break;

                                case 2:
                                    if( pOffsetSet.ItemExist( 517 ) )
                                        fOffset = pOffsetSet.GetInt( 517 );
                                    if( fOffset <= -1 )
                                        fOffset = 20;
                                    dlgSet.SetDouble( 18, 11, fOffset );
                                    break;

                                case 3:
                                    if( pOffsetSet.ItemExist( 516 ) )
                                        fOffset = pOffsetSet.GetInt( 516 );
                                    if( fOffset <= -1 )
                                        fOffset = 80;
                                    dlgSet.SetDouble( 17, 11, fOffset );
                                    break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Mirrors ToDlgSetBorders for PAGEBORDERSET, writing dialog items 33-46 and the
            /// m_pageBorder* arrays instead of the ordinary border items and arrays.
            /// </summary>
            private void ToDlgSetPageBorders( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                int engineSetId = engineSet.GetSetID();

                TalretecParameterSet pagebordersetPar = engineSet.GetItemSet( 513 );                 // PAGEBORDERSET

                int borderposattr = pagebordersetPar.GetInt( 513 );

                // Dialog item 33 comes from two engine keys. Attribute 3 maps position type 0, 1,
                // 2 to 1, 2, 3, and attribute 4 with key 514 = 0 maps to 0; any other combination
                // leaves item 33 unwritten. ToEngineSetPageBorders applies the inverse, so
                // attribute 3 with type 1 becomes 2 and goes back as 3 and 1.
                if( 3 == borderposattr )
                {
                    int borderpostype = pagebordersetPar.GetInt( 514 );
                    switch( borderpostype )
                    {
                        case 0:
                            dlgSet.SetInt( 33, 5, 1 );                      // 머리말, 꼬리말에서부터(P)
                            break;
                        case 1:
                            dlgSet.SetInt( 33, 5, 2 );                      // 쪽 가장자리에서부터(W)
                            break;
                        case 2:
                            dlgSet.SetInt( 33, 5, 3 );                      // 본문에 맞추어 배치(F)
                            break;
                    }
                }
                else if ( 4 == borderposattr )
                {
                    int borderposfirstpage = pagebordersetPar.GetInt( 514 );
                    if( 0 == borderposfirstpage )
                    {
                        dlgSet.SetInt( 33, 5, 0 );                          // 본문에서부터(T)
                    }
                }

                // Engine keys 516, 517, 518 and 515 go to dialog items 34, 35, 36 and 37, and
                // ToEngineSetPageBorders writes them back with the same pairing.
                int borderfill1 = pagebordersetPar.GetInt( 516 );
                dlgSet.SetInt( 34, 5, borderfill1 );                        // 다른쪽도 같은 테두리 적용

                int borderfill2 = pagebordersetPar.GetInt( 517 );
                int borderfill3 = pagebordersetPar.GetInt( 518 );
                dlgSet.SetInt( 35, 5, borderfill2 );
                dlgSet.SetInt( 36, 5, borderfill3 );

                int borderfill4 = pagebordersetPar.GetInt( 515 );
                dlgSet.SetInt( 37, 5, borderfill4 );                        // 연결된 구역/쪽은 변경없음

                TalretecParameterSet borderPar = pagebordersetPar.GetItemSet( 512 );

                // From here the logic repeats the border path with page targets: style to 38,
                // color set to 44, width to 39, color type to 46, and margins to 40-43. Dialog
                // items 7 and 8 are not filled here.
                if (borderPar.ItemExist(513))
                {
                    TalretecParameterArray borders = borderPar.GetItemArray( 513 );
                    TalretecParameterSet borderHorzPar = new TalretecParameterSet( 74 );
                    TalretecParameterSet borderVertPar = new TalretecParameterSet( 74 );

                    for( int i = 0; i < 8; i++ )
                    {
                        if( BorderBase.BorderType.TOP == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.LEFT == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.BOTTOM == (BorderBase.BorderType)i ||
                            BorderBase.BorderType.RIGHT == (BorderBase.BorderType)i )
                        {
                            TalretecParameterSet border = borders.GetItemSet( i );
                            switch( (BorderBase.BorderType)i )
                            {
                                case BorderBase.BorderType.TOP:
                                    borderHorzPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.LEFT:
                                    borderHorzPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.BOTTOM:
                                    borderVertPar.Merge( border );
                                    break;
                                case BorderBase.BorderType.RIGHT:
                                    borderVertPar.Merge( border );
                                    break;
                            }
                        }
                    }

                    int itemCount = borderHorzPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !borderHorzPar.ItemExist( i ) )
                        {
                            borderHorzPar.RemoveItem( i );
                        }
                    }
                    itemCount = borderVertPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !borderVertPar.ItemExist( i ) )
                        {
                            borderVertPar.RemoveItem( i );
                        }
                    }

                    TalretecParameterSet clickedBorderPar = new TalretecParameterSet( 74 );
                    clickedBorderPar.Merge( borderHorzPar );
                    clickedBorderPar.Merge( borderVertPar );
                    itemCount = clickedBorderPar.GetItemCount();
                    for( int i = 0; i < itemCount; i++ )
                    {
                        if( !clickedBorderPar.ItemExist( i ) )
                        {
                            clickedBorderPar.RemoveItem( i );
                        }
                    }

                    if( borderHorzPar.ItemExist( 512 ) )
                    {
                        /* 테두리의 종류 */
                        int borderLineType = borderHorzPar.GetInt( 512 );
                        dlgSet.SetInt( 38, 5, borderLineType );
                    }

                    if( clickedBorderPar.ItemExist( 518 ) )
                    {
                        TalretecParameterSet colorPar1 = clickedBorderPar.GetItemSet( 518 );
                        dlgSet.SetItemSet( 44, colorPar1 );
                        colorPar1.Dispose();
                        colorPar1 = null;
                    }

                    if( clickedBorderPar.ItemExist( 513 ) )
                    {
                        float fLineWidth = clickedBorderPar.GetFloat( 513 );
                        dlgSet.SetFloat( 39, 10, fLineWidth );
                    }

                    if( clickedBorderPar.ItemExist( 520 ) )
                    {
                        int colorType = clickedBorderPar.GetInt( 520 );
                        dlgSet.SetInt( 46, 5, colorType );
                    }

                    borderHorzPar.Dispose();
                    borderVertPar.Dispose();
                    clickedBorderPar.Dispose();
                    borderHorzPar = null;
                    borderVertPar = null;
                    clickedBorderPar = null;

                    // Fresh page arrays replace the previous ones, so earlier getter results stop
                    // being the arrays ToEngineSetPageBorders reads.
                    m_pageBorderLineStyle = new int[ 8 ];
                    m_pageBorderLineSize = new float[ 8 ];
                    m_pageBorder = new int[ 8 ];
                    m_pageBorderColorInfo = new ColorInfo[ 8 ];

                    TalretecParameterArray borderArray = borderPar.GetItemArray( 512 );
                    for( int i = 0; i < 8; i++ )
                    {
                        m_pageBorder[ i ] = borderArray.GetInt( i );
                    }

                    for( int i = 0; i < 8; i++ )
                    {
                        TalretecParameterSet border = borders.GetItemSet( i );
                        if( border.ItemExist( 512 ) )
                        {
                            m_pageBorderLineStyle[ i ] = border.GetInt( 512 );
                        }
                        if( border.ItemExist( 513 ) )
                        {
                            m_pageBorderLineSize[ i ] = border.GetFloat( 513 );
                        }
                        if( border.ItemExist( 518 ) )
                        {
                            m_pageBorderColorInfo[ i ] = HwordParameterSetUtil.ToColorInfo( border.GetItemSet( 518 ) );
                        }

                        // Unlike the ordinary border path, styles 0 and 196 clear the page entry
                        // to 0 even when it was -1.
                        if( 0 == m_pageBorderLineStyle[ i ] ||
                            196 == m_pageBorderLineStyle[ i ] )
                        {
                            m_pageBorder[ i ] = 0;
                        }
                    }

                    // Uses the same defaults as the border path (20 for top and bottom, 80 for
                    // left and right), written to dialog 40 (TOP), 41 (LEFT), 43 (BOTTOM) and 42
                    // (RIGHT).
                    for( int i = 0; i < 4; i++ )
                    {
                        TalretecParameterSet pOffsetSet = borders.GetItemSet( i );
                        if( null != pOffsetSet )
                        {
                            double fOffset = -1;

                            switch( i )
                            {
                                case 0:
                                    if( pOffsetSet.ItemExist( 514 ) )
                                        fOffset = pOffsetSet.GetInt( 514 );
                                    if( fOffset <= -1 )
                                        fOffset = 20;
                                    dlgSet.SetDouble( 40, 11, fOffset );
                                    break;

                                case 1:
                                    if( pOffsetSet.ItemExist( 515 ) )
                                        fOffset = pOffsetSet.GetInt( 515 );
                                    if( fOffset <= -1 )
                                        fOffset = 80;
                                    dlgSet.SetDouble( 41, 11, fOffset );
                                    break;

                                case 2:
                                    if( pOffsetSet.ItemExist( 517 ) )
                                        fOffset = pOffsetSet.GetInt( 517 );
                                    if( fOffset <= -1 )
                                        fOffset = 20;
                                    dlgSet.SetDouble( 43, 11, fOffset );
                                    break;

                                case 3:
                                    if( pOffsetSet.ItemExist( 516 ) )
                                        fOffset = pOffsetSet.GetInt( 516 );
                                    if( fOffset <= -1 )
                                        fOffset = 80;
                                    dlgSet.SetDouble( 42, 11, fOffset );
                                    break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Copies the fill pattern under engine item 514 key by key, and only keys that exist:
            /// sets 512 and 515 go to dialog 58 and 60, and ints 514, 513 and 517 go to 59, 61 and
            /// 62. ToEngineSetShadow reverses the same pairs.
            /// </summary>
            private void ToDlgSetShading( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                // 채우기 무늬 //
                TalretecParameterSet pPattern = engineSet.GetItemSet( 514 );
                if( pPattern.ItemExist( 512 ) )
                {
                    TalretecParameterSet set = pPattern.GetItemSet( 512 );
                    dlgSet.SetItemSet( 58, set );
                    set.Dispose();
                    set = null;
                }
                if( pPattern.ItemExist( 515 ) )
                {
                    TalretecParameterSet pSet = pPattern.GetItemSet( 515 );
                    dlgSet.SetItemSet( 60, pSet );
                    pSet.Dispose();
                    pSet = null;
                }
                if( pPattern.ItemExist( 514 ) )
                {
                    int v = pPattern.GetInt( 514 );
                    dlgSet.SetInt( 59, 5, v );
                }
                // Pattern key 516 lands in dialog item 3, replacing the PARASET value stored there
                // earlier. On the way back, item 3 is written only to PARASET key 514, not to the
                // pattern.
                if( pPattern.ItemExist( 516 ) )
                {
                    int v = pPattern.GetInt( 516 );
                    dlgSet.SetInt( 3, 5, v );
                }
                if( pPattern.ItemExist( 513 ) )
                {
                    int v = pPattern.GetInt( 513 );
                    dlgSet.SetInt( 61, 5, v );
                }
                if( pPattern.ItemExist( 517 ) )
                {
                    int v = pPattern.GetInt( 517 );
                    dlgSet.SetInt( 62, 5, v );
                }
            }

            /// <summary>
            /// Dialog item 0 selects the path and is also stored as engine item 515. Value 1 writes
            /// only PAGEBORDERSET, while 0, 2 and every other value write PARASET and the shading
            /// set. The local dlgSetId is read from the dialog set and hides the field of the same
            /// name.
            /// </summary>
            public TalretecParameterSet ToEngineSet( TalretecParameterSet dlgSet )
            {
                TalretecParameterSet engineSet = new TalretecParameterSet( engineSetId );

                int dlgSetId = dlgSet.GetInt( 0 );
                engineSet.SetInt( 515, 5, dlgSetId );

                switch( dlgSetId )
                {
                    case 0:
                        ToEngineSetBorders( ref engineSet, ref dlgSet );
                        ToEngineSetShadow( ref engineSet, ref dlgSet );
                        break;
                    case 1:
                        ToEngineSetPageBorders( ref engineSet, ref dlgSet );
                        break;
                    case 2:
                        ToEngineSetBorders( ref engineSet, ref dlgSet );
                        ToEngineSetShadow( ref engineSet, ref dlgSet );
                        break;
                    default:
                        ToEngineSetBorders( ref engineSet, ref dlgSet );
                        ToEngineSetShadow( ref engineSet, ref dlgSet );
                        break;
                }
                return engineSet;
            }

            /// <summary>
            /// Rebuilds PARASET (engine item 512) from dialog items and the static m_border*
            /// arrays, so those arrays must already hold eight elements. Per-side sets go under
            /// border-set key 513 and m_border values under 512, and the border set sits under
            /// PARASET key 512.
            /// </summary>
            private void ToEngineSetBorders( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                int borderPosType = -1;
                int engineSetId = engineSet.GetSetID();

                // Stores the same dialog item 0 in engine key 515 that ToEngineSet already wrote
                // there.
                int borderFillType = dlgSet.GetInt( 0 );
                engineSet.SetInt( 515, 5, borderFillType );             // bBorder

                int borderFillTd = dlgSet.GetInt( 2 );
                engineSet.SetInt( 513, 4, borderFillTd );               // byBorderFillSetID

                // Dialog item 2 decides how empty styles are encoded below: 7 gives borderPosType
                // 0, 8 gives 1, and any other value leaves -1.
                if( 7 == borderFillTd )
                {
                    borderPosType = 0;
                }
                else if( 8 == borderFillTd )
                {
                    borderPosType = 1;
                }

                // PARASET repeats dialog item 2 under its own key 513 and stores dialog item 3
                // under 514, matching where ToDlgSetBorders read them.
                TalretecParameterSet parasetPar = new TalretecParameterSet( 76 );
                parasetPar.SetInt( 513, 4, borderFillTd );              // byBorderFillSetID

                int borderFill = dlgSet.GetInt( 3 );
                parasetPar.SetInt( 514, 5, borderFill );                // byVertAlign
                
                TalretecParameterSet borderPar = new TalretecParameterSet( 75 );
                borderFill = dlgSet.GetInt( 7 );
                borderPar.SetInt( 515, 5, borderFill );                 // byTransparent
                borderFill = dlgSet.GetInt( 8 );
                borderPar.SetInt( 516, 5, borderFill );                 // byEffectEdge

                // Sized by COUNT (9), but only entries 0-7 receive m_border values.
                TalretecParameterArray borders = new TalretecParameterArray( (int)BorderBase.BorderType.COUNT );
                for( int i = 0; i < 8; i++ )
                {
                    borders.SetInt( i, 4, m_border[ i ] );
                }

                TalretecParameterArray borderArray = new TalretecParameterArray( (int)BorderBase.BorderType.COUNT );
                // Dialog items 20 and 21 apply to all eight sides alike, as keys 519 and 520.
                int offsetTd = dlgSet.GetInt( 20 );
                int borderJoinType = dlgSet.GetInt( 21 );
                for( int i = 0; i < 8; i++ )
                {
                    TalretecParameterSet border = new TalretecParameterSet( 74 );
                    double offset = 0;
                    // Styles 0 and 196 are rewritten in the static array itself: to 0 when dialog
                    // item 2 was 8, to 196 when it was 7, and left alone otherwise. For example,
                    // with item 2 = 7, a side with style 0 is sent, and kept, as 196.
                    if( 0 == m_borderLineStyle[ i ] ||
                        196 == m_borderLineStyle[ i ] )
                    {
                        if( 1 == borderPosType )
                        {
                            m_borderLineStyle[ i ] = 0;
                        }
                        else if( 0 == borderPosType )
                        {
                            m_borderLineStyle[ i ] = 196;
                        }
                    }

                    border.SetInt( 512, 4, m_borderLineStyle[ i ] );
                    border.SetFloat( 513, 10, m_borderLineSize[ i ] );
                    // A side whose color is still null, for instance because its engine set had no
                    // key 518, is sent without a color set.
                    if( null != m_borderColorInfo[ i ] )
                    {
                        border.SetItemSet( 518, HwordParameterSetUtil.ToColorParameterSet( m_borderColorInfo[ i ] ) );
                    }
                    border.SetInt( 519, 4, offsetTd );
                    border.SetInt( 520, 4, borderJoinType );
                    border.SetInt( 521, 4, -1 );

                    // All four margin keys start at -1 on every side, and the switch overwrites
                    // only the key for that side. Sides 4-7 keep all four at -1, and the TOP set,
                    // for example, carries -1 for left, bottom and right.
                    border.SetInt( 514, 3, -1 );
                    border.SetInt( 515, 3, -1 );
                    border.SetInt( 517, 3, -1 );
                    border.SetInt( 516, 3, -1 );

                    switch( (BorderBase.BorderType)i )
                    {
                        case BorderBase.BorderType.TOP:                             // 위쪽 테두리
                            offset = dlgSet.GetDouble( 15 );                        // 일반프레임방식에서의 위쪽 방향 여백
                            if( 5 == borderFillTd )                                 // 사용자 설정
                            {
                                offset = 0;
                            }
                            // The cast truncates toward zero, so a margin of 20.9 is stored as 20;
                            // the other three sides behave the same way.
                            border.SetInt( 514, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.LEFT:                            // 왼쪽 테두리
                            offset = dlgSet.GetDouble( 16 );                        // 일반프레임방식에서의 왼쪽 방향 여백
                            if( 5 == borderFillTd )                                 // 사용자 설정
                            {
                                offset = 0;
                            }
                            border.SetInt( 515, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.BOTTOM:                          // 아래쪽 테두리
                            offset = dlgSet.GetDouble( 18 );                        // 일반프레임방식에서의 아래쪽 방향 여백
                            if( 5 == borderFillTd )                                 // 사용자 설정
                            {
                                offset = 0;
                            }
                            border.SetInt( 517, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.RIGHT:                           // 오른쪽 테두리
                            offset = dlgSet.GetDouble( 17 );                        // 일반프레임방식에서의 오른쪽 방향 여백
                            if( 5 == borderFillTd )                                 // 사용자 설정
                            {
                                offset = 0;
                            }
                            border.SetInt( 516, 3, (int)offset );
                            break;
                    }

                    borderArray.SetItemSet( i, border );
                    border.Dispose();
                    border = null;
                }

                // Assembly runs inside out: side sets and m_border values go into the border set,
                // the border set into PARASET, and PARASET into the engine set. The two containers
                // are then disposed.
                borderPar.SetItemArray( 513, borderArray );
                borderPar.SetItemArray( 512, borders );
                parasetPar.SetItemSet( 512, borderPar );
                engineSet.SetItemSet( 512, parasetPar );

                borderPar.Dispose();
                borderPar = null;
                parasetPar.Dispose();
                parasetPar = null;
            }

            /// <summary>
            /// Builds PAGEBORDERSET (engine item 513) from dialog items 33-46, items 7 and 8, and
            /// the static m_pageBorder* arrays. Items 7 and 8 are the same dialog items the
            /// ordinary border path fills from keys 515 and 516.
            /// </summary>
            private void ToEngineSetPageBorders( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                int engineSetId = engineSet.GetSetID();

                int borderPosType = dlgSet.GetInt( 0 );
                engineSet.SetInt( 515, 5, borderPosType );

                int borderFill = 0;

                TalretecParameterSet pagebordersetPar = new TalretecParameterSet( 77 );

                TalretecParameterSet borderPar = new TalretecParameterSet( 75 );
                borderFill = dlgSet.GetInt( 7 );
                borderPar.SetInt( 515, 5, borderFill );                             // byTransparent
                borderFill = dlgSet.GetInt( 8 );
                borderPar.SetInt( 516, 5, borderFill );                             // byEffectEdge

                // A literal 9 here matches COUNT; only entries 0-7 are filled, from m_pageBorder.
                TalretecParameterArray borders = new TalretecParameterArray( 9 );
                for( int i = 0; i < 8; i++ )
                {
                    borders.SetInt( i, 4, m_pageBorder[ i ] );
                }

                TalretecParameterArray borderArray = new TalretecParameterArray( (int)BorderBase.BorderType.COUNT );
                // Page sides take their shared keys 519 and 520 from dialog items 45 and 46, not
                // 20 and 21.
                int offsetTd = dlgSet.GetInt( 45 );
                int borderJoinType = dlgSet.GetInt( 46 );
                for( int i = 0; i < 8; i++ )
                {
                    TalretecParameterSet border = new TalretecParameterSet( 74 );
                    double offset = 0;

                    // Styles 0 and 196 are both sent as 0 in the page array.
                    if( 0 == m_pageBorderLineStyle[ i ] ||
                        196 == m_pageBorderLineStyle[ i ] )
                    {
                        // The rewrite stays in m_pageBorderLineStyle, so the dialog's getter
                        // afterwards also returns 0 for those sides.
                        m_pageBorderLineStyle[ i ] = 0;
                    }

                    border.SetInt( 512, 4, m_pageBorderLineStyle[ i ] );
                    border.SetFloat( 513, 10, m_pageBorderLineSize[ i ] );
                    if( null != m_pageBorderColorInfo[ i ] )
                    {
                        border.SetItemSet( 518, HwordParameterSetUtil.ToColorParameterSet( m_pageBorderColorInfo[ i ] ) );
                    }
                    border.SetInt( 519, 4, offsetTd );
                    border.SetInt( 520, 4, borderJoinType );
                    border.SetInt( 521, 4, -1 );

                    border.SetInt( 514, 3, -1 );
                    border.SetInt( 515, 3, -1 );
                    border.SetInt( 517, 3, -1 );
                    border.SetInt( 516, 3, -1 );

                    // Unlike ToEngineSetBorders, no dialog value forces the page margins to 0.
                    // Each outer side's margin is truncated to int and written to its own key.
                    switch( (BorderBase.BorderType)i )
                    {
                        case BorderBase.BorderType.TOP:                             // 위쪽 테두리
                            offset = dlgSet.GetDouble( 40 );                        // 쪽 테두리의 위쪽 방향 여백
                            border.SetInt( 514, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.LEFT:                            // 왼쪽 테두리
                            offset = dlgSet.GetDouble( 41 );                        // 쪽 테두리의 왼쪽 방향 여백
                            border.SetInt( 515, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.BOTTOM:                          // 아래쪽 테두리
                            offset = dlgSet.GetDouble( 43 );                        // 쪽 테두리의 아래쪽 방향 여백
                            border.SetInt( 517, 3, (int)offset );
                            break;

                        case BorderBase.BorderType.RIGHT:                           // 오른쪽 테두리
                            offset = dlgSet.GetDouble( 42 );                        // 쪽 테두리의 오른쪽 방향 여백
                            border.SetInt( 516, 3, (int)offset );
                            break;
                    }

                    borderArray.SetItemSet( i, border );
                    border.Dispose();
                    border = null;
                }


                // Dialog items 34-37 return to keys 516, 517, 518 and 515, the reverse of
                // ToDlgSetPageBorders.
                int borderFillType = dlgSet.GetInt( 34 );
                pagebordersetPar.SetInt( 516, 5, borderFillType );                  // bNotFirstPage

                int otherSectSameBorderFill = dlgSet.GetInt( 35 );
                int L1borderFill = dlgSet.GetInt( 36 );
                int otherSectNoneBorderFill = dlgSet.GetInt( 37 );
                pagebordersetPar.SetInt( 517, 5, otherSectSameBorderFill );
                pagebordersetPar.SetInt( 518, 5, L1borderFill );
                pagebordersetPar.SetInt( 515, 5, otherSectNoneBorderFill );

                // Dialog item 33 becomes the pair (513, 514): 0 gives (4, 0), 1 gives (3, 0), 2
                // gives (3, 1), and 3 gives (3, 2). Any other value keeps the initial (4, 0).
                int borderBoundaryRefType = dlgSet.GetInt( 33 );
                int byBorderFillSetID = 4;
                int borderFillAttr = 0;
                switch( borderBoundaryRefType )
                {
                    case 0:
                        byBorderFillSetID = 4;
                        borderFillAttr = 0;
                        break;
                    case 1:
                        byBorderFillSetID = 3;
                        borderFillAttr = 0;
                        break;
                    case 2:
                        byBorderFillSetID = 3;
                        borderFillAttr = 1;
                        break;
                    case 3:
                        byBorderFillSetID = 3;
                        borderFillAttr = 2;
                        break;
                }

                pagebordersetPar.SetInt( 513, 4, byBorderFillSetID );
                pagebordersetPar.SetInt( 514, 4, borderFillAttr );

                borderPar.SetItemArray( 513, borderArray );
                borderPar.SetItemArray( 512, borders );

                pagebordersetPar.SetItemSet( 512, borderPar );

                engineSet.SetItemSet( 513, pagebordersetPar );

                // All four local containers are disposed only after being attached to their
                // parents.
                borders.Dispose();
                borders = null;
                borderArray.Dispose();
                borderArray = null;
                pagebordersetPar.Dispose();
                pagebordersetPar = null;
                borderPar.Dispose();
                borderPar = null;
            }

            /// <summary>
            /// Builds the shading set (engine item 514) from dialog items 58-62, using the key
            /// pairs ToDlgSetShading read them from. Items 58 and 62 are copied only when present,
            /// while 60, 59 and 61 are always copied.
            /// </summary>
            private void ToEngineSetShadow( ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet )
            {
                TalretecParameterSet shadowPar = new TalretecParameterSet( 82 );

                TalretecParameterSet shadowItemSet = null;
                if( dlgSet.ItemExist( 58 ) )
                {
                    shadowItemSet = dlgSet.GetItemSet( 58 );
                    shadowPar.SetItemSet( 512, shadowItemSet );
                    shadowItemSet.Dispose();
                    shadowItemSet = null;
                }
                // Item 60 is fetched without an existence check, unlike 58 just above.
                shadowItemSet = dlgSet.GetItemSet( 60 );
                shadowPar.SetItemSet( 515, shadowItemSet );
                shadowItemSet.Dispose();
                shadowItemSet = null;

                // Dialog 59 returns to key 514 and dialog 61 to key 513, the reverse of
                // ToDlgSetShading.
                int type1 = dlgSet.GetInt( 59 );
                shadowPar.SetInt( 514, 5, type1 );

                type1 = dlgSet.GetInt( 61 );
                shadowPar.SetInt( 513, 5, type1 );

                // The shadow set is attached after item 517 is written, so the engine copy
                // includes 517.
                if( dlgSet.ItemExist( 62 ) )
                {
                    type1 = dlgSet.GetInt( 62 );
                    shadowPar.SetInt( 517, 5, type1 );
                }
                engineSet.SetItemSet( 514, shadowPar );

                shadowPar.Dispose();
                shadowPar = null;
            }

        }
    }
}
