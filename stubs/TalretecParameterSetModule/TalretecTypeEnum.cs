// Type codes of parameter-set items, in the numbering the callers' literal codes follow.
namespace TalretecParameterSetModule
{
    /// <summary>
    /// Item type codes: 1 boolean, 2 to 5 signed integers (8 to 64 bits), 6 to 9 unsigned ones,
    /// 10 float, 11 double, then text, nested set, array and pointer.
    /// </summary>
    public enum TalretecTypeEnum
    {
        Invalid = 0,
        Boolean = 1,
        Int8 = 2,
        Int16 = 3,
        Int = 4,
        Int64 = 5,
        UInt8 = 6,
        UInt16 = 7,
        UInt = 8,
        UInt64 = 9,
        Float = 10,
        Double = 11,
        String = 12,
        Set = 13,
        Array = 14,
        Pointer = 15
    }

    /// <summary>
    /// The same codes under the names the presentation program's dialogs use.
    /// </summary>
    public enum TalretecParameterSetType
    {
        HST_INT = TalretecTypeEnum.Int,
        HST_UINT = TalretecTypeEnum.UInt,
        HST_FLOAT = TalretecTypeEnum.Float
    }

    /// <summary>
    /// The same codes under the names the word processor's font dialog uses.
    /// </summary>
    public enum TalretecParaSetObjType
    {
        Bool = TalretecTypeEnum.Boolean,
        Int = TalretecTypeEnum.Int,
        Long = TalretecTypeEnum.Int64,
        Float = TalretecTypeEnum.Float
    }

    /// <summary>
    /// The same codes under the names of the dialogs' generic parameters.
    /// </summary>
    public enum TalretecParameterType
    {
        HWPARAMETER_INT = TalretecTypeEnum.Int,
        Int32 = TalretecTypeEnum.Int,
        Float = TalretecTypeEnum.Float,
        Handle = TalretecTypeEnum.Pointer
    }

    /// <summary>
    /// The same codes under the names of the word processor's style dialogs.
    /// </summary>
    public enum TalretecParameterItemType
    {
        HPIT_BOOL = TalretecTypeEnum.Boolean,
        HPIT_INT = TalretecTypeEnum.Int,
        HPIT_UINT = TalretecTypeEnum.UInt,
        HPIT_FLOAT = TalretecTypeEnum.Float
    }

    /// <summary>
    /// Data formats the word processor's dialog actors give a ParameterSetConverter, in the
    /// converter's numbering: 1 text, 4 integer, 5 unsigned integer, 8 boolean.
    /// </summary>
    public enum TalretecParameterInfo
    {
        TW = 1,
        I = 4,
        WI = 4,
        CH = 4,
        UL = 5,
        DW = 5,
        BL = 8
    }

    /// <summary>
    /// Set ids of the engine's shared sets that the presentation program builds itself.
    /// </summary>
    public enum TalretecParameterSetIntType
    {
        HST_SHADOW = 0x6001,
        HST_SLIDESHOWCOLOR = 0x6002
    }

    /// <summary>
    /// What TalretecParameterSet.GetItemType returns for an absent item.
    /// </summary>
    public static class ItemType
    {
        public const int ITEM_TYPE_INVALID = (int)TalretecTypeEnum.Invalid;
    }
}
