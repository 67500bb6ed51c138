// Stand-in for the UI engine module's (UIAppModule) PropertyType: the type codes of parameter-set items,
// in the numbering of TalretecParameterSetModule.TalretecTypeEnum. Integer constants, since the callers
// pass them both where a set takes its type code (long) and to ParameterSetConverter.Add.
namespace UIAppModule
{
    public static class PropertyType
    {
        public const int Bool = (int)TalretecParameterSetModule.TalretecTypeEnum.Boolean;
        public const int Integer = (int)TalretecParameterSetModule.TalretecTypeEnum.Int;
        public const int UnsignedInteger = (int)TalretecParameterSetModule.TalretecTypeEnum.UInt;
        public const int String = (int)TalretecParameterSetModule.TalretecTypeEnum.String;
        public const int Pointer = (int)TalretecParameterSetModule.TalretecTypeEnum.Pointer;
    }
}
