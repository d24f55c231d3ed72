using System;

[Serializable]
public class CIPRemoteConstants
{
	public CIPRemoteConstants ()
	{ }

	/// <summary>
	/// Flag values, so a byte can hold several standards at once, for example 1 | 4 = 5 for PAL and
	/// NTSC drop frame.
	/// </summary>
	public enum LSM_Video : byte
	{
            // NOTE: All values are formatted as powers of two to facilitate
            // combining several of them together using bitwise operators.
		Std_Pal = 1,
		Std_Ntsc = 2,
		Std_Ntsc_Drop = 4,
	}

        /// <summary>
        /// Also flags: a status of 2 | 32 = 34 means NTSC in 1080 HD.
        /// </summary>
        public enum LsmClipVideoFormatStatus : byte
        {
            // NOTE: All values are formatted as powers of two to facilitate
            // combining several of them together using bitwise operators.

            Std_Pal = 1,
            Std_Ntsc = 2,
            Std_Ntsc_Drop = 4,
            Std_SD = 8,
            Std_HD_720 = 16,
            Std_HD_1080 = 32,
        }

        public enum TC_PRIMARY : byte
        {
            TOD = 0,
            USR = 1,
        }

        /// <summary>
        /// Plain values 0 to 2 selecting the timecode source; not flags, so they must not be
        /// combined.
        /// </summary>
        public enum TC_TYPE : byte
        {
		TC_TYPE_HANC_VITC = 0,
		TC_TYPE_HANC_LTC = 1,
		TC_TYPE_ANAL_LTC = 2,
        }

}
