using System;
using System.Runtime.InteropServices;

namespace MMEPlayerWrapper
{
    /// <summary>
    /// Managed handle to one native multiplayer session. Every call below passes m_Ptr to the
    /// native side, so the instance is unusable after SelfDelete. Failures inside a call are
    /// written as a crash dump and turned into a sentinel return: UInt32.MaxValue for status codes,
    /// false for Boolean queries.
    /// </summary>
    public class MMEMultiPlayer
    {
        /// <summary>
        /// Constructor of the class MMEMultiPlayer.
        /// </summary>
        public MMEMultiPlayer(string logName)
        {
            // m_Ptr holds the native session for the life of this object and is released only by
            // SelfDelete.
            m_Ptr = MMEPlayerWrapper.CreateMultiPlayer(logName);
        }

        /// <summary>
        /// Self delete the multiplayer.
        /// </summary>
        public void SelfDelete()
        {
            try
            {
                // SelfDelete can be called more than once. Clearing m_Ptr after the native delete
                // makes later calls skip the native side, so the session is never released twice.
                if (m_Ptr != IntPtr.Zero)
                {
                    MMEPlayerWrapper.SelfDelete(m_Ptr);
                    m_Ptr = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
        }

        /// <summary>
        /// Attach MMEPlayer to managed it in a multiplayer wrapper.
        /// This multiplayer allows you to play synchronously multiple media files, that have the same rate and number of frames.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer object</param>
        public UInt32 AttachPlayer(MMEPlayer player)
        {
            try
            {
                // The player's native pointer is read before the call. If player is null, the
                // resulting exception is dumped and UInt32.MaxValue is returned.
                return MMEPlayerWrapper.AttachPlayer(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            // UInt32.MaxValue is the error sentinel shared by the UInt32 methods of this class.
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Detach MMEPlayer to remove it from a multiplayer session.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer object</param>
        public UInt32 DetachPlayer(MMEPlayer player)
        {
            try
            {
                return MMEPlayerWrapper.DetachPlayer(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Check if a MMEPlayer is in between the MMEMultiPlayer attached or not.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer object</param>
        public Boolean IsPlayerAttached(MMEPlayer player)
        {
            try
            {
                return MMEPlayerWrapper.IsPlayerAttached(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            // false is returned on failure too, so it cannot be told apart from "not attached".
            return (false);
        }

        /// <summary>
        /// Get the list of attached player to the MMEMultiPlayer.
        /// </summary>
        /// <param name="players">A pointer to a valid MMEPlayer array object</param>
        /// <param name="nbItems">The number of items desired in the list</param>
        public UInt32 GetAttachedPlayerList(MMEPlayer[] players, UInt32 nbItems)
        {
            UInt32 rtn = 0;

            // With nbItems of 0, or an array shorter than nbItems, the native side is never called
            // and 0 is returned. Callers must not read this as an empty session without checking
            // their request.
            if ((nbItems > 0) && (players.Length >= nbItems))
            {
                IntPtr[] pPlayers = new IntPtr[nbItems];
                IntPtr[] pPlayersStruct = new IntPtr[nbItems];

                for (UInt32 i = 0; i < nbItems; i++)
                {
                    // Each slot gets its own unmanaged block, and pPlayersStruct keeps a second
                    // copy of every block address. The native call may overwrite entries of
                    // pPlayers with player handles, so only the saved copies can be freed.
                    pPlayers[i] = pPlayersStruct[i] = Marshal.AllocHGlobal(Marshal.SizeOf(pPlayers[0]));
                }

                try
                {
                    rtn = MMEPlayerWrapper.GetAttachedPlayerList(m_Ptr, pPlayers, nbItems);
                }
                catch (Exception ex)
                {
                    MiniDump.WriteMiniDump(ex);
                }

                // rtn stays 0 if the native call threw, so nothing is copied out in that case.
                // Only the first rtn slots are read back.
                for (UInt32 i = 0; i < rtn; i++)
                {
                    // Native handles are mapped back to their managed MMEPlayer through the shared
                    // registry. A handle not found there leaves players[i] as the caller passed
                    // it.
                    if (MMEPlayer.msPlayerList.ContainsKey(pPlayers[i]))
                    {
                        players[i] = MMEPlayer.msPlayerList[pPlayers[i]];
                    }
                }

                // All nbItems blocks are freed, not just the rtn filled ones, because every slot
                // was allocated above.
                for (UInt32 i = 0; i < nbItems; i++)
                {
                    Marshal.FreeHGlobal(pPlayersStruct[i]);
                }
            }
            return (rtn);
        }

        /// <summary>
        /// Get the number of attached MMEPlayer.
        /// </summary>
        public UInt32 GetNbAttachedPlayers()
        {
            try
            {
                // Returns UInt32.MaxValue on failure, which must not be taken as a player count.
                return MMEPlayerWrapper.GetNbAttachedPlayers(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Fills up to nbItems status entries for the attached players. mask is passed through to
        /// the native side unchanged.
        /// </summary>
        public UInt32 GetPlayerStatus(MMEPlayerStatusStruct[] playersStatus, UInt32 nbItems, UInt32 mask)
        {
            UInt32 rtn = 0;

            if ((nbItems > 0) && (playersStatus.Length >= nbItems))
            {
                MMEPlayerStatusStruct[] status = new MMEPlayerStatusStruct[nbItems];

                IntPtr[] pStatus = new IntPtr[nbItems];

                // Each status gets its own unmanaged block, initialised from a default struct, so
                // the native side writes into a known layout.
                for (UInt32 i = 0; i < nbItems; i++)
                {
                    pStatus[i] = Marshal.AllocHGlobal(Marshal.SizeOf(status[0]));
                    Marshal.StructureToPtr(status[i], pStatus[i], true);
                }

                try
                {
                    rtn = MMEPlayerWrapper.GetPlayerStatus(m_Ptr, pStatus, nbItems, mask);
                }
                catch (Exception ex)
                {
                    MiniDump.WriteMiniDump(ex);
                }

                // Results are copied back only when the native side reports exactly nbItems
                // entries. On any other count, including 0 after an exception, playersStatus keeps
                // its previous contents.
                if (rtn == nbItems)
                {
                    for (UInt32 i = 0; i < nbItems; i++)
                    {
                        playersStatus[i] = (MMEPlayerStatusStruct)Marshal.PtrToStructure(pStatus[i], typeof(MMEPlayerStatusStruct));
                    }
                }

                // Every block is freed whether or not the results were copied back.
                for (UInt32 i = 0; i < nbItems; i++)
                {
                    Marshal.FreeHGlobal(pStatus[i]);
                }
            }
            return (rtn);
        }

        /// <summary>
        /// Get the status of MMEMultiPlayer's attached MMEPlayer.
        ///
        /// Allows you to retrieve information about each engine status managed by the multiplayer session.
        /// Return command status
        /// </summary>
        public UInt32 GetPlayerStatus(MMEPlayerStatusStruct[] playersStatus, UInt32 nbItems)
        {
            // UInt32.MaxValue sets every mask bit, so this overload requests all status fields.
            return GetPlayerStatus(playersStatus, nbItems, UInt32.MaxValue);
        }

        /// <summary>
        /// Get the last error of a Player of the MMEMultiPlayer object.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer attached object</param>
        public UInt32 GetLastPlayerError(MMEPlayer player)
        {
            try
            {
                return MMEPlayerWrapper.GetLastPlayerError(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Enable audio playback for the specified attached player.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer attached object</param>
        public UInt32 EnableAudioPlayer(MMEPlayer player)
        {
            try
            {
                return MMEPlayerWrapper.EnableAudioPlayer(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Check if the audio playback is enabled for an attached player.
        /// </summary>
        /// <param name="player">A pointer to a valid MMEPlayer attached object</param>
        public Boolean IsAudioPlayerEnabled(MMEPlayer player)
        {
            try
            {
                return MMEPlayerWrapper.IsAudioPlayerEnabled(m_Ptr, player.GetPlayerPtr());
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            // As with IsPlayerAttached, false also covers a failed call.
            return (false);
        }

        /// <summary>
        /// Open the list of media file path specified into the selected player.
        /// </summary>
        /// <param name="nbOpen">Number of player to open</param>
        /// <param name="players">Player array</param>
        /// <param name="path">Path means list of media file path specified into the selected player</param>
        public UInt32 MultiOpen(UInt32 nbOpen, MMEPlayer[] players, String[] path)
        {
            UInt32 rtn = 1;

            try
            {
                // nbOpen, players and path must all have the same length. If they differ, nothing
                // is opened and 1 is returned without a native call.
                if ((nbOpen == players.Length) && (players.Length == path.Length))
                {
                    IntPtr[] mmePlayers = new IntPtr[nbOpen];

                    for (UInt32 i = 0; i < nbOpen; i++)
                        mmePlayers[i] = players[i].GetPlayerPtr();

                    IntPtr[] pPath = new IntPtr[nbOpen];
                    for (UInt32 i = 0; i < nbOpen; i++)
                    {
                        // Paths are handed to the native side as unmanaged UTF-16 copies. They
                        // stay valid only until the loop below frees them after the call.
                        pPath[i] = Marshal.StringToHGlobalUni(path[i]);
                    }
                    rtn = MMEPlayerWrapper.MultiOpen(m_Ptr, nbOpen, mmePlayers, pPath);

                    for (UInt32 i = 0; i < nbOpen; i++)
                    {
                        Marshal.FreeHGlobal(pPath[i]);
                    }
                }
                return (rtn);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            // 0 signals that an exception was caught and dumped, which differs from the
            // UInt32.MaxValue sentinel used elsewhere in this class.
            return (0);
        }

        /// <summary>
        /// Open the list of media file path specified into the selected player at timecode specified.
        /// </summary>
        /// <param name="nbOpen">Number of player to open</param>
        /// <param name="players">Player array</param>
        /// <param name="path">Path means list of media file path specified into the selected player</param>
        /// <param name="tc">Timecode in the media file path</param>
        /// <param name="tcKind">Kind of time code in the media file</param>
        public UInt32 MultiOpenAtTC(UInt32 nbOpen, MMEPlayer[] players, String[] path, UInt64[] tc, UInt32[] tcKind)
        {
            UInt32 rtn = 1;

            try
            {
                // All five inputs must match nbOpen in length, with one path, timecode and
                // timecode kind per player. On a mismatch the method returns 1 without opening
                // anything.
                if ((nbOpen == players.Length) && (players.Length == path.Length) && (path.Length == tc.Length) && (tc.Length == tcKind.Length))
                {
                    IntPtr[] mmePlayers = new IntPtr[nbOpen];

                    for (UInt32 i = 0; i < nbOpen; i++)
                        mmePlayers[i] = players[i].GetPlayerPtr();

                    IntPtr[] pPath = new IntPtr[nbOpen];
                    for (UInt32 i = 0; i < nbOpen; i++)
                    {
                        pPath[i] = Marshal.StringToHGlobalUni(path[i]);
                    }
                    // As in MultiOpen, the native status is returned to the caller here.
                    rtn = MMEPlayerWrapper.MultiOpenAtTC(m_Ptr, nbOpen, mmePlayers, pPath, tc, tcKind);

                    for (UInt32 i = 0; i < nbOpen; i++)
                    {
                        Marshal.FreeHGlobal(pPath[i]);
                    }
                }
                return (rtn);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            // 0 marks a caught exception, as in MultiOpen.
            return (0);
        }

        /// <summary>
        /// Allows playback multiple files.
        /// 
        /// We must meet conditions to make it possible to synchronization between files:
        ///  - same frame rate
        ///  - same number of frames
        /// 
        /// Limitations: only supports these modes:
        ///  - PROGRESSIVE
        ///  - 3:2
        ///  - TFF
        ///  - BFF
        /// </summary>
        public UInt32 Play()
        {
            try
            {
                return MMEPlayerWrapper.Play(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to run backward for multiples files
        /// 
        /// We must meet conditions to make it possible to synchronization between files:
        ///  - same frame rate
        ///  - same number of frames
        /// 
        /// Limitations: only supports these modes:
        ///  - PROGRESSIVE
        ///  - 3:2
        ///  - TFF
        ///  - BFF
        /// </summary>
        public UInt32 ReversePlay()
        {
            try
            {
                return MMEPlayerWrapper.ReversePlay(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Toogle Pause state ON/OFF
        /// </summary>
        public UInt32 Pause()
        {
            try
            {
                // Each call flips the pause state, so two calls in a row return playback to where
                // it was.
                return MMEPlayerWrapper.Pause(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to beginning from start for multiples files.
        /// </summary>
        public UInt32 GotoStart()
        {
            try
            {
                return MMEPlayerWrapper.GotoStart(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to beginning from last frame for multiples files.
        /// </summary>
        public UInt32 GotoEnd()
        {
            try
            {
                return MMEPlayerWrapper.GotoEnd(m_Ptr);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to go and stop to the specified timecode
        /// 
        /// We must meet conditions to make it possible to synchronization between files:
        ///  - same frame rate
        ///  - same number of frames
        ///  
        /// </summary>
        /// <param name="tc">Timecode to jump to synchronously</param>
        /// <param name="tcKind">Kind of timecode tc param</param>
        public UInt32 GotoTimeCode(UInt64 tc, UInt32 tcKind)
        {
            try
            {
                // tc is read according to tcKind, and both are passed through unchanged.
                return MMEPlayerWrapper.GotoTimeCode(m_Ptr, tc, tcKind);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }


        /// <summary>
        /// Allows playback to fetches the multiple frame until the specified timecode 
        /// 
        /// We must meet conditions to make it possible to synchronization between files:
        ///  - same frame rate
        ///  - same number of frames
        /// 
        /// Limitations: only supports these modes:
        ///  - PROGRESSIVE
        ///  - 3:2
        ///  - TFF
        ///  - BFF
        /// 
        /// </summary>
        /// <param name="tc">Timecode to jump to synchronously</param>
        /// <param name="tcKind">Kind of timecode tc param</param>
        public UInt32 FetchtoTimeCode(UInt64 tc, UInt32 tcKind)
        {
            try
            {
                // Frames are fetched up to tc, read according to tcKind. The same frame rate and
                // length conditions as Play apply.
                return MMEPlayerWrapper.FetchtoTimeCode(m_Ptr, tc, tcKind);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to move the current frame pointer by step frames into the stream. 
        /// </summary>
        /// <param name="step">How many frame to jump</param>
        public UInt32 NextFrame(UInt32 step)
        {
            try
            {
                // step is the number of frames to advance. It is unsigned, so going backward needs
                // PreviousFrame.
                return MMEPlayerWrapper.NextFrame(m_Ptr, step);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Allows playback to move the current frame pointer by step frames into the stream. 
        /// </summary>
        /// <param name="step">How many frame to jump</param>
        public UInt32 PreviousFrame(UInt32 step)
        {
            try
            {
                // step is the number of frames to move back.
                return MMEPlayerWrapper.PreviousFrame(m_Ptr, step);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Fast forward speed media.
        /// 
        /// Each multiplayer session uses the lowest speed as a reference.
        /// </summary>
        public UInt32 FastForward(Single speed)
        {
            try
            {
                // Speed is passed as given. The session then runs all players at the lowest speed
                // among them.
                return MMEPlayerWrapper.FastForward(m_Ptr, speed);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        /// <summary>
        /// Fast rewind speed media.
        /// 
        /// Each multiplayer session uses the lowest speed as a reference.
        /// </summary>
        public UInt32 FastRewind(Single speed)
        {
            try
            {
                // Speed is passed as given, with the lowest speed in the session used as the
                // reference, as for FastForward.
                return MMEPlayerWrapper.FastRewind(m_Ptr, speed);
            }
            catch (Exception ex)
            {
                MiniDump.WriteMiniDump(ex);
            }
            return (UInt32.MaxValue);
        }

        private IntPtr m_Ptr;
    }
}
