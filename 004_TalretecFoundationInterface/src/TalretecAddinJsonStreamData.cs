/*
 * JSON payload that adds a list of bytes to the inherited command.
 */
namespace Talretec.Foundation.Interface
{
    using System.Collections.Generic;

    public class TalretecAddinJsonStreamData : TalretecAddinJsonData
    {
        public List<byte> StreamData { get; set; }
    }
}
