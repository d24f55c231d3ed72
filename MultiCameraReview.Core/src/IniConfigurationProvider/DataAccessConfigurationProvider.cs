/*
 * Holds one process-wide data-access configuration in a static property that Initialize sets and
 * any caller can read or replace.
 */
namespace MultiCameraReview.Core.IniConfigurationProvider {
    public class DataAccessConfigurationProvider {
        public static IMultireviewDataAcessConfiguration Instance { get; set; }
        public static void Initialize(IMultireviewDataAcessConfiguration instance) {
            Instance = instance;
        }
    }
}
