/*
 * Holds a GPI tag's number, stored as GipNumber, and its GpiType, both fixed at construction.
 */
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public class GpiTag
    {
        public GpiTag(int gipNumber, GpiType gpiType)
        {
            GipNumber = gipNumber;
            GpiType = gpiType;
        }

        public int GipNumber { get; private set; }

        public GpiType GpiType { get; private set; }
    }
}
