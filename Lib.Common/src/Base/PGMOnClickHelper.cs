namespace Lib.Base
{
    public static class PGMOnClickHelper
    {
        /// <summary>
        /// True when a click on a clip selects it on the PGM channel.
        /// </summary>
        public static bool SelectPGMOnClick { get; set; }
    }
}
