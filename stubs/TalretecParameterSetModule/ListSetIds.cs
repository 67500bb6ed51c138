// Ids of the engine's list-selection set: which item of which gallery group a list command applies.
namespace TalretecParameterSetModule
{
    /// <summary>
    /// Set ids of the engine's shared sets that the programs build by name.
    /// </summary>
    public static class TalretecParameterSetId
    {
        public const int ItemSet_List = 0x5001;
    }

    /// <summary>
    /// Item ids of the list-selection set: the gallery group and the item in it; the set itself
    /// is stored in the action's set under ItemSet_List, its own set id.
    /// </summary>
    public static class TalretecParameterId
    {
        public const int List_GroupIndex = 0x4000;
        public const int List_ItemIndex = 0x4001;
        public const int ItemSet_List = TalretecParameterSetId.ItemSet_List;
    }
}
