using TalretecParameterSetModule;

namespace Talretec.OfficeParameter
{
    /// <summary>
    /// Type codes a dialog gives the items it writes into its parameter set (the type argument of
    /// TalretecParameterSet.SetInt and of the Binder's Bind* calls). The code only names what the
    /// item holds; the value is read back with the getter of its kind.
    /// </summary>
    public enum EParamType
    {
        /// <summary>A plain property value: a number, a spin value, an on/off state.</summary>
        mProperty = TalretecTypeEnum.Int,

        /// <summary>The index of the chosen item of a list or combo.</summary>
        mItem = TalretecTypeEnum.Int,

        /// <summary>A colour as its ARGB bits.</summary>
        mColor = TalretecTypeEnum.UInt
    }
}
