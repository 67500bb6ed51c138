using Talretec.Frame;
using Talretec.Office.Dlg;

namespace Hcl
{
    /// <summary>
    /// The spreadsheet's frame engine: the office control engine with the office framework and
    /// the spreadsheet's recent manager, set before Init reads them.
    /// </summary>
    public class HclFrameEngine : FrameEngine
    {
        public HclFrameEngine()
            : base(false)
        {
            ControlEngine = new OfficeDlgControlEngine(new OfficeFramework(), false, false, true, false, false);
            ControlEngine.RecentManager = new HclRecentManager();
        }

        public override FrameEngine Create()
        {
            return new HclFrameEngine();
        }
    }
}
