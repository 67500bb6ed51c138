// Stand-in for the word processor engine's managed TalretecFoundationInterfaceModule module (called members only; Set…/Get… values kept in memory).
namespace TalretecFoundationInterfaceModule
{
    public partial class TalretecRegFloat
    {
        public const int FIXED16_16 = 1;
    }
    public partial class TalretecRegInt
    {
        public const int INT32 = 1;
    }
    public partial class TalretecRegUInt
    {
        public const int UINT32 = 1;
    }
}

