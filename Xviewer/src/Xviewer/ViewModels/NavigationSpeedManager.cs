/*
 * Tracks playback speed between calls. Repeating fast-forward or rewind raises the speed by one
 * step, up to ten, while any other action resets it. Every method writes a percent label through
 * its ref argument and returns a signed speed: positive forward, negative reverse.
 */
using System;

namespace Xviewer.ViewModels
{
    public class NavigationSpeedManager
    {
        #region Constants

        const float ONETIME = 1.0f;
        const float TWOTIMES = 2.0f;
        const float INCREMENTSPEED = 1.0f;
        const float MAXSPEED = 10.0f;

        #endregion

        #region Variables

        float m_LastSpeed = 0.0f;
        /// <summary>
        /// Remembers the last direction so that a repeated press speeds up instead of starting
        /// again.
        /// </summary>
        FFStatus m_FFStatus = FFStatus.AnyOther;

        private enum FFStatus
        {
            FF = 0,
            FR = 1,
            AnyOther = 2
        }
        
        #endregion

        #region Methods

        internal float FastForward(ref string strIndication)
        {
            switch (m_FFStatus)
            {
                case FFStatus.FF:
                    // Example: a second FastForward after the first goes from 1 to 2 and shows
                    // "+200%". From the tenth press on it stays at 10 and shows "+1000%".
                    m_LastSpeed += INCREMENTSPEED;
                    if (m_LastSpeed > MAXSPEED)
                    {
                        m_LastSpeed = MAXSPEED;
                    }
                    break;
                default:
                    // Coming from rewind, pause or play, fast-forward restarts at 1x and shows
                    // "+100%".
                    m_LastSpeed = 1.0f;
                    m_FFStatus = FFStatus.FF;
                    break;
            }

            strIndication = string.Format("+{0:000}%", m_LastSpeed * 100f);
            
            return m_LastSpeed;

        }

        internal float FastRewind(ref string strIndication)
        {
            switch (m_FFStatus)
            {
                case FFStatus.FR:
                    m_LastSpeed += INCREMENTSPEED;
                    if (m_LastSpeed > MAXSPEED)
                    {
                        m_LastSpeed = MAXSPEED;
                    }
                    break;

                default:
                    m_LastSpeed = 1.0f;
                    m_FFStatus = FFStatus.FR;
                    break;
            }

            strIndication = string.Format("-{0:000}%", m_LastSpeed * 100f);
           
            // The stored speed stays positive, and only the return value is negated for rewind.
            return -m_LastSpeed;
        }

        internal float Pause(ref string strIndication)
        {
            m_LastSpeed = 0.0f;
            m_FFStatus = FFStatus.AnyOther;
            // Formats the integer 0, which gives "+000%".
            strIndication = string.Format("+{0:000}%", 0);
            return m_LastSpeed;
        }

        internal float Play(ref string strIndication)
        {
            m_LastSpeed = 1.0f;
            m_FFStatus = FFStatus.AnyOther;
            strIndication = string.Format("+{0:000}%", m_LastSpeed * 100f);
            return m_LastSpeed;
        }

        internal float ReversePlay(ref string strIndication)
        {
            m_LastSpeed = 1.0f;
            // Marks reverse play as rewind, so a following FastRewind goes straight to 2x
            // ("-200%").
            m_FFStatus = FFStatus.FR;
            strIndication = string.Format("-{0:000}%", Math.Abs(m_LastSpeed * 100f));
            return -m_LastSpeed;
        }
        
        #endregion
    }
}
