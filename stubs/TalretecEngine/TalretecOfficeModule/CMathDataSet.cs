// Stand-in for the engine's equation data set (TalretecOfficeModule): the parameter set a host program hands the math editor, carrying the equation there and back.
using TalretecParameterSetModule;

namespace TalretecOfficeModule
{
    public class CMathDataSet
    {
        public CMathDataSet(TalretecParameterSet set)
        {
            Set = set;
        }

        /// <summary>
        /// The host's set: the math editor reads the equation to edit from it and writes the
        /// edited one back into it.
        /// </summary>
        public TalretecParameterSet Set { get; private set; }
    }
}
