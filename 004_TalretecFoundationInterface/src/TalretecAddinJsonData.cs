/*
 * Base JSON payload holding a command name, extended by typed subclasses.
 */
namespace Talretec.Foundation.Interface
{
    public class TalretecAddinJsonData
    {
        public string Command { get; set; }
    }
}
