/*
 * JSON payload that adds a path string to the inherited command.
 */
namespace Talretec.Foundation.Interface
{
    public class TalretecAddinJsonPathData : TalretecAddinJsonData
    {
        public string Path { get; set; }
    }
}
