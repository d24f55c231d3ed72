/*
 * Wraps a native media player in a WinForms UserControl. Each public constructor calls Init, which
 * creates one native player through the MMEPlayerWrapper interop class, stores its handle in m_Ptr
 * and registers the control in the shared static msPlayerList. Playback, timecode, clip, cue,
 * config and playlist members forward to native functions that take that handle. Native events
 * come back through static Dll_Fire* dispatchers, which find the owning control by source pointer
 * in msPlayerList and call the managed handlers held in its delegate fields. SelfDelete, also
 * reached from Dispose, closes and deletes the native player and unregisters the control. Most
 * members catch exceptions, write a minidump through MiniDump and return a sentinel such as
 * 0xFFFFFFFF, -1, false or an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MMEPlayerWrapper
{
	/// <summary>
	/// A control that owns one native player handle and relays that player's events to managed
	/// handlers. The protected constructor creates nothing native, so a derived class using it must
	/// call Init itself before using any other member.
	/// </summary>
	public class MMEPlayer : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Native player handle returned by CreatePlayer. It is the first argument of every native
		/// call and this control's key in msPlayerList. It holds IntPtr.Zero until Init assigns it,
		/// and SelfDelete sets it back to zero.
		/// </summary>
		IntPtr m_Ptr;

        /// <summary>
        /// Window handle the native player draws into. It is either this control's own Handle or an
        /// external handle given to the three-argument constructor, and it is passed again on every
        /// resize call.
        /// </summary>
        protected IntPtr m_IPDraw_view;

		/// <summary>
		/// VU meter object attached through SetAuVuMetersPtr. SelfDelete disposes it, so once
		/// attached its lifetime ends with this player's teardown.
		/// </summary>
		MMEVUAudio m_pMMEVUAudio;


        /// <summary>
        /// Log file name passed to CreatePlayer. AddLog does not read it and writes to wrapper.log
        /// instead.
        /// </summary>
        String m_LogFileName;

		/// <summary>
		/// Registry shared by all instances that maps each native handle to its control. The static
		/// dispatchers read it to route events, Init creates it when it is null, and SelfDelete
		/// sets it to null when the last entry is removed.
		/// </summary>
		static public Dictionary<IntPtr, MMEPlayer> msPlayerList;

		/// <summary>
		/// Leaves m_Ptr at IntPtr.Zero and registers nothing, so native calls made before Init
		/// receive a zero handle and no events are routed to this instance.
		/// </summary>
		protected MMEPlayer()
		{
            m_IPDraw_view = System.IntPtr.Zero;
			m_pMMEVUAudio = null;

		}

		public MMEPlayer(String logFileName)
		{
			// Reading Handle forces this control's window to be created so it can serve as the
			// draw target. The native player is created without attach.
			Init(logFileName, false, Handle, false);
		}


		/// <summary>
		/// Draws into this control's own window like the one-argument constructor. The flag is
		/// handed on to Init.
		/// </summary>
		public MMEPlayer(String logFileName, bool bPlaylistPlayer)
		{
			Init(logFileName, bPlaylistPlayer, Handle, false);
		}

        public MMEPlayer(String logFileName, bool bPlaylistPlayer, System.IntPtr handle)
		{
			// With an external handle, the native player draws into that window in attach mode.
			Init(logFileName, bPlaylistPlayer, handle, true);
		}

        /// <summary>
        /// Steps run in a fixed order: fill the parent, store the log name and draw handle,
        /// initialise MiniDump, create the native player, copy LogsPath and DumpMode into MiniDump,
        /// then register in msPlayerList. Because registration comes last, the dispatchers find no
        /// entry for this handle until Init has finished and drop any event raised earlier.
        /// </summary>
        protected void Init(String logFileName, bool bPlaylistPlayer, System.IntPtr ipHandle, bool bAttach)
		{
			// With DockStyle.Fill the control follows its parent's size, and each size change then
			// reaches OnResize and the native player.
			Dock = DockStyle.Fill;

			m_LogFileName = logFileName;
			m_pMMEVUAudio = null;

			m_IPDraw_view = ipHandle;
			// The dump settings are initialised before the native player is created, so a failure
			// in CreatePlayer can already be dumped.
			MiniDump.Init();
			AddLog("Init IPHandle=" + ipHandle.ToString());

				// The returned handle becomes the key for every later call and for msPlayerList.
				// bAttach is true only when the constructor was given an external window.
				m_Ptr = MMEPlayerWrapper.CreatePlayer(m_IPDraw_view, m_LogFileName, bAttach);

				StringBuilder myStr = new StringBuilder(256);

				bool b;
				// A true result is treated as meaning myStr now holds the folder value, and only
				// then is it copied into MiniDump.
				b = MMEPlayerWrapper.GetConfig(m_Ptr, "LogsPath", myStr, myStr.Capacity + 1);

				if (b)
				{
					// Dumps go to the player's configured log folder only when the player reports
					// one.
					MiniDump.WhereToDump = myStr.ToString();
				}

				// DumpMode changes only when the config value exists and parses as an integer. The
				// 11 set here is overwritten by TryParse and never applied.
				int c = 11;
				StringBuilder myStr2 = new StringBuilder(256);
				b = MMEPlayerWrapper.GetConfig(m_Ptr, "DumpMode", myStr2, myStr2.Capacity + 1);

				if (b)
				{
					if (int.TryParse(myStr2.ToString(), out c))
					{

						MiniDump.DumpMode = c;
					}
				}

			

			// The registry is created on the first Init, and again after SelfDelete has set it to
			// null when the last player was removed.
			if (msPlayerList == null)
			{
				msPlayerList = new Dictionary<IntPtr, MMEPlayer>();
			}

                // The native pointer is the key the static dispatchers use to route events back to
                // this control. Dictionary.Add throws if the same pointer is already registered.
                msPlayerList.Add(m_Ptr, this);	

		}




		/// <summary>
		/// Exposes the native handle, for example to compare with the _pSource argument that
		/// WithPtr handlers receive and so tell which player raised an event.
		/// </summary>
		public IntPtr GetPlayerPtr()
		{
			return m_Ptr;
		}

		/// <summary>
		/// Only stores the reference and sends nothing to the native player. The object is later
		/// disposed by SelfDelete, so it should not be shared with another player.
		/// </summary>
		public void SetAuVuMetersPtr(MMEVUAudio pMMEVUAudio)
		{
			m_pMMEVUAudio = pMMEVUAudio;
		}


		/// <summary>
		/// Forwards to the native player with no marshalling. Nothing on the managed side, such as
		/// the bitmaps given to SetOsdOverlays, is touched.
		/// </summary>
		public void ClearOsdOverlays()
		{
			MMEPlayerWrapper.ClearOsdOverlays(m_Ptr);
		}

		/// <summary>
		/// Builds one marshalled entry per overlay, each pointing at that overlay's locked pixel
		/// buffer, passes the whole array to the native player in a single call, then unlocks every
		/// bitmap. An empty array still makes the native call, with a count of 0.
		/// </summary>
		public void SetOsdOverlays(OsdOverlayDesc[] overlays)
		{
			// The two arrays run in parallel: lockedBitmaps keeps each BitmapData so that the
			// matching UnlockBits can be called after the native call.
			OsdOverlayDescMarshal[] overlaysMarshaled = new OsdOverlayDescMarshal[overlays.Length];
			BitmapData[] lockedBitmaps = new BitmapData[overlays.Length];
			
			for(int i=0;i<overlays.Length;++i)
			{
				// Every overlay is converted to 32bpp ARGB so the native side receives one pixel
				// format. The caller's array element is replaced by the converted copy.
				if(overlays[i].bitmap.PixelFormat != PixelFormat.Format32bppArgb)
				{
					// Drawing the source into a new ARGB bitmap of the same size converts its
					// pixels. For example, a 24bpp 320x40 logo becomes a 320x40 ARGB bitmap whose
					// rows are 1280 bytes.
					Bitmap bitmap = new Bitmap(overlays[i].bitmap.Width,overlays[i].bitmap.Height,PixelFormat.Format32bppArgb);

					using (Graphics g=Graphics.FromImage(bitmap))
					{
						// The destination rectangle is the bitmap's own size, so no scaling occurs
						// and each source pixel maps to one target pixel.
						g.DrawImage(overlays[i].bitmap,
							new System.Drawing.Rectangle(0,0,overlays[i].bitmap.Width,overlays[i].bitmap.Height));
					}

					overlays[i].bitmap = bitmap;
				}

				// Positions are copied unchanged. Height is read after any conversion, which keeps
				// the original dimensions.
				overlaysMarshaled[i].XPos = overlays[i].XPos;
				overlaysMarshaled[i].YPos = overlays[i].YPos;
				overlaysMarshaled[i].height = overlays[i].bitmap.Height;
				// The format is sent as its integer enum value. After the conversion above it is
				// Format32bppArgb for every entry.
				overlaysMarshaled[i].pixelFormat = (int)overlays[i].bitmap.PixelFormat;

				System.Drawing.Rectangle rect=new System.Drawing.Rectangle(0,0,overlays[i].bitmap.Width,overlays[i].bitmap.Height);
				// Each bitmap stays locked until the native call below returns, so its Scan0
				// buffer stays valid while native code reads it. The unlock loop must run only
				// after SetOsdOverlays.
				lockedBitmaps[i]=overlays[i].bitmap.LockBits(rect,ImageLockMode.ReadOnly,overlays[i].bitmap.PixelFormat);
				// Scan0 is the address of the first locked row, and Stride is the byte distance
				// between rows. For 32bpp ARGB that is width times 4, so a 200-pixel-wide overlay
				// gives 800.
				overlaysMarshaled[i].buffer = lockedBitmaps[i].Scan0;
				overlaysMarshaled[i].stride = lockedBitmaps[i].Stride;
				// Width comes from the locked data and height from the bitmap. Both describe the
				// same locked rectangle.
				overlaysMarshaled[i].width = lockedBitmaps[i].Width;
			}

			MMEPlayerWrapper.SetOsdOverlays(m_Ptr, overlaysMarshaled, overlaysMarshaled.Length);

			for(int i=0;i<overlays.Length;++i)
			{
				// Both loops index the same overlays array, whose bitmaps the first loop may have
				// replaced, so each UnlockBits reaches the same Bitmap that LockBits was called
				// on.
				overlays[i].bitmap.UnlockBits(lockedBitmaps[i]);
			}
		}


		/// <summary>
		/// Nulls the plain handler, the WithPtr handler and the native-facing Down delegate for
		/// each listed event. This drops the references through which this instance kept those
		/// delegates alive.
		/// </summary>
		private void ClearCallBacks(MMEPlayer player)
		{
			player.mFireTimeCodeChangedCallBack = null;
			player.mFireTimeCodeChangedCallBackWithPtr = null;
			player.mFireTimeCodeChangedCallBackDown = null;

			player.mFireStateChangedCallBack = null;
			player.mFireStateChangedCallBackWithPtr = null;
			player.mFireStateChangedCallBackDown = null;

			player.mFireClipInChangedCallBack = null;
			player.mFireClipInChangedCallBackWithPtr = null;
			player.mFireClipInChangedCallBackDown = null;

			player.mFireClipOutChangedCallBack = null;
			player.mFireClipOutChangedCallBackWithPtr = null;
			player.mFireClipOutChangedCallBackDown = null;

			player.mFireLimitsChangedCallBack = null;
			player.mFireLimitsChangedCallBackWithPtr = null;
			player.mFireLimitsChangedCallBackDown = null;

			player.mFireCueChangedCallBack = null;
			player.mFireCueChangedCallBackWithPtr = null;
			player.mFireCueChangedCallBackDown = null;

			player.mFireMouseClickedCallBack = null;
			player.mFireMouseClickedCallBackWithPtr = null;
			player.mFireMouseClickedCallBackDown = null;

			player.mFireMouseMovedCallBack = null;
			player.mFireMouseMovedCallBackWithPtr = null;
			player.mFireMouseMovedCallBackDown = null;

			player.mFireMediaLimitsChangedCallBack = null;
			player.mFireMediaLimitsChangedCallBackWithPtr = null;
			player.mFireMediaLimitsChangedCallBackDown = null;

			player.mFireSnapShotDoneCallBack = null;
			player.mFireSnapShotDoneCallBackWithPtr = null;
			player.mFireSnapShotDoneCallBackDown = null;

			player.mFirePlaylistElementChangedCallBack = null;
			player.mFirePlaylistElementChangedCallBackWithPtr = null;
			player.mFirePlaylistElementChangedCallBackDown = null;
		}

		/// <summary>
		/// Teardown exceptions are written as a minidump and not rethrown, so base.Dispose still
		/// runs and the window handle is still released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{


				// Teardown runs only for a control still registered in the static list. After
				// SelfDelete has run, a later Dispose skips it.
				if (msPlayerList != null && msPlayerList.ContainsKey(m_Ptr))
				{
				// remove the instance from the dictionary so that callbacks no longer reach it
				try{
					SelfDelete();
				}

				catch(Exception e)
				{
				MiniDump.WriteMiniDump(e);
				}
				}


			base.Dispose (disposing);
		}



		/// <summary>
		/// The base handler runs first. Then the native player is told to resize its output in the
		/// draw window, with the same -1, -1 pair as the parameterless DoSizeChanged.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);		

			MMEPlayerWrapper.OnResize(m_Ptr, m_IPDraw_view, -1, -1);

		}


		/// <summary>
		/// Releases the native player and this control's registry entry. It is public, so a caller
		/// can tear the player down before the control is disposed, and the later Dispose then
		/// finds no entry and skips this method.
		/// </summary>
		public void SelfDelete()
		{
			if (m_Ptr != IntPtr.Zero)
			{
				try{
				AddLog("SelfDelete");
				AddLog("SelfDelete Close ...");
				// The order is: close the clip, dispose the VU meter, delete the native player,
				// then unregister. Native events raised during Close still find the control in the
				// list.
				MMEPlayerWrapper.Close(m_Ptr);
				AddLog("SelfDelete Close Done");
				if (m_pMMEVUAudio != null)
				{
					m_pMMEVUAudio.Dispose();
					m_pMMEVUAudio = null;
				}
				AddLog("SelfDelete SelfDelete...");
				// Deletes the native player. After this, m_Ptr is used only as the registry key
				// below and is then zeroed.
				MMEPlayerWrapper.SelfDelete(m_Ptr);
				// The entry is looked up by handle, so the callbacks cleared belong to whichever
				// control is registered under m_Ptr, normally this one.
				if (msPlayerList.ContainsKey(m_Ptr))
				{
					MMEPlayer player = msPlayerList[m_Ptr];
					// Callback fields are cleared so managed handlers can no longer be reached
					// through this instance.
					ClearCallBacks(player);
					// After removal, the dispatchers drop any further event carrying this handle
					// as its source.
					msPlayerList.Remove(m_Ptr);
				}
				if (msPlayerList.Count == 0)
				{
					// The shared list is dropped when the last player goes away. The next Init
					// creates a new one.
					msPlayerList = null;
				}
				// Zeroing the pointer makes a repeated SelfDelete call do nothing.
				m_Ptr = IntPtr.Zero;

				}
				catch(Exception e)
				{
				// An exception skips the remaining steps of the sequence, including zeroing m_Ptr,
				// and is written as a minidump without being rethrown.
				MiniDump.WriteMiniDump(e);
				}
			

			}
		}



		/// <summary>
		/// Copies the path into unmanaged UTF-16 memory and passes that pointer, not a managed
		/// string, to the native Open. The native status code is returned unchanged.
		/// </summary>
		public UInt32  Open(string path)
		{
			try{
			IntPtr buffer = Marshal.StringToHGlobalUni(path);
			UInt32 b=MMEPlayerWrapper.Open(m_Ptr, buffer);
			// The unmanaged UTF-16 copy of the path is freed once the native call returns.
			Marshal.FreeHGlobal(buffer);
			return b;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			// 0xFFFFFFFF is the failure value returned when marshalling or the native call throws.
			// The same sentinel is used by the other UInt32 wrappers.
			return (System.UInt32)0xFFFFFFFF;
		}





		/// <summary>
		/// Same marshalling and failure value as Open. bplay is passed straight through with the
		/// path.
		/// </summary>
		public UInt32  OpenAtEnd(string path, bool bplay)
		{
			try{
			IntPtr buffer = Marshal.StringToHGlobalUni(path);
			UInt32 b=MMEPlayerWrapper.OpenAtEnd(m_Ptr, buffer, bplay);
			Marshal.FreeHGlobal(buffer);
			return b;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Same marshalling as Open, plus a start position tc that is interpreted in the timecode
		/// kind tcKind.
		/// </summary>
		public UInt32  OpenAtTC(string path, ulong tc ,UInt32 tcKind) 
		{
			try{
			IntPtr buffer = Marshal.StringToHGlobalUni(path);
			UInt32 b=MMEPlayerWrapper.OpenAtTC(m_Ptr, buffer, tc,tcKind);
			Marshal.FreeHGlobal(buffer);
			return b;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}


		/// <summary>
		/// Unlike SelfDelete, this leaves the native player, its registry entry, the VU meter and
		/// all callbacks in place, so the control can open another file afterwards.
		/// </summary>
		public void Close()
		{
			try{
			AddLog("Close");
			MMEPlayerWrapper.Close(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// The version is written into versionString. If an exception is caught, versionString
		/// keeps the value the caller passed in.
		/// </summary>
		public void GetPlayerVersion(ref String versionString) 
		{    
			try{
			// The 256-character builder is the buffer the native side writes into. ToString then
			// copies out what was written.
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.GetPlayerVersion(m_Ptr, myStr,myStr.Capacity + 1);
			versionString = myStr.ToString(); 

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// tcPos and tcKind are forwarded unchanged, and the 64-bit timecode comes back as the
		/// native side encodes it.
		/// </summary>
		public UInt64	 GetTimeCode(UInt32 tcPos, UInt32 tcKind) 
		{
			try{
			return MMEPlayerWrapper.GetTimeCode(m_Ptr, tcPos, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			// On an exception the result is the all-ones 64-bit value, so callers can tell it
			// apart from a real timecode.
			return (System.UInt64)0xFFFFFFFFFFFFFFFF;
		}

		public UInt32  GetTimeCodeKind() 
		{
			try{
			return MMEPlayerWrapper.GetTimeCodeKind(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32  SetTimeCodeKind(UInt32 tcKind) 
		{
			try{
			return MMEPlayerWrapper.SetTimeCodeKind(m_Ptr, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Returns the native status for the seek. The position tc is read in the kind tcKind, like
		/// the other timecode-taking members.
		/// </summary>
		public UInt32  GotoTimeCode(ulong tc, UInt32 tcKind)
		{
			try{
			return MMEPlayerWrapper.GotoTimeCode(m_Ptr, tc, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32  FetchtoTimeCode(ulong tc, UInt32 tcKind)
		{
			try{
			return MMEPlayerWrapper.FetchtoTimeCode(m_Ptr, tc, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}


		public UInt32 GetState()
		{
			try{
			return MMEPlayerWrapper.GetState(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// The conversion happens entirely in native code. tc, sys and tcKind are forwarded
		/// unchanged.
		/// </summary>
		public double ConvertTC2ms(ulong tc, UInt32 sys, uint tcKind) 
		{
			try{
			return MMEPlayerWrapper.ConvertTC2ms(m_Ptr, tc, sys, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			// -1 ms marks a failed conversion.
			return -1;
		}

		/// <summary>
		/// A real frame rate is positive, so the 0 returned on failure cannot be mistaken for one.
		/// </summary>
		public double GetDisplayFrameRate() 
		{
			try{
			return MMEPlayerWrapper.GetDisplayFrameRate(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			// A frame rate of 0 marks failure.
			return 0;
		}

		/// <summary>
		/// On failure this returns the all-ones 64-bit value, the same failure value as GetTimeCode
		/// and GetAnchorPoint.
		/// </summary>
		public ulong Convertms2TC(double ms, UInt32 sys, uint tcKind) 
		{
			try{
			return MMEPlayerWrapper.Convertms2TC(m_Ptr, ms, sys, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt64)0xffffffffffffffff;
		}

		public UInt32 From_UINT64_ToLegacyTc(ulong tc, UInt32 tcKind) 
		{
			try{
			return MMEPlayerWrapper.From_UINT64_ToLegacyTc(m_Ptr,tc, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Fills a 256-character buffer from the native side. An exception yields an empty string
		/// rather than null, so callers can use the result without a null check.
		/// </summary>
		public String From_UINT64_To_String(ulong tc) 
		{    
			try{
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.From_UINT64_To_String(m_Ptr, tc, myStr, myStr.Capacity + 1);
			return myStr.ToString(); 
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";	
			
		}
 
		/// <summary>
		/// The 32-bit input is converted to a 64-bit timecode in native code. sys and tcKind are
		/// forwarded unchanged.
		/// </summary>
		public UInt64 ConvertTrainFieldNumberToTc64(UInt32 tc, UInt32 sys, uint tcKind)
		{
			try{
			return MMEPlayerWrapper.ConvertTrainFieldNumberToTc64(m_Ptr, tc, sys, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt64)0xffffffffffffffff;
		}

        /// <summary>
        /// configAudio is marshalled by the interop declaration itself, unlike Open, which builds
        /// its own unmanaged copy.
        /// </summary>
        public void SetAudioOutputChannelStr(String configAudio)
        {
			try{

			MMEPlayerWrapper.SetAudioOutputChannelConfig(m_Ptr, configAudio);
			}

			catch(Exception e)
			{	
				MiniDump.WriteMiniDump(e);
			}
        }

		/// <summary>
		/// This getter's buffer is 100 characters, not the 256 used by the other string getters in
		/// this class.
		/// </summary>
		public String GetAudioOutputChannelStr() 
		{    
			try{

			StringBuilder myStr = new StringBuilder(100);
			MMEPlayerWrapper.GetAudioOutputChannelConfig(m_Ptr, myStr, myStr.Capacity + 1);

			return myStr.ToString(); 
			}

			catch(Exception e)
			{

				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		public void SetXTPriority(UInt32 priority) 
		{
			try{
			MMEPlayerWrapper.SetXTPriority(m_Ptr, priority);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}

		}

		/// <summary>
		/// The false returned after a caught exception is the same value as a closed player, so the
		/// two cannot be told apart from the result.
		/// </summary>
		public bool GetIsOpen() 
		{
			try{

			return MMEPlayerWrapper.GetIsOpen(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return false;

		}

		public UInt32 GetPlayerType() 
		{  
			try{
			return MMEPlayerWrapper.GetPlayerType(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;

		}
		/// <summary>
		/// step is forwarded unchanged. PreviousFrame below has the same shape in the other
		/// direction.
		/// </summary>
		public UInt32 NextFrame(UInt32 step) 
		{
			try{
			return MMEPlayerWrapper.NextFrame(m_Ptr, step);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		public UInt32 PreviousFrame(UInt32 step) 
		{
			try{
			return MMEPlayerWrapper.PreviousFrame(m_Ptr, step);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Each transport method in this group forwards one native call and returns its status, or
		/// 0xFFFFFFFF if the call throws.
		/// </summary>
		public UInt32 Play() 
		{
			try{
			return MMEPlayerWrapper.Play(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32 ReversePlay() 
		{
			try{
			return MMEPlayerWrapper.ReversePlay(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
 
		public UInt32  Pause() 
		{
			try{
			return MMEPlayerWrapper.Pause(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		public UInt32 GotoStart() 
		{
			try{
			return MMEPlayerWrapper.GotoStart(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		public UInt32 GotoEnd()
		{
			try{
			return MMEPlayerWrapper.GotoEnd(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		/// <summary>
		/// nbField is forwarded unchanged as a 64-bit count.
		/// </summary>
		public UInt32 GoToRemainingTime(ulong nbField)
		{
			try{
			return MMEPlayerWrapper.GoToRemainingTime(m_Ptr, nbField);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		/// <summary>
		/// speed is forwarded as a float with no range check here. FastRewind below does the same.
		/// </summary>
		public UInt32 FastForward(float speed) 
		{
			try{
			return MMEPlayerWrapper.FastForward(m_Ptr, speed);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}
		public UInt32 FastRewind(float speed) 
		{
			try{
			return MMEPlayerWrapper.FastRewind(m_Ptr, speed);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}


		
/// <summary>
/// These three keys are handled here and never reach the native player. They accept only "0" or
/// "1"; any other value returns false and changes nothing.
/// </summary>
public bool SetConfig(string name, string value)
{

    // Key names are compared exactly and with case sensitivity, so "silentdump" is not handled
    // here and goes to the native player.
    if(name=="SilentDump")
    {
		if (value == "0")
		{
    		MiniDump.SetSilentMode(false);
			return true;
		}

		else if (value == "1")
		{
    		MiniDump.SetSilentMode(true);
			return true;
		}
		else
		{
			return false;
		}

	}

	if(name=="TerminateProcessAfterMiniDump")
	{
		if (value=="0")
		{
			MiniDump.SetTerminateProcessAfterMiniDump(false);
			return true;

		}
		else if (value=="1")
		{
			MiniDump.SetTerminateProcessAfterMiniDump(true);
			return true;

		}

		else
		{
			return false;
		}

	}

	if(name=="ThrowExceptionAfterMiniDump")
	{
		if (value == "0")
		{
			MiniDump.SetThrowExceptionAfterMiniDump(false);
			return true;

		}
		else if (value == "1")
		{
			MiniDump.SetThrowExceptionAfterMiniDump(true);
			return true;

		}

		else
		{
			return false;
		}

	}

	// All other keys are forwarded to the native player.
	try
      {
		// A false result here comes either from the native player or from the exception caught
		// below.
		return MMEPlayerWrapper.SetConfig(m_Ptr, name, value);
      }
    catch(Exception e)
      {
        MiniDump.WriteMiniDump(e);
      }
    return false;
}


		/// <summary>
		/// Always asks the native player, including for the three dump keys that SetConfig handles
		/// locally. value is overwritten even when the call returns false, and then holds whatever
		/// the buffer contains, which is empty unless the native side wrote to it.
		/// </summary>
		public bool GetConfig(string name, ref string value)
		{
			try
			{
				StringBuilder myStr = new StringBuilder(256);
				bool b = MMEPlayerWrapper.GetConfig(m_Ptr, name, myStr, myStr.Capacity + 1);
			
				value = myStr.ToString(); 
				return b;
			}
			catch (Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return false;
		}

		/// <summary>
		/// A false result is also what a caught exception produces.
		/// </summary>
		public bool   GetSMEnable() 
		{
			try{

			bool SMEnable= MMEPlayerWrapper.GetSMEnable(m_Ptr);
			return SMEnable;

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return false;
		}


		public UInt32 GetVideoSystem()
		{
			try{
			return MMEPlayerWrapper.GetVideoSystem(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xffffffff;
		}

		/// <summary>
		/// Allocates an unmanaged block the size of MMEPlayerTimeCode, lets the native side fill it
		/// from tc, and copies it into retStruct. The block is freed once the copy is made.
		/// </summary>
		public int From_UINT64_ToTimecodeStruct(UInt64 tc,ref  MMEPlayerTimeCode retStruct) 
		{  
			int ret = 0;	
			try{	
			MMEPlayerTimeCode timeCodeStruct=new MMEPlayerTimeCode();       
			IntPtr tcStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(timeCodeStruct));
                     
			UInt32 bRes = MMEPlayerWrapper.From_UINT64_ToTimecodeStruct(m_Ptr, tc, tcStructPtr);
			if(bRes==0)
			{
			// The native result is copied only when it returns 0. Otherwise the caller receives a
			// default struct. This method always returns 0.
			timeCodeStruct = (MMEPlayerTimeCode)Marshal.PtrToStructure(tcStructPtr, typeof(MMEPlayerTimeCode));
			}
			retStruct =timeCodeStruct;

			Marshal.FreeHGlobal(tcStructPtr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return ret;

			

		}	

		/// <summary>
		/// Copies the struct into unmanaged memory and returns the 64-bit timecode the native side
		/// builds from it, the opposite direction to From_UINT64_ToTimecodeStruct.
		/// </summary>
		public UInt64 From_TimecodeStruct_ToUINT64(MMEPlayerTimeCode timeCodeStruct) 
		{    
			try{
			     
			MMEPlayerTimeCode playerTC=  timeCodeStruct;
			IntPtr tcStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(playerTC));
			// The fresh AllocHGlobal block is passed with fDeleteOld true, so StructureToPtr
			// treats whatever bytes it holds as an old structure to free.
			Marshal.StructureToPtr(playerTC, tcStructPtr, true); // true for delete the structure
			UInt64 temp = MMEPlayerWrapper.From_TimecodeStruct_ToUINT64(m_Ptr, tcStructPtr);
			Marshal.FreeHGlobal(tcStructPtr);
			return temp;
	
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			// On an exception the result is 4294967295, the 32-bit all-ones value widened to 64
			// bits.
			return (System.UInt32)0xffffffff;
		}

		/// <summary>
		/// mask is forwarded unchanged, and the result is a copy of the single status the native
		/// side fills. The parameterless overload below passes every bit set.
		/// </summary>
		public MMEPlayerStatusStruct GetPlayerStatus(UInt32 mask)
		{	
		// The one-element arrays match a native signature that takes an array of struct pointers
		// plus a count. Here that count is 1.
		MMEPlayerStatusStruct[] retStatStruct = new MMEPlayerStatusStruct[1];
		IntPtr[] retPlayerStatusPtr = new IntPtr[1];
		// The buffer size is Marshal.SizeOf of the struct, its unmanaged layout size, which the
		// zeroing loop below also uses.
		retPlayerStatusPtr[0] = Marshal.AllocHGlobal(Marshal.SizeOf(retStatStruct[0]));
		// The unmanaged buffer is zeroed first because StructureToPtr with fDeleteOld true frees
		// any pointers it finds in the old contents. On uninitialised memory those would be
		// garbage.
		for(int i=0;i<Marshal.SizeOf(retStatStruct[0]);i++)
		{
		// Zeroes one byte at a time, so a struct of N bytes takes N WriteByte calls.
		Marshal.WriteByte(retPlayerStatusPtr[0],i,0);
		}
		
		Marshal.StructureToPtr(retStatStruct[0],retPlayerStatusPtr[0],true); // true for delete the structure

		try{
		UInt32 nbStatus=MMEPlayerWrapper.GetPlayerStatus(m_Ptr, retPlayerStatusPtr,1,mask);
		// The result is copied back only when exactly one status was filled. Otherwise the caller
		// gets a default, zero-filled struct.
		if(nbStatus==1)
		{
		retStatStruct[0] = (MMEPlayerStatusStruct)Marshal.PtrToStructure(retPlayerStatusPtr[0], typeof(MMEPlayerStatusStruct));
		}
		}

		catch(Exception e)
		{
			MiniDump.WriteMiniDump(e);
		}
		finally
		{
		// The buffer is freed in finally, so it is released whether or not the native call throws.
		Marshal.FreeHGlobal(retPlayerStatusPtr[0]);
		}

		return retStatStruct[0];

		}

		/// <summary>
		/// Passes the all-ones mask 0xFFFFFFFF, so every bit of the mask is set.
		/// </summary>
		public MMEPlayerStatusStruct GetPlayerStatus()
		{
			return GetPlayerStatus(0xFFFFFFFF);
		}

		public String TimelineToXml()
		{
			try
			{
				// The first call, with a null buffer and size 0, asks only for the required
				// length. The second call fills the buffer.
				Int32 tmp= MMEPlayerWrapper.TimelineToXml(m_Ptr, null, 0);
				// The length is doubled for UTF-16. For example, a reported 500 becomes a capacity
				// of 1000.
				tmp *= 2; //UNICODE

				// The doubled length serves as both the builder's capacity and the size passed on
				// the second native call.
				StringBuilder timelineXml = new StringBuilder(tmp );
				MMEPlayerWrapper.TimelineToXml(m_Ptr, timelineXml, tmp );

				return timelineXml.ToString();
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		/// <summary>
		/// Both bounds are given in the same timecode kind tcKind, and the native status is
		/// returned.
		/// </summary>
		public UInt32 SetLimits(ulong tcIn, ulong tcOutExcl, UInt32 tcKind) 
		{	
			try{
			return MMEPlayerWrapper.SetLimits(m_Ptr, tcIn, tcOutExcl, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32 GetLimits(ref ulong tcIn, ref ulong tcOutExcl, UInt32 tcKind) 
		{  
			try{
			// The ref parameters give native code the addresses of the caller's variables, so the
			// bounds land there directly and nothing needs copying back.
			return MMEPlayerWrapper.GetLimits(m_Ptr, ref tcIn, ref tcOutExcl, tcKind);
			}
			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}

			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// The offset goes in as UInt32, while GetOffsetTC below returns int, with -1 on failure.
		/// </summary>
		public void SetOffsetTC(UInt32 tc) 
		{	
			try{
			MMEPlayerWrapper.SetOffsetTC(m_Ptr, tc);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public int GetOffsetTC()
		{  
			try{
			return MMEPlayerWrapper.GetOffsetTC(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// tc is read in the kind tcKind. GetAnchorPoint returns it in a requested kind, or the
		/// all-ones value on failure.
		/// </summary>
		public void SetAnchorPoint(ulong tc, uint tcKind) 
		{	
			try{
			MMEPlayerWrapper.SetAnchorPoint(m_Ptr, tc, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public ulong GetAnchorPoint(uint tcKind) 
		{	
			try{
			return MMEPlayerWrapper.GetAnchorPoint(m_Ptr, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt64)0xFFFFFFFFFFFFFFFF;
		}

		/// <summary>
		/// Cue points are kept by the native player. Insert and Remove take a position in tcKind
		/// and return the native status.
		/// </summary>
		public UInt32 Cue_Insert(UInt64 tc, uint tcKind)
		{	
			try{
			return MMEPlayerWrapper.Cue_Insert(m_Ptr, tc, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32 Cue_Remove(UInt64 tc, uint tcKind)
		{
			try{
			return MMEPlayerWrapper.Cue_Remove(m_Ptr, tc, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Moves to the previous cue held by the native player. Cue_GotoNext below moves the other
		/// way.
		/// </summary>
		public UInt32 Cue_GotoPrevious() 
		{
			try{
			return MMEPlayerWrapper.Cue_GotoPrevious(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32 Cue_GotoNext() 
		{
			try{
			return MMEPlayerWrapper.Cue_GotoNext(m_Ptr);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// Clip marks are stored natively. Clip_GetIn and Clip_GetOut read them back in a chosen
		/// kind, and the clip-in and clip-out dispatchers deliver changes as a UInt64.
		/// </summary>
		public UInt32 Clip_SetIn(UInt64 tcIn, uint tcKind)
		{	
			try{
			return MMEPlayerWrapper.Clip_SetIn(m_Ptr, tcIn, tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		public UInt32 Clip_SetOut(UInt64 tcOutExcl, uint tcKind)
		{
			try{
			return MMEPlayerWrapper.Clip_SetOut(m_Ptr, tcOutExcl, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
		}

		/// <summary>
		/// The clear calls return nothing, so only a thrown exception signals a problem, and that
		/// is written as a minidump.
		/// </summary>
		public void Clip_ClearIn()
		{
			try{
			MMEPlayerWrapper.Clip_ClearIn(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void Clip_ClearOut() 
		{
			try{
			MMEPlayerWrapper.Clip_ClearOut(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public UInt64 Clip_GetIn(uint tcKind)
		{
			try
			{
				return MMEPlayerWrapper.Clip_GetIn(m_Ptr, tcKind);
			}

			catch (Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt64)0xFFFFFFFFFFFFFFFF;
		}

		public UInt64 Clip_GetOut(uint tcKind) 
		{	
			try{
			return MMEPlayerWrapper.Clip_GetOut(m_Ptr, tcKind);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt64)0xFFFFFFFFFFFFFFFF;
		}

		/// <summary>
		/// gainDb is an int, so only whole values can be passed. GetGain returns -1 on an
		/// exception.
		/// </summary>
		public void SetGain(int gainDb) 
		{		
			try{
			MMEPlayerWrapper.SetGain(m_Ptr, gainDb);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public int GetGain()
		{
			try{
			return MMEPlayerWrapper.GetGain(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// The file name is marshalled by the interop declaration. The Int64 native result is
		/// returned unchanged, and -1 is returned on an exception.
		/// </summary>
		public  Int64 SnapShotToFile(string filename) 
		{
			try{
			return MMEPlayerWrapper.SnapShotToFile(m_Ptr, filename);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1L;
		}

		/// <summary>
		/// The flag is forwarded unchanged. GetSMEnable reads it back, with false also meaning a
		/// failed call.
		/// </summary>
		public void  SetSMEnable(bool enable) 
		{
			try{
			MMEPlayerWrapper.SetSMEnable(m_Ptr, enable);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// This call has no try, so exceptions from the native side reach the caller.
		/// </summary>
		public void ResetFreezeFrameCounter()
		{
			MMEPlayerWrapper.ResetFreezeFrameCounter(m_Ptr);
		}

		/// <summary>
		/// This call has no try, so exceptions from the native side reach the caller.
		/// </summary>
		public int GetCounter(uint counterType)
		{
			return MMEPlayerWrapper.GetCounter(m_Ptr, counterType);
		}

        public UInt32 GetVideoAspectRatio()
        {
			try{
            return MMEPlayerWrapper.GetVideoAspectRatio(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return (System.UInt32)0xFFFFFFFF;
        }

        public void SetVideoAspectRatio(UInt32 videoAspectRatio)
        {
			try{
        	MMEPlayerWrapper.SetVideoAspectRatio(m_Ptr, videoAspectRatio);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}



		/// <summary>
		/// Passing null clears the native registration. Managed handlers already combined into the
		/// fields stay attached.
		/// </summary>
		public void  SetVideoCodeChangedCallBack()
		{	
			try{
			MMEPlayerWrapper.SetFireVideoChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// Plain video subscribers, called without the source pointer, in the order they were
		/// added.
		/// </summary>
		FireVideoChangedCallBack2 mFireVideoChangedCallBack;
		/// <summary>
		/// Appends cb and registers the static dispatcher with the native player. Calling this
		/// twice with the same handler makes that handler run twice per event.
		/// </summary>
		public void SetFireVideoChangedCallBack(FireVideoChangedCallBack2 cb)
		{
			try{
			// Handlers are combined with +=, so each call adds a subscriber and none is replaced.
			// The plain and WithPtr handlers share one native registration.
			mFireVideoChangedCallBack += new FireVideoChangedCallBack2(cb);

            // Native code holds only this delegate, so the field must keep it reachable for as
            // long as it is registered. If the field were a local, the garbage collector could
            // collect the delegate and the next native event would call freed code. Every Set call
            // rebuilds it and registers it again.
            mFireVideoChangedCallBackDown = new FireVideoChangedCallBackWithPtr(Dll_FireVideoChangedCallBack);
			
			MMEPlayerWrapper.SetFireVideoChangedCallBack(m_Ptr, mFireVideoChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireVideoChangedCallBackWithPtr2 mFireVideoChangedCallBackWithPtr;
		/// <summary>
		/// Adds a subscriber that also receives the source pointer. Both kinds can be set at once,
		/// and the dispatcher calls the plain list first and the WithPtr list second.
		/// </summary>
		public void SetFireVideoChangedCallBack(FireVideoChangedCallBackWithPtr2 _cb)
		{
			try{
			mFireVideoChangedCallBackWithPtr += new FireVideoChangedCallBackWithPtr2(_cb);

            mFireVideoChangedCallBackDown = new FireVideoChangedCallBackWithPtr(Dll_FireVideoChangedCallBack);

			MMEPlayerWrapper.SetFireVideoChangedCallBack(m_Ptr, mFireVideoChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

        /// <summary>
        /// The single native-facing delegate for video events, shared by both Set overloads. It
        /// wraps the static dispatcher, so it holds no reference to this control.
        /// </summary>
        FireVideoChangedCallBackWithPtr mFireVideoChangedCallBackDown;
        /// <summary>
        /// Called from native code with the source handle, a frame data pointer, its size and
        /// format, an aspect ratio and nbLevels float levels at maxDbLevels. _pData is passed to
        /// handlers as an IntPtr without copying, unlike the levels. A handler that throws stops
        /// the rest of its multicast chain, and the exception is written as a minidump instead of
        /// returning to native code.
        /// </summary>
        public static void Dll_FireVideoChangedCallBack(IntPtr _pSource, IntPtr _pData, UInt16 _width, UInt16 _height,
            UInt32 _yuvFormat, UInt32 aspectRatio, IntPtr maxDbLevels, int nbLevels)
        {
			try{

			// This dispatcher is static and finds the control through the source pointer. Events
			// for a pointer that is no longer in the list are dropped.
			if (msPlayerList.ContainsKey(_pSource))
			{
			// The levels are copied into a managed array so handlers never read native memory
			// after the callback returns. A count of 0 gives an empty array.
			float[] MaxDb = new float[nbLevels];

			// For example, nbLevels 8 copies 8 floats, 32 bytes, from maxDbLevels into MaxDb.
			Marshal.Copy(maxDbLevels, MaxDb, 0, nbLevels);

                MMEPlayer activeplayer = msPlayerList[_pSource];
				if(activeplayer.mFireVideoChangedCallBack != null)
				{
					activeplayer.mFireVideoChangedCallBack(_pData, _width, _height, _yuvFormat, aspectRatio, MaxDb);
				}
				if(activeplayer.mFireVideoChangedCallBackWithPtr != null)
				{
					activeplayer.mFireVideoChangedCallBackWithPtr(_pSource,_pData, _width, _height, _yuvFormat, aspectRatio, MaxDb);
				}
			}	
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		} 




		/// <summary>
		/// Each parameterless Set...CallBack overload has this shape: a single native call with
		/// null, leaving the managed handler fields and the Down delegate as they are.
		/// </summary>
		public void SetFireTimeCodeChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireTimeCodeChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// Plain timecode subscribers, which receive TodTC, UsrTC and LegacyTC as the native side
		/// passes them.
		/// </summary>
		FireTimeCodeChangedCallBack mFireTimeCodeChangedCallBack;
		public  void SetFireTimeCodeChangedCallBack(FireTimeCodeChangedCallBack _cb)
		{
			try{
			mFireTimeCodeChangedCallBack += new FireTimeCodeChangedCallBack(_cb);


			// Each Set call replaces the field with a new wrapper around the same static
			// dispatcher and registers that new instance at once.
			mFireTimeCodeChangedCallBackDown = new FireTimeCodeChangedCallBackWithPtr(Dll_FireTimeCodeChangedCallBack);
			
			MMEPlayerWrapper.SetFireTimeCodeChangedCallBack(m_Ptr, mFireTimeCodeChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireTimeCodeChangedCallBackWithPtr mFireTimeCodeChangedCallBackWithPtr;
		public void SetFireTimeCodeChangedCallBack(FireTimeCodeChangedCallBackWithPtr _cb)
		{
			try{
			mFireTimeCodeChangedCallBackWithPtr += new FireTimeCodeChangedCallBackWithPtr(_cb);

		mFireTimeCodeChangedCallBackDown = new FireTimeCodeChangedCallBackWithPtr(Dll_FireTimeCodeChangedCallBack);
			

			MMEPlayerWrapper.SetFireTimeCodeChangedCallBack(m_Ptr, mFireTimeCodeChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireTimeCodeChangedCallBackWithPtr mFireTimeCodeChangedCallBackDown;
		/// <summary>
		/// Routes a timecode event to the control registered under _pSource. Plain handlers get the
		/// three timecodes, and WithPtr handlers also get _pSource.
		/// </summary>
		public static void Dll_FireTimeCodeChangedCallBack(System.IntPtr _pSource, ulong TodTC, ulong UsrTC, UInt32 LegacyTC)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireTimeCodeChangedCallBack != null)
			{
				activeplayer.mFireTimeCodeChangedCallBack(TodTC, UsrTC, LegacyTC);
			}
			if(activeplayer.mFireTimeCodeChangedCallBackWithPtr != null)
			{
				activeplayer.mFireTimeCodeChangedCallBackWithPtr(_pSource,TodTC, UsrTC, LegacyTC);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireStateChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireStateChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// Plain state subscribers, which receive the state as the native UInt32.
		/// </summary>
		FireStateChangedCallBack mFireStateChangedCallBack;
		public void SetFireStateChangedCallBack(FireStateChangedCallBack _cb)
		{
			try{
			mFireStateChangedCallBack += new FireStateChangedCallBack(_cb);


			mFireStateChangedCallBackDown = new FireStateChangedCallBackWithPtr(Dll_FireStateChangedCallBack);
			
			MMEPlayerWrapper.SetFireStateChangedCallBack(m_Ptr, mFireStateChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

	FireStateChangedCallBackWithPtr mFireStateChangedCallBackWithPtr;
		public void SetFireStateChangedCallBack(FireStateChangedCallBackWithPtr _cb)
		{
			try{
			mFireStateChangedCallBackWithPtr += new FireStateChangedCallBackWithPtr(_cb);

			mFireStateChangedCallBackDown = new FireStateChangedCallBackWithPtr(Dll_FireStateChangedCallBack);
			

			MMEPlayerWrapper.SetFireStateChangedCallBack(m_Ptr, mFireStateChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireStateChangedCallBackWithPtr mFireStateChangedCallBackDown;
		/// <summary>
		/// Forwards State unchanged to both handler lists of the control registered under _pSource.
		/// Events for an unregistered source are ignored.
		/// </summary>
		public  static void Dll_FireStateChangedCallBack(System.IntPtr _pSource, UInt32 State)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireStateChangedCallBack != null)
			{
				activeplayer.mFireStateChangedCallBack(State);
			}
			if(activeplayer.mFireStateChangedCallBackWithPtr != null)
			{
				activeplayer.mFireStateChangedCallBackWithPtr(_pSource, State);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireClipInChangedCallBack()
		{		
			try{
			MMEPlayerWrapper.SetFireClipInChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// Plain clip-in subscribers. The clip-out, limits and cue groups below use the same plain,
		/// WithPtr and Down field pattern.
		/// </summary>
		FireClipInChangedCallBack mFireClipInChangedCallBack;
		public void SetFireClipInChangedCallBack(FireClipInChangedCallBack _cb)
		{
			try{
			mFireClipInChangedCallBack += new FireClipInChangedCallBack(_cb);

			mFireClipInChangedCallBackDown = new FireClipInChangedCallBackWithPtr(Dll_FireClipInChangedCallBack);
			
			MMEPlayerWrapper.SetFireClipInChangedCallBack(m_Ptr, mFireClipInChangedCallBackDown);
			}
			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}
		FireClipInChangedCallBackWithPtr mFireClipInChangedCallBackWithPtr;
		public void SetFireClipInChangedCallBack(FireClipInChangedCallBackWithPtr _cb)
		{
			try{
			mFireClipInChangedCallBackWithPtr += new FireClipInChangedCallBackWithPtr(_cb);

			mFireClipInChangedCallBackDown = new FireClipInChangedCallBackWithPtr(Dll_FireClipInChangedCallBack);
			

			MMEPlayerWrapper.SetFireClipInChangedCallBack(m_Ptr, mFireClipInChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireClipInChangedCallBackWithPtr mFireClipInChangedCallBackDown;
		/// <summary>
		/// Delivers the new clip-in value _tc. The clip-out dispatcher below has the same shape.
		/// </summary>
		public static void Dll_FireClipInChangedCallBack(System.IntPtr _pSource, UInt64 _tc)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireClipInChangedCallBack != null)
			{
				activeplayer.mFireClipInChangedCallBack(_tc);
			}
			if(activeplayer.mFireClipInChangedCallBackWithPtr != null)
			{
				activeplayer.mFireClipInChangedCallBackWithPtr(_pSource, _tc);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireClipOutChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireClipOutChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireClipOutChangedCallBack mFireClipOutChangedCallBack;
		public void SetFireClipOutChangedCallBack(FireClipOutChangedCallBack _cb)
		{
			try{
			mFireClipOutChangedCallBack += new FireClipOutChangedCallBack(_cb);

			mFireClipOutChangedCallBackDown = new FireClipOutChangedCallBackWithPtr(Dll_FireClipOutChangedCallBack);
			
			MMEPlayerWrapper.SetFireClipOutChangedCallBack(m_Ptr, mFireClipOutChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireClipOutChangedCallBackWithPtr mFireClipOutChangedCallBackWithPtr;

		public void SetFireClipOutChangedCallBack(FireClipOutChangedCallBackWithPtr _cb)
		{
			try{
			mFireClipOutChangedCallBackWithPtr += new FireClipOutChangedCallBackWithPtr(_cb);

			mFireClipOutChangedCallBackDown = new FireClipOutChangedCallBackWithPtr(Dll_FireClipOutChangedCallBack);
			

			MMEPlayerWrapper.SetFireClipOutChangedCallBack(m_Ptr, mFireClipOutChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireClipOutChangedCallBackWithPtr mFireClipOutChangedCallBackDown;
		/// <summary>
		/// Delivers the new clip-out value _tc to both handler lists of the registered control.
		/// </summary>
		public static void Dll_FireClipOutChangedCallBack(System.IntPtr _pSource, UInt64 _tc)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireClipOutChangedCallBack != null)
			{
				activeplayer.mFireClipOutChangedCallBack(_tc);
			}
			if(activeplayer.mFireClipOutChangedCallBackWithPtr != null)
			{
				activeplayer.mFireClipOutChangedCallBackWithPtr(_pSource, _tc);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireLimitsChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireLimitsChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireLimitsChangedCallBack mFireLimitsChangedCallBack;
		public void SetFireLimitsChangedCallBack(FireLimitsChangedCallBack _cb)
		{
			try{
			mFireLimitsChangedCallBack += new FireLimitsChangedCallBack(_cb);

			mFireLimitsChangedCallBackDown = new FireLimitsChangedCallBackWithPtr(Dll_FireLimitsChangedCallBack);
			
			MMEPlayerWrapper.SetFireLimitsChangedCallBack(m_Ptr, mFireLimitsChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireLimitsChangedCallBackWithPtr mFireLimitsChangedCallBackWithPtr;
		public void SetFireLimitsChangedCallBack(FireLimitsChangedCallBackWithPtr _cb)
		{
			try{
			mFireLimitsChangedCallBackWithPtr += new FireLimitsChangedCallBackWithPtr(_cb);


			mFireLimitsChangedCallBackDown = new FireLimitsChangedCallBackWithPtr(Dll_FireLimitsChangedCallBack);
			
			MMEPlayerWrapper.SetFireLimitsChangedCallBack(m_Ptr, mFireLimitsChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireLimitsChangedCallBackWithPtr mFireLimitsChangedCallBackDown;
		/// <summary>
		/// _tcin and _tcout_excl arrive in one call, so handlers always see both bounds of a single
		/// update together.
		/// </summary>
		public  static void Dll_FireLimitsChangedCallBack(System.IntPtr _pSource, UInt64 _tcin, UInt64 _tcout_excl)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireLimitsChangedCallBack != null)
			{
				activeplayer.mFireLimitsChangedCallBack(_tcin, _tcout_excl);
			}
			if(activeplayer.mFireLimitsChangedCallBackWithPtr != null)
			{
				activeplayer.mFireLimitsChangedCallBackWithPtr(_pSource, _tcin, _tcout_excl);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}

		}

		public void SetFireCueChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireCueChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireCueChangedCallBack mFireCueChangedCallBack;

		public void SetFireCueChangedCallBack(FireCueChangedCallBack _cb)
		{
			try{
			mFireCueChangedCallBack += new FireCueChangedCallBack(_cb);

			mFireCueChangedCallBackDown = new FireCueChangedCallBackWithPtr(Dll_FireCueChangedCallBack);
			
			MMEPlayerWrapper.SetFireCueChangedCallBack(m_Ptr, mFireCueChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireCueChangedCallBackWithPtr mFireCueChangedCallBackWithPtr;
		public void SetFireCueChangedCallBack(FireCueChangedCallBackWithPtr _cb)
		{
			try{
			mFireCueChangedCallBackWithPtr += new FireCueChangedCallBackWithPtr(_cb);


			mFireCueChangedCallBackDown = new FireCueChangedCallBackWithPtr(Dll_FireCueChangedCallBack);
			
			MMEPlayerWrapper.SetFireCueChangedCallBack(m_Ptr, mFireCueChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireCueChangedCallBackWithPtr mFireCueChangedCallBackDown;

		/// <summary>
		/// Plain handlers get no arguments, and WithPtr handlers get only _pSource, which can be
		/// matched against GetPlayerPtr to find the player.
		/// </summary>
		public  static void Dll_FireCueChangedCallBack(System.IntPtr _pSource)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireCueChangedCallBack != null)
			{
				activeplayer.mFireCueChangedCallBack();
			}
			if(activeplayer.mFireCueChangedCallBackWithPtr != null)
			{
				activeplayer.mFireCueChangedCallBackWithPtr(_pSource);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}



		public void SetFireMouseClickedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireMouseClickedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireMouseMovedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireMouseMovedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		} 

		/// <summary>
		/// Mouse clicks and moves use separate handler lists and separate Down delegates, so each
		/// can be registered or cleared on its own.
		/// </summary>
		FireMouseClickedCallBack mFireMouseClickedCallBack;
		public void SetFireMouseClickedCallBack(FireMouseClickedCallBack _cb)
		{
			try{
			mFireMouseClickedCallBack += new FireMouseClickedCallBack(_cb);

			mFireMouseClickedCallBackDown = new FireMouseClickedCallBackWithPtr(Dll_FireMouseClickedCallBack);
			
			MMEPlayerWrapper.SetFireMouseClickedCallBack(m_Ptr, mFireMouseClickedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMouseMovedCallBack mFireMouseMovedCallBack;
		public void SetFireMouseMovedCallBack(FireMouseMovedCallBack _cb)
		{
			try{
			mFireMouseMovedCallBack += new FireMouseMovedCallBack(_cb);

			mFireMouseMovedCallBackDown = new FireMouseMovedCallBackWithPtr(Dll_FireMouseMovedCallBack);
			
			MMEPlayerWrapper.SetFireMouseMovedCallBack(m_Ptr, mFireMouseMovedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMouseClickedCallBackWithPtr mFireMouseClickedCallBackWithPtr;
		public void SetFireMouseClickedCallBack(FireMouseClickedCallBackWithPtr _cb)
		{
			try{
			mFireMouseClickedCallBackWithPtr += new FireMouseClickedCallBackWithPtr(_cb);

			mFireMouseClickedCallBackDown = new FireMouseClickedCallBackWithPtr(Dll_FireMouseClickedCallBack);
			
			MMEPlayerWrapper.SetFireMouseClickedCallBack(m_Ptr, mFireMouseClickedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}
		FireMouseMovedCallBackWithPtr mFireMouseMovedCallBackWithPtr;
		public void SetFireMouseMovedCallBack(FireMouseMovedCallBackWithPtr _cb)
		{
			try{
			mFireMouseMovedCallBackWithPtr += new FireMouseMovedCallBackWithPtr(_cb);

			mFireMouseMovedCallBackDown = new FireMouseMovedCallBackWithPtr(Dll_FireMouseMovedCallBack);
			
			MMEPlayerWrapper.SetFireMouseMovedCallBack(m_Ptr, mFireMouseMovedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMouseClickedCallBackWithPtr mFireMouseClickedCallBackDown;

		/// <summary>
		/// _buttonMask, _xPos and _yPos are forwarded as received. No conversion to this control's
		/// client coordinates happens here.
		/// </summary>
		public  static void Dll_FireMouseClickedCallBack(System.IntPtr _pSource, UInt32 _buttonMask, UInt32 _xPos, UInt32 _yPos)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireMouseClickedCallBack != null)
			{
				activeplayer.mFireMouseClickedCallBack(_buttonMask, _xPos, _yPos);
			}
			if(activeplayer.mFireMouseClickedCallBackWithPtr != null)
			{
				activeplayer.mFireMouseClickedCallBackWithPtr(_pSource, _buttonMask, _xPos, _yPos);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMouseMovedCallBackWithPtr mFireMouseMovedCallBackDown;
		/// <summary>
		/// Move events carry only coordinates, forwarded as received to both handler lists.
		/// </summary>
		public  static void Dll_FireMouseMovedCallBack(System.IntPtr _pSource, UInt32 _xPos, UInt32 _yPos)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireMouseMovedCallBack != null)
			{
				activeplayer.mFireMouseMovedCallBack(_xPos, _yPos);
			}
			if(activeplayer.mFireMouseMovedCallBackWithPtr != null)
			{
				activeplayer.mFireMouseMovedCallBackWithPtr(_pSource, _xPos, _yPos);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFireMediaLimitsChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireMediaLimitsChangedCallBack(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMediaLimitsChangedCallBack mFireMediaLimitsChangedCallBack;
		public void SetFireMediaLimitsChangedCallBack(FireMediaLimitsChangedCallBack _cb)
		{
			try{
			mFireMediaLimitsChangedCallBack += new FireMediaLimitsChangedCallBack(_cb);

			mFireMediaLimitsChangedCallBackDown = new FireMediaLimitsChangedCallBackWithPtr(Dll_FireMediaLimitsChangedCallBack);
			
			MMEPlayerWrapper.SetFireMediaLimitsChangedCallBack(m_Ptr, mFireMediaLimitsChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMediaLimitsChangedCallBackWithPtr mFireMediaLimitsChangedCallBackWithPtr;
		public void SetFireMediaLimitsChangedCallBack(FireMediaLimitsChangedCallBackWithPtr _cb)
		{
			try{
			mFireMediaLimitsChangedCallBackWithPtr += new FireMediaLimitsChangedCallBackWithPtr(_cb);


			mFireMediaLimitsChangedCallBackDown = new FireMediaLimitsChangedCallBackWithPtr(Dll_FireMediaLimitsChangedCallBack);
			
			MMEPlayerWrapper.SetFireMediaLimitsChangedCallBack(m_Ptr, mFireMediaLimitsChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireMediaLimitsChangedCallBackWithPtr mFireMediaLimitsChangedCallBackDown;

		/// <summary>
		/// _isGrowing travels with the two bounds in the same call and is forwarded unchanged.
		/// </summary>
		public  static void Dll_FireMediaLimitsChangedCallBack(System.IntPtr _pSource, UInt64 _tcin, UInt64 _tcout_excl, bool _isGrowing)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireMediaLimitsChangedCallBack != null)
			{
				activeplayer.mFireMediaLimitsChangedCallBack(_tcin, _tcout_excl, _isGrowing);
			}
			if(activeplayer.mFireMediaLimitsChangedCallBackWithPtr != null)
			{
				activeplayer.mFireMediaLimitsChangedCallBackWithPtr(_pSource, _tcin, _tcout_excl, _isGrowing);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// The native setter here is spelled SetFireSnapshotDoneCallback. Passing null clears only
		/// the native registration.
		/// </summary>
		public void SetFireSnapShotDoneCallBack()
		{
			try{
			MMEPlayerWrapper.SetFireSnapshotDoneCallback(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}
		FireSnapShotDoneCallBack mFireSnapShotDoneCallBack;
		public void SetFireSnapShotDoneCallBack(FireSnapShotDoneCallBack _cb)
		{
			try{
			mFireSnapShotDoneCallBack += new FireSnapShotDoneCallBack(_cb);

			mFireSnapShotDoneCallBackDown = new FireSnapShotDoneCallBackWithPtr(Dll_FireSnapShotDoneCallBack);
			
			
			MMEPlayerWrapper.SetFireSnapshotDoneCallback(m_Ptr, mFireSnapShotDoneCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireSnapShotDoneCallBackWithPtr mFireSnapShotDoneCallBackWithPtr;
		public void SetFireSnapShotDoneCallBack(FireSnapShotDoneCallBackWithPtr _cb)
		{
			try{
			mFireSnapShotDoneCallBackWithPtr += new FireSnapShotDoneCallBackWithPtr(_cb);

			mFireSnapShotDoneCallBackDown = new FireSnapShotDoneCallBackWithPtr(Dll_FireSnapShotDoneCallBack);
			

			MMEPlayerWrapper.SetFireSnapshotDoneCallback(m_Ptr, mFireSnapShotDoneCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FireSnapShotDoneCallBackWithPtr mFireSnapShotDoneCallBackDown;
		/// <summary>
		/// _retval is forwarded unchanged as a UInt64 to both handler lists.
		/// </summary>
		public  static void Dll_FireSnapShotDoneCallBack(System.IntPtr _pSource, UInt64 _retval)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFireSnapShotDoneCallBack != null)
			{
				activeplayer.mFireSnapShotDoneCallBack(_retval);
			}
			if(activeplayer.mFireSnapShotDoneCallBackWithPtr != null)
			{
				activeplayer.mFireSnapShotDoneCallBackWithPtr(_pSource, _retval);
			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		public void SetFirePlaylistElementChangedCallBack()
		{
			try{
			MMEPlayerWrapper.SetFirePlaylistElementChangedCallback(m_Ptr, null);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FirePlaylistElementChangedCallBack mFirePlaylistElementChangedCallBack;
		public void SetFirePlaylistElementChangedCallBack(FirePlaylistElementChangedCallBack _cb)
		{
			try{
			mFirePlaylistElementChangedCallBack += new FirePlaylistElementChangedCallBack(_cb);

			mFirePlaylistElementChangedCallBackDown = new FirePlaylistElementChangedCallBackWithPtr(Dll_FirePlaylistElementChangedCallBack);
			

			MMEPlayerWrapper.SetFirePlaylistElementChangedCallback(m_Ptr, mFirePlaylistElementChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FirePlaylistElementChangedCallBackWithPtr mFirePlaylistElementChangedCallBackWithPtr;
		public void SetFirePlaylistElementChangedCallBack(FirePlaylistElementChangedCallBackWithPtr _cb)
		{
			try{
			mFirePlaylistElementChangedCallBackWithPtr += new FirePlaylistElementChangedCallBackWithPtr(_cb);

			mFirePlaylistElementChangedCallBackDown = new FirePlaylistElementChangedCallBackWithPtr(Dll_FirePlaylistElementChangedCallBack);
			

			MMEPlayerWrapper.SetFirePlaylistElementChangedCallback(m_Ptr, mFirePlaylistElementChangedCallBackDown);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		FirePlaylistElementChangedCallBackWithPtr mFirePlaylistElementChangedCallBackDown;

		/// <summary>
		/// The three strings arrive as managed strings through the delegate signature, so handlers
		/// can keep them after the call returns.
		/// </summary>
		public static void Dll_FirePlaylistElementChangedCallBack(System.IntPtr _pSource, String currElemGuid, String nextElemGuid, String currMediaGuid)
		{
			try{
			if (msPlayerList.ContainsKey(_pSource))
			{
			MMEPlayer activeplayer = msPlayerList[_pSource];
			if(activeplayer.mFirePlaylistElementChangedCallBack != null)
			{
				activeplayer.mFirePlaylistElementChangedCallBack(currElemGuid, nextElemGuid, currMediaGuid);
			}
			if(activeplayer.mFirePlaylistElementChangedCallBackWithPtr != null)
			{
				activeplayer.mFirePlaylistElementChangedCallBackWithPtr(_pSource, currElemGuid, nextElemGuid, currMediaGuid);

			}
			}
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}



		//case of Playlist player wrapper



		public void PL_ClearPlaylist()
		{
			try{
			// Clears the native playlist. Like the other playlist members, it is meant for a
			// player created with the playlist flag.
			MMEPlayerWrapper.PL_ClearPlaylist(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}


		/// <summary>
		/// guid is marshalled as a managed string. -1 marks a caught exception.
		/// </summary>
		public int PL_RemoveElement(String guid)

		{
			try{
			return MMEPlayerWrapper.PL_RemoveElement(m_Ptr,guid);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public void PL_UpdateEdl(String xml)
		{
			try
			{		
				// write edl for debug 
				try
				{
					// This default folder is used when the player has no LogsPath setting. The
					// folder is created if missing.
					string defaultlogPath = "C:\\TorbetorLogs\\SoftwarePlayer\\";
					StringBuilder myStr = new StringBuilder(256);
					bool b;
					// LogsPath is read from the native player on every update, as AddLog does.
					b = MMEPlayerWrapper.GetConfig(m_Ptr, "LogsPath", myStr, myStr.Capacity + 1);
				  if (b)defaultlogPath = myStr.ToString();
				  if (!System.IO.Directory.Exists(defaultlogPath))System.IO.Directory.CreateDirectory(defaultlogPath);
				  // The file name is appended directly, so a folder value of D:\logs\ gives
				  // D:\logs\lastEdlSentToPlayer.xml.
				  defaultlogPath += "lastEdlSentToPlayer.xml";
				  // The file is overwritten on every update, so it always holds the last EDL sent.
				  // Any failure writing this copy is swallowed so it never blocks the update
				  // below.
				  using (System.IO.StreamWriter fileEdl = new System.IO.StreamWriter(defaultlogPath,false,UTF8Encoding.UTF8))
				  {
					  fileEdl.Write(xml);
				  }
				 }
				catch(Exception){}
					
				// GetBytes returns only the encoded characters, with no byte-order mark. The debug
				// file gets a mark because StreamWriter writes one for Encoding.UTF8.
				UTF8Encoding encoding = new UTF8Encoding();
				// The EDL reaches the native side as UTF-8 bytes, the same encoding as the debug
				// copy on disk.
				Byte[] data=encoding.GetBytes(xml);
				MMEPlayerWrapper.PL_UpdateEdl(m_Ptr,data);
			
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// Both guids and the after flag are forwarded unchanged, and the native int result is
		/// returned.
		/// </summary>
		public int PL_MoveElement(String fromIDGuid, String toIDGuid, bool after)
		{
			try{
			return MMEPlayerWrapper.PL_MoveElement(m_Ptr,fromIDGuid,toIDGuid,after);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_NextElement(int nextDistance)
		{	
			try{
			// Track 0 is used when no track is given.
			return MMEPlayerWrapper.PL_NextElement(m_Ptr,nextDistance,0);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// trackNb is forwarded. The one-argument overload above passes 0.
		/// </summary>
		public int PL_NextElement(int nextDistance,int trackNb)
		{	
			try{
			return MMEPlayerWrapper.PL_NextElement(m_Ptr,nextDistance,trackNb);

			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Uses track 0, like the one-argument PL_NextElement.
		/// </summary>
		public int PL_PreviousElement(int previousDistance)
		{
			try{
			return MMEPlayerWrapper.PL_PreviousElement(m_Ptr,previousDistance,0);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_PreviousElement(int previousDistance,int trackNb)
		{
			try{
			return MMEPlayerWrapper.PL_PreviousElement(m_Ptr,previousDistance,trackNb);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// nextSkips is forwarded unchanged. PL_SkipPreviousElement below mirrors it.
		/// </summary>
		public int PL_SkipNextElement(int nextSkips)
		{
			try{
			return MMEPlayerWrapper.PL_SkipNextElement(m_Ptr,nextSkips);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_SkipPreviousElement(int previousSkips)
		{
			try{
			return MMEPlayerWrapper.PL_SkipPreviousElement(m_Ptr,previousSkips);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_InsertElement(EDL_Elem pEDL_ElemStruct,String guid)
		{
			try{
			// The explicit conversion builds the marshalling form of the element. Its own
			// FreeHGlobal releases the unmanaged memory that form owns, and it must be called only
			// after the native call has finished with it.
			EDL_ElemtoCPP edlStruct = (EDL_ElemtoCPP)pEDL_ElemStruct;
			IntPtr StructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(edlStruct));
			Marshal.StructureToPtr(edlStruct, StructPtr, true); 
			// The element is passed as a pointer to its unmanaged copy, with the guid as a
			// separate string.
			int r =  MMEPlayerWrapper.PL_InsertElement(m_Ptr,StructPtr,guid);
			edlStruct.FreeHGlobal();
			Marshal.FreeHGlobal(StructPtr);
			return r;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Same marshalling and release order as PL_InsertElement, with the native update call in
		/// place of insert.
		/// </summary>
		public int PL_UpdateElement(EDL_Elem pEDL_ElemStruct,String guid)
		{
			try{
			EDL_ElemtoCPP edlStruct = (EDL_ElemtoCPP )pEDL_ElemStruct;

			IntPtr StructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(edlStruct));
			Marshal.StructureToPtr(edlStruct, StructPtr, true); 

			int r =  MMEPlayerWrapper.PL_UpdateElement(m_Ptr,StructPtr,guid);
			edlStruct.FreeHGlobal();
			Marshal.FreeHGlobal(StructPtr);
			return r;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Converts each effect to its marshalling form and copies each into its own unmanaged
		/// block, then passes the array of block pointers with nbEffects. For example, three
		/// effects allocate three blocks, a native result of 0 returns 3, and a result of -1
		/// returns -1.
		/// </summary>
		public int PL_UpdateElementEffects(MMEPlayerEffectStruct[] pEffectStructs,UInt32 nbEffects,String guid,UInt32 sys)
		{
			Int32 ret = -1;
			try{
			// If the array length and the count differ, the native call is skipped and -1 is
			// returned.
			if(pEffectStructs.Length==nbEffects)
			{
				MMEPlayerEffectStructtoCPP[] effectStructs = new MMEPlayerEffectStructtoCPP[nbEffects];
				if(effectStructs!=null)
				{
					IntPtr[] StructPtr = new IntPtr[nbEffects];

					for (UInt32 i=0;i<nbEffects;++i)
					{
						// The explicit conversion builds the marshalling form, whose own
						// FreeHGlobal in the release loop below frees what it allocated.
						effectStructs[i] = (MMEPlayerEffectStructtoCPP)pEffectStructs[i];
						int strSize = Marshal.SizeOf(effectStructs[i]);
						StructPtr[i] = Marshal.AllocHGlobal(strSize);
						Marshal.StructureToPtr(effectStructs[i], StructPtr[i], true); 
                
					}

					int r =  MMEPlayerWrapper.PL_UpdateElementEffects(m_Ptr,StructPtr,nbEffects,guid,sys); 

					// On success the effect count is returned instead of the native result.
					if(r > -1) ret=(Int32)nbEffects;
                
					for (UInt32 i=0;i<nbEffects;++i)
					{
						effectStructs[i].FreeHGlobal();

						Marshal.FreeHGlobal(StructPtr[i]);
					}
				}
			}
			return ret;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// bBack is forwarded unchanged. The marshalling and release order match PL_InsertElement.
		/// </summary>
		public int PL_PushElement(EDL_Elem pEDL_ElemStruct,bool bBack)
		{
			try{
			EDL_ElemtoCPP edlStruct =(EDL_ElemtoCPP) pEDL_ElemStruct;
			IntPtr StructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(edlStruct));
			Marshal.StructureToPtr(edlStruct, StructPtr, true); 
			int r = MMEPlayerWrapper.PL_PushElement(m_Ptr,StructPtr,bBack);
			edlStruct.FreeHGlobal();
			Marshal.FreeHGlobal(StructPtr);
			return r;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Lets the native side fill an unmanaged block for the element with this guid, then
		/// converts it to the managed EDL_Elem. The native result r is returned whether or not it
		/// is 0.
		/// </summary>
		public int PL_GetElement(String guid,ref EDL_Elem pEDL_ElemStruct)
		{
			try{
			EDL_ElemtoCPP edlStruct=new EDL_ElemtoCPP();       
			IntPtr StructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(edlStruct));
                     
			// The block is not zeroed before this call. Its contents are read back only when r is
			// 0.
			int r=MMEPlayerWrapper.PL_GetElement(m_Ptr,guid,StructPtr);

			if(r==0)
			{
				edlStruct = (EDL_ElemtoCPP)Marshal.PtrToStructure(StructPtr, typeof(EDL_ElemtoCPP));
			}

			// On a nonzero result, the conversion runs on a default struct.
			pEDL_ElemStruct = (EDL_Elem)edlStruct;

			// Native-filled data is released with FreeCoTaskMem here, unlike the FreeHGlobal used
			// on the insert and update paths.
			edlStruct.FreeCoTaskMem();
			Marshal.FreeHGlobal(StructPtr);

			return r;
			}
			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;// KO)
		}

		public int PL_GetElementNbEffects(String guid) 
		{  
			try{
			int r=MMEPlayerWrapper.PL_GetElementNbEffects(m_Ptr,guid);

			return r;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;

		} 

		/// <summary>
		/// The caller supplies the array to fill, and its length must equal nbEffects, for example
		/// a count obtained from PL_GetElementNbEffects. Entries are overwritten in place, and the
		/// native result r is returned.
		/// </summary>
		public int PL_GetElementEffects(String guid, MMEPlayerEffectStruct[] pEffectStructs, UInt32 nbEffects)
		{
			int retVal=0;
			try{

			// A count of 0 or a length mismatch returns 0 without calling native code.
			if(nbEffects>0 && pEffectStructs.Length==nbEffects)
			{
				MMEPlayerEffectStructtoCPP[] edlEffectsStruct= new MMEPlayerEffectStructtoCPP[nbEffects];
				IntPtr[] StructPtr = new IntPtr[nbEffects];

				for (UInt32 i=0;i<nbEffects;++i)
				{
					int strSize = Marshal.SizeOf(edlEffectsStruct[i]);

					StructPtr[i] = Marshal.AllocHGlobal(strSize);

					// Empty structs are copied out first so each slot has an unmanaged buffer for
					// the native side to fill.
					Marshal.StructureToPtr(edlEffectsStruct[i], StructPtr[i], true); 
                
				}

				int r=MMEPlayerWrapper.PL_GetElementEffects(m_Ptr,guid,StructPtr,nbEffects);

				for (UInt32 i=0;i<nbEffects;++i)
				{
					// Every slot is read back and converted whatever value r holds.
					edlEffectsStruct[i] = (MMEPlayerEffectStructtoCPP)Marshal.PtrToStructure(StructPtr[i], typeof(MMEPlayerEffectStructtoCPP));

					pEffectStructs[i] = (MMEPlayerEffectStruct)edlEffectsStruct[i];
				}

				for (UInt32 i=0;i<nbEffects;++i)
				{
					edlEffectsStruct[i].FreeHGlobal();
                
					Marshal.FreeHGlobal(StructPtr[i]);
				}
				retVal = r;
			}
			return retVal;
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;

		}

		public String PL_GetNextElementGuid()
		{
			try{
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.PL_GetNextElementGuid(m_Ptr,myStr,myStr.Capacity+1);
			// The native side may pad the GUID with spaces, so trailing spaces are trimmed.
			return myStr.ToString().TrimEnd(new char[]{' '}); 
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		/// <summary>
		/// Same 256-character buffer and trailing-space trim as PL_GetNextElementGuid. The first
		/// and last variants below do the same.
		/// </summary>
		public String PL_GetPreviousElementGuid()
		{
			try{
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.PL_GetPreviousElementGuid(m_Ptr,myStr,myStr.Capacity+1);
			return myStr.ToString().TrimEnd(new char[]{' '}); 
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		public String PL_GetFirstElementGuid()
		{
			try{
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.PL_GetFirstElementGuid(m_Ptr,myStr,myStr.Capacity+1);
			return myStr.ToString().TrimEnd(new char[]{' '}); 
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		public String PL_GetLastElementGuid()
		{
			try{
			StringBuilder myStr = new StringBuilder(256);
			MMEPlayerWrapper.PL_GetLastElementGuid(m_Ptr,myStr,myStr.Capacity+1);
			return myStr.ToString().TrimEnd(new char[]{' '}); 
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return "";
		}

		/// <summary>
		/// -1 is returned only on a caught exception, and an element count is never negative.
		/// </summary>
		public int PL_GetNbElements()
		{
			try{
			return MMEPlayerWrapper.PL_GetNbElements(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Returns the native double unchanged, or -1 on an exception.
		/// </summary>
		public double PL_GetDuration()
		{   
			try{
			return MMEPlayerWrapper.PL_GetDuration(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// The guid selects the element, and tc is read in tcKind, as in GotoTimeCode.
		/// PL_FetchtoTimeCode below takes the same arguments.
		/// </summary>
		public int PL_GotoTimeCode(String guid,ulong tc, UInt32 tcKind)
		{
			try{
			return MMEPlayerWrapper.PL_GotoTimeCode(m_Ptr,guid,tc,tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_FetchtoTimeCode(String guid,ulong tc, UInt32 tcKind)
		{
			try{
			return MMEPlayerWrapper.PL_FetchtoTimeCode(m_Ptr,guid,tc,tcKind);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		/// <summary>
		/// Both element-bound seeks take only the guid and return the native int, or -1 on an
		/// exception.
		/// </summary>
		public int PL_GotoStart(String guid)
		{
			try{
			return MMEPlayerWrapper.PL_GotoStart(m_Ptr,guid);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}

		public int PL_GotoEnd(String guid)
		{
			try{
			return MMEPlayerWrapper.PL_GotoEnd(m_Ptr,guid);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
			return -1;
		}


		/// <summary>
		/// Asks the native player to redraw. Unlike the three methods after it, this one catches
		/// exceptions.
		/// </summary>
		public void DoInvalidate()
		{
			try{
				MMEPlayerWrapper.DoInvalidate(m_Ptr);
			}

			catch(Exception e)
			{
				MiniDump.WriteMiniDump(e);
			}
		}

		/// <summary>
		/// There is no try here, so native exceptions reach the caller.
		/// </summary>
		public void  DoToggleDebugScreen() 
		{
				// Invalidating right after the toggle makes the debug screen show or hide at once.
				MMEPlayerWrapper.DoToggleDebugScreen(m_Ptr);
				MMEPlayerWrapper.DoInvalidate(m_Ptr);
		}

		/// <summary>
		/// Passes explicit x and y to the native resize, where OnResize and the parameterless
		/// overload pass -1, -1.
		/// </summary>
		public void DoSizeChanged(int x, int y) 
		{
				MMEPlayerWrapper.OnResize(m_Ptr, m_IPDraw_view, x, y);   
		}


		public void DoSizeChanged() 
		{
				MMEPlayerWrapper.OnResize(m_Ptr, m_IPDraw_view, -1, -1); 
		}
		/// <summary>
		/// Appends logMsg to wrapper.log in the folder the player reports as LogsPath, or in the
		/// default folder when GetConfig returns false.
		/// </summary>
		void AddLog(String logMsg)
		{
			// The log folder is read on every call, so a change to LogsPath applies to the next
			// message.
			string defaultlogPath = "C:\\TorbetorLogs\\SoftwarePlayer\\";
			StringBuilder myStr = new StringBuilder(256);
			bool b;
			b = MMEPlayerWrapper.GetConfig(m_Ptr, "LogsPath", myStr, myStr.Capacity + 1);
			if (b)defaultlogPath = myStr.ToString();
			LogHelper.AppendMessage(defaultlogPath, "wrapper.log", logMsg);

		}
	}

}
