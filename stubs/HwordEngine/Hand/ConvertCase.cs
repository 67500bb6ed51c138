// Stand-in for the engine's convert-case parameter set ids: item 0 holds the case choice, as the common ConvertCaseDlg writes it.
namespace HwordAppModule
{
    public partial class WdpConvertCaseDlgParameterSetItem
    {
        public const int WdpConvertCaseDlgParameterSet_Item_Type = 0;
    }
}
