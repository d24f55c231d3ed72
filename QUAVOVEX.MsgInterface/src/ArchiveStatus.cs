/*
 * Clip archive states, each a distinct bit value, zero meaning ClipNotArchive.
 */
namespace QUAVOVEX.MsgInterface
{
    public enum ArchiveStatus
    {
        ClipNotArchive = 0,
        ClipToBackup = 1 << 0,
        ClipBackuped = 1 << 1,
        ClipBackupedOnAnyXFile = 1 << 2,
    }
}
