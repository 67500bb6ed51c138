using TalretecParameterSetModule;

namespace Hsl
{
  /// <summary>
  /// Item type codes (the parameter set's own numbering, under the names the actors use) and the
  /// set ids of the transition and object attribute sets.
  /// </summary>
  public static class ParameterSetType
  {
    public const int HST_INT = (int)TalretecTypeEnum.Int;
    public const int HST_UINT = (int)TalretecTypeEnum.UInt;
    public const int HST_FLOAT = (int)TalretecTypeEnum.Float;
    public const int TALRETEC_PARAMETER_INT = (int)TalretecTypeEnum.Int;
    public const int TALRETEC_PARAMETER_UINT = (int)TalretecTypeEnum.UInt;
    public const int TALRETEC_PARAMETER_FLOAT = (int)TalretecTypeEnum.Float;
    public const int TALRETEC_PARAMETER_POINTER = (int)TalretecTypeEnum.Pointer;

    public const int PARAMETERSET_OBJECT = 1;
    public const int PARAMETERSET_ATTR_SPEED = 2;
    public const int PARAMETERSET_TRANS_SOUND = 3;
    public const int PARAMETERSET_ATTR_PATTERN = 4;
  }
}
