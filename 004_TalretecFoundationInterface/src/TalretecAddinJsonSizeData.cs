/*
 * JSON payload that adds an unsigned width and height to the command.
 */
namespace Talretec.Foundation.Interface
{
    public class TalretecAddinJsonSizeData : TalretecAddinJsonData
    {
        public uint Width { get; set; }
        public uint Height { get; set; }
    }
}
