// Stand-in for the engine's equation data set (TalretecOfficeModule): the equation a host program hands the math editor.
namespace TalretecOfficeModule
{
    public class CMathDataSet
    {
    }
}
