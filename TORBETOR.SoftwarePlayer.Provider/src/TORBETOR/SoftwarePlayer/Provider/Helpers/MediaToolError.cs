/*
 * Defines numeric error codes for extracting media information, from No (0) through reader,
 * extractor and library failures to Unknown (1000).
 */
namespace TORBETOR.SoftwarePlayer.Provider.Helpers
{
    public enum MediaToolError
    {
        No = 0,
        InvalidInstance = 1,
        NotMatchingFileFormat = 2,
        UnableToUseFileReader = 3,
        UnableToUseDataReader = 4,
        NoInfosToReturn = 5,
        FailedToExtractInfo = 6,
        FailedToBuildExtractor = 7,
        FailedToUseDll = 8,
        Unknown = 1000
    }
}
