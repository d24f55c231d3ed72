// Stand-in for AlexPilotti.FTPS (see FTPSClient.cs): one entry of a directory listing.
namespace AlexPilotti.FTPS.Common
{
    public class DirectoryListItem
    {
        public string Name { get; set; }
    }
}
