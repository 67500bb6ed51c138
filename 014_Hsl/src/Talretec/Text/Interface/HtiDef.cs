namespace Talretec.Text.Interface
{
    /// <summary>
    /// Numbers of the text engine interface the presenter's slide strip uses to change the
    /// working slide: the set it fills, the item holding the slide index and that item's type.
    /// </summary>
    public static class HtiDef
    {
        public static class ParameterSetId
        {
            public const int ChangeWorkingPage = HtiFuncCode.HtiFuncCode_FileOper_ChangeWorkingPage;
        }

        public static class ParameterId
        {
            /// <summary>Index (from 0) of the slide to work on.</summary>
            public const int WorkingPageIndex = 0;
        }

        public static class ValueType
        {
            /// <summary>An unsigned size/index value (TalretecTypeEnum.UInt).</summary>
            public const int Size = (int)TalretecParameterSetModule.TalretecTypeEnum.UInt;
        }
    }

    /// <summary>
    /// Engine actions of the text engine interface.
    /// </summary>
    public static class HtiFuncCode
    {
        /// <summary>
        /// Makes the slide named in the set the working slide (HslAppModule.HslActionManager's
        /// ActionChangeWorkingPage).
        /// </summary>
        public const int HtiFuncCode_FileOper_ChangeWorkingPage = 53704;
    }
}
