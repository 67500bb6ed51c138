using System;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Actor of an add-in widget whose actor attribute is a UxXml command expression ("{...}").
    /// Running it raises OnRun; the handler does the work and reports the result in EventData.
    /// </summary>
    internal sealed class UxXmlCommandActor : ITalretecAddinActor
    {
        public event EventHandler<ItemEventArgs<bool>> OnRun;

        public bool Run(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddinBase addinMain)
        {
            var handler = OnRun;
            if (handler == null)
                return false;

            var args = new ItemEventArgs<bool>(false);
            handler(this, args);
            return args.EventData;
        }

        public void Dispose()
        {
            OnRun = null;
        }
    }
}
