/*
 * Hosts audio VU meters beside the video in one player control. With a positive track count, Init
 * splits the control with a SplitContainer: Panel2's window handle becomes the base player's
 * drawing target, and an MMEVUAudio control fills Panel1. Panel1 gets a fixed width picked from
 * the track count, and the meters are then registered with the base through SetAuVuMetersPtr. Show
 * and hide set the splitter distance to a remembered value or to zero, and a splitter handler
 * resizes the native view. The remaining public methods pass straight through to the MMEVUAudio
 * instance.
 */
using System;
using System.Windows.Forms;

            
namespace MMEPlayerWrapper
{
    public class MMEPlayerVUAudio : MMEPlayer
    {
        /// <summary>
        /// Created only when the track count is positive; null otherwise, which the show, hide and
        /// query methods check for.
        /// </summary>
        private SplitContainer splCtn;
        private MMEVUAudio pMMEVUAudio;
        /// <summary>
        /// Panel1 size restored by ShowVuMeters, captured at setup and again on each HideVuMeters.
        /// </summary>
        int lastSplitterDistance;

        public MMEPlayerVUAudio(string _LogFileName, bool bPlaylistPlayer, UInt32 NbAudiotracks)
        {
            Init(_LogFileName,bPlaylistPlayer,NbAudiotracks,true);
        }

        public MMEPlayerVUAudio(string _LogFileName, bool bPlaylistPlayer, UInt32 NbAudiotracks, bool bLnktoAudioOutCfg)
        {
            Init(_LogFileName, bPlaylistPlayer, NbAudiotracks, bLnktoAudioOutCfg);
        }

        private void Init(string _LogFileName, bool bPlaylistPlayer, UInt32 NbAudiotracks, bool bLnktoAudioOutCfg)
        {

            // NbAudiotracks is unsigned, so this is the zero case: the base player draws straight
            // into this control's own handle and no meter objects exist.
            if (NbAudiotracks <= 0)
            {
                splCtn = null;
                pMMEVUAudio = null;
                lastSplitterDistance = 0;
                base.Init(_LogFileName, bPlaylistPlayer, this.Handle, false);
                return;
            }

            splCtn = new SplitContainer();

            // Layout is suspended while the container and its panels are configured, so the
            // control is not laid out once per property change.
            splCtn.SuspendLayout();
            this.SuspendLayout();

            splCtn.Dock = DockStyle.Fill;
            splCtn.Parent = this;
            splCtn.BackColor = System.Drawing.Color.Black;
            splCtn.Location = new System.Drawing.Point(0, 0);
            splCtn.Size = new System.Drawing.Size(this.Width, this.Height);
            splCtn.Panel2.BackColor = System.Drawing.Color.Black;

            // The base player is initialised with Panel2's handle, so video is drawn beside the
            // meter panel instead of across the whole control.
            base.Init(_LogFileName, bPlaylistPlayer, splCtn.Panel2.Handle,false);

            pMMEVUAudio = new MMEVUAudio(this, NbAudiotracks, bLnktoAudioOutCfg);

            splCtn.Panel1.BackColor = System.Drawing.Color.Black;
          
            splCtn.Panel1.Controls.Add(pMMEVUAudio);
            // The default minimum of 25 pixels would reject distances below it, such as 20 for two
            // tracks or the 0 used by HideVuMeters.
            splCtn.Panel1MinSize = 0;


            // Fixing Panel1 keeps the meter width constant when the control resizes, and a fixed
            // splitter stops the user from dragging it.
            splCtn.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splCtn.IsSplitterFixed = true;
            splCtn.SplitterWidth = 1;
            // SplitterDistance is Panel1's width in pixels for vertical orientation and its height
            // for horizontal. For example, 2 tracks give 2*9+2 = 20 vertical or 13 horizontal, 8
            // tracks give 58 or 41, and 6 tracks take the default case for 44 or 31.
            switch (NbAudiotracks)
            {
                case 2:
                    if (splCtn.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks*6+1;
                    }
                    else
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks*9+2;
                    }
                    break;
                case 4:
                    if (splCtn.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 5 + 1;
                    }
                    else
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 8 + 2;
                    }
                    break;
                case 8:
                    if (splCtn.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 5 + 1;
                    }
                    else
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 7 + 2;
                    }
                    break;
                
                default:
                    if (splCtn.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 5 + 1;
                    }
                    else
                    {
                        splCtn.SplitterDistance = (int)NbAudiotracks * 7 + 2;
                    }
                    break;
            }
            // Keeps the initial size so ShowVuMeters can restore it even if HideVuMeters is never
            // called.
            lastSplitterDistance = splCtn.SplitterDistance;
            // The handler is attached only after the initial distance is set, so setup itself does
            // not trigger a native resize.
            splCtn.SplitterMoved += new SplitterEventHandler(splCtn_SplitterMoved);


            splCtn.ResumeLayout(false);
            this.ResumeLayout(false);
            
            SetAuVuMetersPtr(pMMEVUAudio);
        }

        /// <summary>
        /// Runs when the splitter distance changes, as in show and hide. It resizes the control and
        /// tells the native player to recompute its view; -1, -1 are passed in place of explicit
        /// dimensions.
        /// </summary>
        private void splCtn_SplitterMoved(object sender, SplitterEventArgs e)
        {
            base.OnResize(e);
            MMEPlayerWrapper.OnResize(GetPlayerPtr(), m_IPDraw_view, -1, -1);
        }

        public void ShowVuMeters()
        {
            if (splCtn != null)
            {
                // Restores the width saved by setup or by the last hide.
                splCtn.SplitterDistance = lastSplitterDistance;
            }
        }

        public void HideVuMeters()
        {
            if (splCtn != null)
            {
                // The current width is saved before collapsing, so a later show restores any size
                // set in between.
                lastSplitterDistance = splCtn.SplitterDistance;
                splCtn.SplitterDistance = 0;
            }
        }

        /// <summary>
        /// Shown means the meter panel has non-zero size; without a split container there are no
        /// meters, so false.
        /// </summary>
        public bool IsVuMetersShowed()
        {
            if (splCtn != null)
            {
                if (splCtn.SplitterDistance == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// This and the following methods forward to pMMEVUAudio, which is set only when the track
        /// count was positive.
        /// </summary>
        public void SetChConfig(string config_audio)
        {
            pMMEVUAudio.SetChConfig(config_audio);
        }

        public string GetChConfig()
        {
            return pMMEVUAudio.GetChConfig();
        }

        public void SetInactiveFlag(UInt32 flag)
        {
            pMMEVUAudio.SetInactiveFlag(flag);
        }

        public void SetLeftFlag(UInt32 flag)
        {
            pMMEVUAudio.SetLeftFlag(flag);
        }

        public void SetRightFlag(UInt32 flag)
        {
            pMMEVUAudio.SetRightFlag(flag);
        }

        public void SetBothFlag(UInt32 flag)
        {
            pMMEVUAudio.SetBothFlag(flag);
        }
        public void Config(double top_db, double saturation_db, double warning_db, double bottom_db, UInt32 step_size_pixel)
        {
            pMMEVUAudio.Config(top_db, saturation_db, warning_db, bottom_db, step_size_pixel);
        }

    }
}
