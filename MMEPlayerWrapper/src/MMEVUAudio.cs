/*
 * Wraps native audio VU meters attached to a player in a WinForms control. It works in one of two
 * modes. In the first, the control's own handle is passed as the single drawing surface and native
 * resizes follow OnResize. In the second, the caller supplies one window handle per track, which
 * are kept in m_tab_IPDraw_view, and invalidation and sizing go through DoInvalidate and
 * DoSizeChanged. The channel configuration, flag and dB range calls forward to the native wrapper.
 * Exceptions are caught and written to a minidump, or appended to a log in DoSizeChanged.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace MMEPlayerWrapper
{
    public class MMEVUAudio : UserControl
    {
        private MMEPlayer m_pMMEPlayer;
        /// <summary>
        /// Non-null only in per-channel mode after successful registration; it selects which resize
        /// and invalidate paths are active.
        /// </summary>
        IntPtr[] m_tab_IPDraw_view;
        public MMEVUAudio(MMEPlayer pMMEPlayer, UInt32 NbAudiotracks)
        {
            // Reading Handle here forces the control's window to exist, so it can be passed as the
            // single drawing surface.
            Init(pMMEPlayer, NbAudiotracks, new IntPtr[]{this.Handle},false,true);
        }

        public MMEVUAudio(MMEPlayer pMMEPlayer, UInt32 NbAudiotracks, bool bLnktoAudioOutCfg)
        {
            Init(pMMEPlayer, NbAudiotracks, new IntPtr[] { this.Handle }, false, bLnktoAudioOutCfg);
        }

        public MMEVUAudio(MMEPlayer pMMEPlayer, UInt32 NbAudiotracks, IntPtr[] _TabCHHandles)
        {
            Init(pMMEPlayer, NbAudiotracks, _TabCHHandles,true,true);
        }

        public MMEVUAudio(MMEPlayer pMMEPlayer, UInt32 NbAudiotracks, IntPtr[] _TabCHHandles, bool bLnktoAudioOutCfg)
        {
            Init(pMMEPlayer, NbAudiotracks, _TabCHHandles, true, bLnktoAudioOutCfg);
        }

        private void Init(MMEPlayer pMMEPlayer, UInt32 NbAudiotracks, IntPtr[] _TabCHHandles, bool bAttach, bool bLnktoAudioOutCfg)
        {
            m_pMMEPlayer = pMMEPlayer;
            m_tab_IPDraw_view = null;

            this.Dock = DockStyle.Fill;

            if (m_pMMEPlayer != null)
            {
                    if (bAttach)
                    {                       
                        // Per-channel mode needs exactly one handle per track and at least one
                        // track. Otherwise nothing is registered and the control stays inert, for
                        // example with 2 tracks and 3 handles.
                        if ((long)NbAudiotracks == _TabCHHandles.Length && NbAudiotracks > 0)
                        {
                            m_tab_IPDraw_view = _TabCHHandles;

                                MMEPlayerWrapper.AddAuVuMeters(m_pMMEPlayer.GetPlayerPtr(), _TabCHHandles, NbAudiotracks, true, bLnktoAudioOutCfg);

                        }
                    }
                    else
                    {
                        // Single-surface mode accepts only one handle, into which the native side
                        // draws every track.
                        if (1 == _TabCHHandles.Length && NbAudiotracks > 0)
                        {
                                MMEPlayerWrapper.AddAuVuMeters(m_pMMEPlayer.GetPlayerPtr(), _TabCHHandles, NbAudiotracks, false, bLnktoAudioOutCfg);
                        }
                    }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the player makes later OnResize calls skip the native resize.
            m_pMMEPlayer = null;
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            // In per-channel mode the native side draws into the caller's windows, so this
            // control's own resize, including the base handling, is ignored.
            if(m_tab_IPDraw_view == null)
            {
                base.OnResize(e);

                if (m_pMMEPlayer != null )
                {
                    MMEPlayerWrapper.OnResizeAuVuMeters(m_pMMEPlayer.GetPlayerPtr(), this.Handle);
                }
            }
        }

        public void DoInvalidate()
        {
            try
            {
                // Only per-channel mode forwards invalidation; in single-surface mode this does
                // nothing.
                if (m_tab_IPDraw_view != null)
                {
                    MMEPlayerWrapper.DoInvalidateAuVuMeters(m_pMMEPlayer.GetPlayerPtr());
                }
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }

        

        /// <summary>
        /// Each entry sizes the channel window with the same index. Sizes {(1,40),(30,40)} become
        /// widths {0,30} and heights {40,40}, and mismatched array lengths are ignored.
        /// </summary>
        public void DoSizeChanged(System.Drawing.Size[] CHSizes)
        {
            try
            {
                // Calls to this method are serialised on this instance.
                lock (this)
                {
                    if (m_tab_IPDraw_view != null)
                    {
                        if(m_tab_IPDraw_view.Length == CHSizes.Length && m_tab_IPDraw_view.Length > 0)
                        {
                            int tab_size = CHSizes.Length;
                            int[] tab_CHSize_witdh = new int[tab_size];
                            int[] tab_CHSize_height = new int[tab_size];

                            for (int index = 0; index < tab_size; index++)
                            {
                                if(CHSizes[index].Width == 1)
                                {
                                    // don't change the width size
                                    tab_CHSize_witdh[index] = 0;
                                }else{
                                    tab_CHSize_witdh[index] = CHSizes[index].Width;
                                }
                                tab_CHSize_height[index] = CHSizes[index].Height;
                            }

                            MMEPlayerWrapper.DoSizeChangedAuVuMeters(m_pMMEPlayer.GetPlayerPtr(), m_tab_IPDraw_view, tab_CHSize_witdh, tab_CHSize_height, tab_size);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // If reading the LogsPath setting fails, this fallback folder is used; the log
                // entry goes to wrapper.log in whichever folder results.
                string log_path = "C:\\TorbetorLogs\\SoftwarePlayer\\";
                StringBuilder path = new StringBuilder(256);
                bool result = MMEPlayerWrapper.GetConfig(m_pMMEPlayer.GetPlayerPtr(), "LogsPath", path, path.Capacity + 1);
                if (result == true)
                {
                    log_path = path.ToString();
                }
                LogHelper.AppendMessage(log_path, "wrapper.log", "DoSizeChanged System.Exception caught: " + e.ToString());
            }
        }


        public void SetChConfig(string config_audio)
        {
            try
            {
                MMEPlayerWrapper.SetAudioVuMetersChConfig(m_pMMEPlayer.GetPlayerPtr(), config_audio);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }

        public string GetChConfig()
        {
            try
            {
                // The native side writes into a 100-character buffer, so a longer configuration
                // string cannot be returned whole.
                StringBuilder str = new StringBuilder(100);
                MMEPlayerWrapper.GetAudioVuMetersChConfig(m_pMMEPlayer.GetPlayerPtr(), str, str.Capacity+1);
                return str.ToString();
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
            // Returned when the native call throws, after the dump is written.
            return "";
        }

        /// <summary>
        /// This and the other flag setters pass the value straight to the native meters; a failure
        /// writes a minidump and is otherwise swallowed.
        /// </summary>
        public void SetInactiveFlag(UInt32 flag)
        {
            try
            {
                MMEPlayerWrapper.SetAudioVuMetersInactiveFlag(m_pMMEPlayer.GetPlayerPtr(), flag);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }

        public void SetLeftFlag(UInt32 flag)
        {
            try
            {
                MMEPlayerWrapper.SetAudioVuMetersLeftFlag(m_pMMEPlayer.GetPlayerPtr(), flag);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }


        public void SetRightFlag(UInt32 flag)
        {
            try
            {
                MMEPlayerWrapper.SetAudioVuMetersRightFlag(m_pMMEPlayer.GetPlayerPtr(), flag);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }

        public void SetBothFlag(UInt32 flag)
        {
            try
            {
                MMEPlayerWrapper.SetAudioVuMetersBothFlag(m_pMMEPlayer.GetPlayerPtr(), flag);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }

        /// <summary>
        /// The dB thresholds and pixel step size are handed to the native meters unchanged, with no
        /// checks on their order or range here.
        /// </summary>
        public void Config(double top_db, double saturation_db, double warning_db, double bottom_db, UInt32 step_size_pixel)
        {
            try
            {
               MMEPlayerWrapper.SetAudioVuMetersConfig(m_pMMEPlayer.GetPlayerPtr(), top_db, saturation_db, warning_db, bottom_db, step_size_pixel);
            }
            catch (Exception e)
            {
                MiniDump.WriteMiniDump(e);
            }
        }
    }
}
