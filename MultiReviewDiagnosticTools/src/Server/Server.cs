/*
 * Holds one server's fixed identity, its recorders, an optional clip list and its connection
 * flags. The identity is a serial id, a machine count, two four-byte addresses and a name. Connect
 * sets the connected flag and at once marks the clip database ready, invoking OnClipDbReady.
 * Disconnect clears all four flags. Default multicast settings come from the last byte of the
 * gigabit address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MultiReviewDiagnosticTools.Server.Data;

namespace MultiReviewDiagnosticTools.Server
{
	public class Server
	{
		private readonly uint _id;
		private readonly int _net;
		private readonly byte[] _mtpcIp;
		private readonly byte[] _gigaIp;
		private readonly string _name;

		private bool _isConnected;
		private bool _isConnecting;
		private bool _isClipDbReady;
		private bool _isPlaylistDbReady;

		private List<Clip> _clips;

		/// <summary>
		/// A public delegate field, so plain assignment replaces any handler already attached.
		/// </summary>
		public Action OnClipDbReady;
		public override string ToString()
		{
			return string.Format("{0} {1} ", Name, Id) + GetGigaIpAsString();
		}
		private ObservableCollection<Recorder> _recorders = new ObservableCollection<Recorder>();

		public Server(uint id, int net, byte[] mtpcIp, byte[] gigaIp, string name,
			IEnumerable<Clip> clips = null)
		{
			_id = id;
			_net = net;
			_mtpcIp = mtpcIp;
			_gigaIp = gigaIp;
			_name = name;

			SetClips(clips);
		}

		public uint Id
		{
			get { return _id; }
		}

		public string GetDefaultMulticastIp()
		{
			return "239.193.0." + GetGbeLastByte();
		}

		public int GetDefaultMulticastPort()
		{
			return 50500 + GetGbeLastByte();
		}

		private string getIpString(byte[] ip)
		{
			// Reads exactly four bytes, so a shorter array throws.
			return string.Format("{0}.{1}.{2}.{3}", ip[0], ip[1], ip[2], ip[3]);
		}

		public byte GetGbeLastByte()
		{
			return _gigaIp[3];
		}

		public string GetMtpcIpAsString()
		{
			return getIpString(_mtpcIp);
		}

		public string GetGigaIpAsString()
		{
			return getIpString(_gigaIp);
		}

		public byte[] GetGbeIp()
		{
			return _gigaIp;
		}

		public int Net
		{
			get { return _net; }
		}

		public System.Net.IPAddress MtcpIp
		{
			// Builds a new IPAddress on each read; the array must be 4 or 16 bytes long, otherwise
			// the constructor throws.
			get { return new System.Net.IPAddress(_mtpcIp); }
		}

		public System.Net.IPAddress GigaBitIp
		{
			get { return new System.Net.IPAddress(_gigaIp); }
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public bool IsConnected
		{
			get { return _isConnected; }
		}

		public bool IsConnecting
		{
			get { return _isConnecting; }
		}

		public bool IsClipDbReady
		{
			get { return _isClipDbReady; }
		}

		public bool IsPlaylistDbReady
		{
			get { return _isPlaylistDbReady; }
		}

		public int GetCameraCount()
		{
			return _recorders.Count;
		}

		public IEnumerable<Recorder> Recorders
		{
			get { return _recorders; }
		}

		public IEnumerable<Clip> Clips
		{
			get { return _clips; }
		}

		public void SetClips(IEnumerable<Clip> clips)
		{
			if(clips != null) {
				// Copies into a new list, so later changes to the caller's sequence do not affect
				// this server. Passing null clears the clips.
				_clips = clips.ToList();
				return;
			}
			_clips = null;
		}

		public IEnumerable<Clip> GetClips()
		{
			return _clips;
		}

		public void SetRecorders(IEnumerable<Recorder> recorders)
		{
            _recorders.Clear();
            // Null entries are skipped. A null sequence makes the foreach throw after the existing
            // recorders have already been cleared.
            foreach (var recorder in recorders)
            {
                if (recorder != null)
                {
                    _recorders.Add(recorder);
                    // Links each recorder back to this server.
                    recorder.Server = this;
                }
            }
		}

		public void Connect()
		{
			_isConnecting = false;
			_isConnected = true;

			RefreshClipDatabase();
		}

		public void Disconnect()
		{
			_isConnecting = false;
			_isConnected = false;
			_isClipDbReady = false;
			_isPlaylistDbReady = false;
		}

		// fake a refresh instead of reading the database from the server
		public void RefreshClipDatabase()
		{
			// The flag is set before the callback runs, so a handler sees IsClipDbReady as true.
			// The handler runs synchronously on the caller's thread.
			_isClipDbReady = true;

			if(OnClipDbReady != null) {
				OnClipDbReady();
			}
		}

	}
}
