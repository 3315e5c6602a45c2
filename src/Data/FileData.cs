/*
 * Holds a file path paired with a temporary file path.
 */
namespace WindowsFirewallControl.Data
{
    public class FileData
    {
        public string FilePath { get; set; }

        public string TemporaryFilePath { get; set; }
    }
}
