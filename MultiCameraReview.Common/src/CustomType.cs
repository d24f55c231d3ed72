/*
 * Holds the shared types behind language switching and the server channel, clip and remote state.
 * LanguageResourceManager is a lazily created singleton. It maps the UI culture to a LanguageType
 * through LocationAttribute codes and reads or creates a per-language XAML ResourceDictionary. It
 * swaps that dictionary into the application resources and caches localized strings, and new keys
 * are written back to disk. ChannelTake keeps old, current and playlist details for two adjacent
 * program outputs so an update can be classed as a take or a release. RemoteInfo decodes a six-bit
 * user-controlled-play mask that supplies the first controlled output index.
 */
#region using

using GalaSoft.MvvmLight;
using MultiCameraReview.Core.Extentions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using LinXApi = ObroRen;
#endregion

namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core.Helper;
    using System.Windows.Threading;
    using System.Xml;
    using Lib.Base;
    using System.Text;
    using System.Windows.Markup;
    using System.IO;

    /// <summary>
    /// Carries Item1 as the camera index, Item2 as the server id and Item3 as the channel id, so
    /// equality and hashing come from Tuple over all three values.
    /// </summary>
    public class PlayerConfigurationRecorderInfo : Tuple<int, int, int>
    {
		public PlayerConfigurationRecorderInfo(int camaraIndex, int camaraServerId, int camaraChannelId) : base(camaraIndex, camaraServerId, camaraChannelId) { }
	}
	/// <summary>
	/// Thrown by LanguageResourceManager when the UI culture name matches no LanguageType local
	/// code.
	/// </summary>
	public class LanguageNotSurportException : Exception
	{
		public LanguageNotSurportException()
			: base("Language is not suported!")
		{ }
	}

	/// <summary>
	/// Adds its LanguageType to a ResourceDictionary so the manager can find it among merged
	/// dictionaries by type and knows which file to save it to.
	/// </summary>
	[XmlType]
	public class LanguageResource : ResourceDictionary
	{
		[DefaultValue(LanguageType.English)]
		public LanguageType LanguageType { get; set; }
	}

	public class LanguageResourceManager
	{
		#region Private memebers

		/// <summary>
		/// Volatile so the double-checked lock in Instance never hands out a reference before
		/// construction has finished.
		/// </summary>
		private static volatile LanguageResourceManager _instance;
		private static readonly object lockHelper = new object();

		#endregion

		#region Private Constructor

		private LanguageResourceManager() { }

		#endregion

		#region Public properties
        public string Save    {
			get;
			private set;
         }
        public string Insert
        {
			get;
			private set;
        }
        public string Update {
          get;
           private set;
        }
        public string NetworkModeIsError {
            get;
            private set;
        }
        public string UnKnownErrorMessage {
            get;
            private set;
        }
        public string OK {
            get;
            private set;
        }
        public string Yes {
            get;
            private set;
        }
        public string DeleteAllPlaylists {
            get;
            private set;
        }
        public string DeletePlaylist {
            get;
            private set;
        }
        public string DeletePlaylistLocally {
            get;
            private set;
        }
        public string DeletePlaylistServer {
            get;
            private set;
        }
        public string TruckManagerConfigTips {
            get;
            private set;
        }
        public string StopGrowingClipTemplate {
            get;
            private set;
        }
        public string StopGrowingClipErrorTemplate {
            get;
            private set;
        }
        public string PlayString {
            get;
            private set;
        }
        public string No {
            get;
            private set;
        }
        public string Cancel{
		    get;
            private set;
        } 
        public string ShuttleDeviceRegisterMessage {
	        get;
            private set;
        }
        public string Clip {
            get;
            private set;
        }
        public string ShuttleDeviceUnRegisterMessage {
	        get;
            private set;
        } 
        public string ClearTimeLineMarkerMessage {
               get;
            private set;
        }
        public string LimitElementMessage {
            get;
            private set;
        }
		public string PLRenamerDescription {
			get;
			private set;
		}
		public string EventRenamerDescription
        {
            get;
            private set;
        }
        public string DurationError {
            get;
            private set;
        }
        public string RemoteNotActivated {
            get;
            private set;
        }

		/// <summary>
		/// Double-checked locking: the unlocked test skips the lock once the instance exists, and
		/// the second test inside the lock stops two racing threads from each creating one.
		/// </summary>
		public static LanguageResourceManager Instance {
			get {
				if (_instance == null)
				{
					lock (lockHelper)
					{
						if (_instance == null)
						{
							_instance = new LanguageResourceManager();
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// Stays null until the first LoadResource call, so LocalizationResource and
		/// SaveLocalization need that call first.
		/// </summary>
		private LanguageResource Resource { get; set; }

		private Dispatcher UIDispatcher { get; set; }


		#endregion

		#region public method

		/// <summary>
		/// Must run before LoadResource, because ApplyThreadLanguage throws
		/// NoteInitalizationException while the dispatcher is unset. The starting language comes
		/// from the UI thread's current UI culture name.
		/// </summary>
		public void Initailization(Dispatcher dispatcher)
		{
			UIDispatcher = dispatcher;
			var currentNativeLanCode = UIDispatcher.Thread.CurrentUICulture.Name;
			LoadResource(LanguageCached(currentNativeLanCode));
		}

		/// <summary>
		/// get currrent language enum by input current nativeLancode
		/// </summary>
		/// <param name="nativeCode"></param>
		/// <returns></returns>
		private LanguageType LanguageCached(string nativeCode)
		{
			// Builds a lookup from each enum member's LocationAttribute code to the member. Two
			// members with the same code would make ToDictionary throw. The array is cleared only
			// after ToDictionary has materialized the pairs, so clearing does not affect the
			// lookup.
			var enumValueArray = Enum.GetValues(typeof(LanguageType));
			var locationAttributeEumnDictionary = from LanguageType @enum in enumValueArray
												  select @enum;

			var convert = locationAttributeEumnDictionary.ToDictionary(@enum => @enum.GetCustormAttribute<LocationAttribute>().LocalCode);

			Array.Clear(enumValueArray, 0, enumValueArray.Length);

			if (!convert.ContainsKey(nativeCode))
			{
				throw new LanguageNotSurportException();
			}
			return convert[nativeCode];
		}

		/// <summary>
		/// Removes every LanguageResource already merged into the application resources before
		/// adding the current one, so only one language dictionary answers resource lookups.
		/// </summary>
		private void ApplyLanguage()
		{
			Application.Current.Resources.ClearType();
			Application.Current.Resources.MergedDictionaries.Add(Resource);
		}
       
		/// <summary>
		/// The order matters. The old dictionary is saved before LoadResourceDictionary replaces
		/// Resource. Cultures are set before the dictionary is merged, and the cached strings are
		/// read last so they come from the new Resource.
		/// </summary>
		public void LoadResource(LanguageType language)
		{
			SaveResource(language);
			LoadResourceDictionary(language);
			ApplyThreadLanguage(language);
			ApplyLanguage();
            InitialConstReource();
		}
        /// <summary>
        /// Each lookup falls back to the English default and adds that default to Resource on a
        /// miss. A dictionary loaded without these keys therefore gains them, and the next
        /// SaveLocalization writes them to its file.
        /// </summary>
        private void InitialConstReource()
        {

            DeleteAllPlaylists = LocalizationResource(@"Resource.Command.DeleteAllPlaylists", "Do you want to delete events?\n(attached XT is {0})");
            DeletePlaylist = LocalizationResource(@"Resource.Command.DeletePlaylist", "Do you want to delete {0}?\n(attached XT server is {1})");
            DeletePlaylistLocally = LocalizationResource(@"Resource.Command.DeletePlaylistLocally", @"MR only");
            DeletePlaylistServer = LocalizationResource(@"Resource.Command.DeletePlaylistServer", @"MR and XT");
            Insert = LocalizationResource(@"Resource.Command.Insert", @"Insert");
            Save = LocalizationResource(@"Resource.Command.Save", @"Save");
            Update  = LocalizationResource(@"Resource.Command.Update", @"Update");
            PlayString = LocalizationResource(@"Resource.Player.Speed", @"Playing Speed");
            OK = LocalizationResource(@"Resource.MessageBox.Ok", @"Ok");
            No = LocalizationResource(@"Resource.MessageBox.No", @"No");
            Cancel = LocalizationResource(@"Resource.MessageBox.Cancel", @"Cancel");
            Yes = LocalizationResource(@"Resource.MessageBox.Yes", @"Yes");
            ShuttleDeviceRegisterMessage = LocalizationResource(@"Device.Message.RegistorSuccess", @"Shuttle Pro remote is connected.");
            ShuttleDeviceUnRegisterMessage = LocalizationResource(@"Device.Message.UnRegistorSuccess", @"Shuttle Pro remote is not connected.");
            ClearTimeLineMarkerMessage = LocalizationResource(@"Resource.TimeLine.RemoveWarningForOffLine", @"Do you want to remove the related marker(s)?");
            LimitElementMessage = LocalizationResource(@"Resource.StoryBoard.MaxLimiteElementMessage", @"You cannot create any more clips due to the maximum number of clips in a playlist is 999.");
            PLRenamerDescription = LocalizationResource(@"Resource.PopupManager.PLRenamerDescription", @"Name the PL");
            EventRenamerDescription = LocalizationResource(@"Resource.PopupManager.EventRenamerDescription", @"Name the Event");
            StopGrowingClipTemplate = LocalizationResource(@"Resource.StoryBoard.Exception.CloseGrowingClipsError", @"Warning, The clip {0}/{1} created by MultiReview is still growing!");
            StopGrowingClipErrorTemplate = LocalizationResource(@"Resource.StoryBoard.Exception.CloseGrowingClipsParamError", @"The clip {0}/{1} creation has been aborted !");
            DurationError = LocalizationResource(@"Resource.StoryBoard.Exception.DurationError", @"The clip creation failed. The duration should be more than 1 frame.");
            Clip = LocalizationResource(@"Resource.StoryBoard.Clips", @"clip");
            TruckManagerConfigTips = LocalizationResource(@"Resource.StoryBoard.TruckManagerConfigTips", @"A truck manager configuration{0} has been detected");
            UnKnownErrorMessage = LocalizationResource(@"Resource.StoryBoard.UnknownError", @"A unknown error happend,application can not start!");
            NetworkModeIsError = LocalizationResource(@"Resource.StoryBoard.NetworkModeIsError", @"A unknown NetworkMode:{0} detected,application  not suport!");
            RemoteNotActivated = LocalizationResource(@"RemoteNotActivated", @"Remote {0} is not active any more. Check the server configuration or activate it from remote 1 menu");
        }

		/// <summary>
		/// saves the current resource when switching to a different language
		/// </summary>
		/// <param name="language"></param>
		private void SaveResource(LanguageType language)
		{
			/*when update ui,find before language is not null but new is diff current  save*/
			if (Resource != null && language != Resource.LanguageType)
			{
				// Writes the outgoing language's dictionary, including any defaults that
				// LocalizationResource added, before it is discarded.
				SaveLocalization();
			}

		}

		/// <summary>
		/// apply this language to current thread
		/// </summary>
		/// <param name="language"></param>
		private void ApplyThreadLanguage(LanguageType language)
		{
			// The same LocationAttribute code names the culture here and the file in
			// BuildFilePath, so a language's thread culture and its resource file always agree.
			var localCode = language
							.GetCustormAttribute<LocationAttribute>()
							.LocalCode;


			if (UIDispatcher == null)
			{
				throw new NoteInitalizationException();
			}

			// Sets both the formatting culture and the UI culture of the dispatcher's thread.
			UIDispatcher.Thread.CurrentCulture = new System.Globalization.CultureInfo(localCode);
			UIDispatcher.Thread.CurrentUICulture = new System.Globalization.CultureInfo(localCode);
		}

        /// <summary>
        /// When the file is missing, an empty dictionary tagged with the requested language is
        /// created, and strings then fill in from defaults. The parsed XAML root must be a
        /// LanguageResource, or the cast throws InvalidCastException.
        /// </summary>
        private void LoadResourceDictionary(LanguageType language)
		{
            var filePath = BuildFilePath(language);
            if (CheckExist(filePath))
			{
				var xml = System.IO.File.ReadAllText(filePath);
                Resource = (LanguageResource)XamlReader.Parse(xml);
            }
            else
            {
				Resource = new LanguageResource {
					LanguageType = language
				};
            }
		}

        private static string BuildFilePath(LanguageType language)
		{
			// For a local code such as en-US this gives
			// Resource\Language\MultiCameraView.en-US.xaml under IOHelper.BaseBaseDirectory.
			return Path.Combine(IOHelper.BaseBaseDirectory, $@"Resource\Language\MultiCameraView.{language.GetCustormAttribute<LocationAttribute>().LocalCode}.xaml");
		}

		private bool CheckExist(string filePath)
		{
			return File.Exists(filePath);
		}

		/// <summary>
		/// With defaultSpace "Player" and key "Speed", the key looked up becomes
		/// "Resource.Player.Speed". A missing key is stored with defaultValue first, so the indexer
		/// always finds an entry.
		/// </summary>
		public string LocalizationResource(string key, string defaultValue, string defaultSpace = "")
		{
            if (!StringExtensions.IsNullOrEmpty(defaultSpace))
			{
				key = $@"Resource.{defaultSpace}.{key}";
			}
			if (!Resource.Contains(key))
			{
				Resource.Add(key, defaultValue);
			}
			return Resource[key].ToString();
		}

		public void SaveLocalization()
		{
            // The file name comes from Resource.LanguageType rather than the active culture, so a
            // dictionary is always written back to its own language's file.
            var filePath = BuildFilePath(Resource.LanguageType);
            IOHelper.PreparePathDirctory(filePath);

            var settings = new XmlWriterSettings()
			{
				Indent = true,
				IndentChars = " ",
				CloseOutput = true,
				ConformanceLevel = ConformanceLevel.Document,
				CheckCharacters = true,
				NamespaceHandling = NamespaceHandling.Default,
                Encoding = EncodingHelper.DefaultEncoding
			};

			var content = new StringBuilder();
			// XamlWriter serializes the dictionary through an indented XmlWriter into the
			// StringBuilder. Close flushes the writer so the builder holds the whole document
			// before it is written to the file.
			var writer = XmlWriter.Create(content, settings);
			XamlWriter.Save(Resource, writer);
			writer.Close();
            IOHelper.WriteToFile(content, filePath);
		}
		#endregion
	}

	/// <summary>
	/// Placed on LanguageType enum fields to give each language the culture name used for matching,
	/// file naming and thread cultures.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
    public class LocationAttribute : Attribute
	{
		public LocationAttribute(string localCode)
		{
			LocalCode = localCode;
		}

		public string LocalCode { get; private set; }
	}

	/// <summary>
	/// Thrown by ApplyThreadLanguage when LoadResource runs before Initailization has supplied the
	/// dispatcher.
	/// </summary>
	public class NoteInitalizationException : Exception
	{
		public NoteInitalizationException()
			: base("used it before initalization!")
		{ }
	}

	public static class ResourceDictionaryExtension
	{
		/// <summary>
		/// clear curretn from dictionary by traversal
		/// </summary>
		/// <param name="resourceDictionary"></param>
		public static void ClearType(this ResourceDictionary resourceDictionary)
		{
			// ToList takes a snapshot first, because removing items from MergedDictionaries while
			// enumerating it directly would throw.
			var removeDictionaryList = from dictionary in Application.Current.Resources.MergedDictionaries.OfType<LanguageResource>()
									   select dictionary;
			foreach (var removeDictionary in removeDictionaryList.ToList())
			{
				Application.Current.Resources.MergedDictionaries.Remove(removeDictionary);
			}
		}

		/// <summary>
		/// Adds the dictionary only when it is not already merged, so repeated calls do not stack
		/// duplicates.
		/// </summary>
		public static void MergeResource(this ResourceDictionary resourceDictionary, ResourceDictionary mergeDictionary)
		{
			if (!resourceDictionary.MergedDictionaries.Contains(mergeDictionary))
			{
				resourceDictionary.MergedDictionaries.Add(mergeDictionary);
			}
		}
	}

	/// <summary>
	/// Describes the status of Pgm1 or Pgm2
	/// </summary>
	class ChannelTake
	{
		/// <summary>
		/// Holds one channel detail for each of the two controlled outputs, with Pgm1 at
		/// firstControlledPgmIdx and Pgm2 at the index after it.
		/// </summary>
		internal class ChannelTuple
		{
			private LinXApi.LAL_CHANNEL_DETAIL _pgm1;
			private LinXApi.LAL_CHANNEL_DETAIL _pgm2;

			private static string Log(string context, LinXApi.LAL_CHANNEL_DETAIL channel)
			{
				// Decodes only the UMID bytes up to the index StringHelper.GetOverIndex returns,
				// writes the context, channel index, UMID and field to an attached debugger, and
				// returns the decoded UMID.
				var s = EncodingHelper.DefaultEncoding.GetString(channel.clipUMID, 0, StringHelper.GetOverIndex(channel.clipUMID));
				System.Diagnostics.Debugger.Log(0, "", String.Format("{0} {1} {2} field:{3}\n", context, channel.index, s, channel.Field_U32));
				return s;
			}
			/// <summary>
			/// Two details count as the same when their decoded UMIDs and Field_U32 values both
			/// match; the status is not compared.
			/// </summary>
			private static bool IsSame(LinXApi.LAL_CHANNEL_DETAIL a, LinXApi.LAL_CHANNEL_DETAIL b)
			{
				var sa = EncodingHelper.DefaultEncoding.GetString(a.clipUMID, 0, StringHelper.GetOverIndex(a.clipUMID));
				var sb = EncodingHelper.DefaultEncoding.GetString(b.clipUMID, 0, StringHelper.GetOverIndex(b.clipUMID));
				return sa == sb && a.Field_U32 == b.Field_U32;
			}
			public string LogPgm1()
			{
				return Log("pgm1", _pgm1);
			}
			public string LogPgm2()
			{
				return Log("pgm2", _pgm2);
			}
			public LinXApi.LAL_CHANNEL_DETAIL Pgm1
			{
				get { return _pgm1; }
				set { _pgm1 = value; }
			}
			public LinXApi.LAL_CHANNEL_DETAIL Pgm2
			{
				get { return _pgm2; }
				set { _pgm2 = value; }
			}

			public ChannelTuple()
			{
				Pgm1 = new LinXApi.LAL_CHANNEL_DETAIL();
				Pgm2 = new LinXApi.LAL_CHANNEL_DETAIL();
			}

			/// <summary>
			/// Builds a new two-element array on each call, in the order Pgm1 then Pgm2.
			/// </summary>
			public LinXApi.LAL_CHANNEL_DETAIL[] GetArray()
			{
				return new LinXApi.LAL_CHANNEL_DETAIL[] { Pgm1, Pgm2 };
			}
		}

		private bool _isPgmPrvMode = false;

		/// <summary>
		/// oldChannels keeps the details that UpdateChannelDetailInfo replaced. currentChannels
		/// keeps the latest state of each output. playlistChannels gets only the incoming detail
		/// and is never swapped on a take.
		/// </summary>
		internal readonly ChannelTuple oldChannels;
		internal readonly ChannelTuple currentChannels;
		internal readonly ChannelTuple playlistChannels;

		/// <summary>
		/// When PGM/PRV mode, this is the first index of the controlled output
		/// </summary>
		public int firstControlledPgmIdx { get; set; }

		public void SetPgmPrvMode(bool value)
		{
			_isPgmPrvMode = value;
		}

		public ChannelTake()
		{
			oldChannels = new ChannelTuple();
			currentChannels = new ChannelTuple();
			playlistChannels = new ChannelTuple();
			firstControlledPgmIdx = 0;
		}

		/// <summary>
		/// An update for firstControlledPgmIdx fills the Pgm1 slot and one for the next index fills
		/// Pgm2. Any other index changes no slot but still reaches the final status check.
		/// </summary>
		public ChannelTakeStatus UpdateChannelDetailInfo(LinXApi.LAL_CHANNEL_STATUS_INFO stChInfo)
		{
			ChannelTakeStatus rt = ChannelTakeStatus.Ok;
			var a = stChInfo.channelStatus.channelDetail;
			byte index = a.index;
			var umid = EncodingHelper.DefaultEncoding.GetString(a.clipUMID);
			uint field = a.Field_U32;
			uint field1 = currentChannels.Pgm1.Field_U32;
			uint field2 = currentChannels.Pgm2.Field_U32;
			var umid1 = "";
			var umid2 = "";
			// A zero field marks a slot as holding no clip, so its UMID stays empty and it cannot
			// match the incoming one.
			if (field1 != 0)
			{
				umid1 = EncodingHelper.DefaultEncoding.GetString(currentChannels.Pgm1.clipUMID);
			}
			if (field2 != 0)
			{
				umid2 = EncodingHelper.DefaultEncoding.GetString(currentChannels.Pgm2.clipUMID);
			}
            var loadToChannel = StoryBoardDataBase.LoadToChannel;
			// A Take is reported when nothing is being loaded and the other output shows the same
			// UMID at most 8 fields behind. For example, field2 = 100 and an incoming 105 on Pgm1
			// gives a gap of 5. The field >= field2 test stops the unsigned subtraction from
			// wrapping to a huge value.
			if (index == firstControlledPgmIdx)
			{
				oldChannels.Pgm1 = currentChannels.Pgm1;
                var isReleaseSituation = loadToChannel == null
                    && field2 != 0 && umid == umid2 && field >= field2 && field - field2 <= 8;

                if (isReleaseSituation)
				{
					oldChannels.Pgm2 = currentChannels.Pgm2;
					rt = ChannelTakeStatus.Take;
					// The previous Pgm1 detail moves into the Pgm2 slot, and Pgm1 then receives
					// the incoming detail.
					currentChannels.Pgm2 = currentChannels.Pgm1;
				}
				currentChannels.Pgm1 = a;
				playlistChannels.Pgm1 = a;
			}
			else if (index == firstControlledPgmIdx + 1)
			{
				oldChannels.Pgm2 = currentChannels.Pgm2;
                var isReleaseSituation = loadToChannel == null && 
                    field1 != 0 && umid == umid1 && field >= field1 && field - field1 <= 8;

                if (isReleaseSituation)
				{
					oldChannels.Pgm1 = currentChannels.Pgm1;
					rt = ChannelTakeStatus.Take;
					// Pgm1 keeps the former Pgm2 detail while Pgm2 gets the new one below.
					currentChannels.Pgm1 = currentChannels.Pgm2;
				}
				currentChannels.Pgm2 = a;
				playlistChannels.Pgm2 = a;
			}
 
			// Release overrides Take. It applies when both outputs have just become live, which
			// means both current statuses are CHL_STS_LIVE_CL and neither old status was.
			if(currentChannels.Pgm1.status == LinXApi.LAL_CHANNEL_STATUS.CHL_STS_LIVE_CL && 
				currentChannels.Pgm2.status == LinXApi.LAL_CHANNEL_STATUS.CHL_STS_LIVE_CL &&
				oldChannels.Pgm1.status != LinXApi.LAL_CHANNEL_STATUS.CHL_STS_LIVE_CL && 
				oldChannels.Pgm2.status != LinXApi.LAL_CHANNEL_STATUS.CHL_STS_LIVE_CL)
			{
				rt = ChannelTakeStatus.Release;
			}
			return rt;
		}
	}

	public class ChannelInfo
	{
		private string _serverIp;
		private string _serverName;
		private int _serverIndex;
		private byte _superlsmChannel;
		private LinXApi.LAL_TIMECODE _recorderOutTc;

		/// <summary>
		/// Holds one recorder channel's identity, its server, the recorder out timecode and the GbE
		/// availability. The out timecode can only be set here.
		/// </summary>
		public ChannelInfo(string name, byte chid, string trainid, uint fieldid, string serverIp, string serverName, int serverIndex, LinXApi.LAL_TIMECODE tcOut, byte superlsmChannel, 
			LinXApi.LAL_GBEIP_AVAILABILITY gbeAvailability)
		{
			Name = name;
			ChId = chid;
			TrainId = trainid;
			FieldId = fieldid;
			_serverIp = serverIp;
			_serverName = serverName;
			_serverIndex = serverIndex;
			_recorderOutTc = tcOut;
			_superlsmChannel = superlsmChannel;
			GbeAvailability = gbeAvailability;
		}
		public string Name { get; set; }
		public  byte ChId { get; set; }
		public  string TrainId { get; set; }
		public  uint FieldId { get; set; }
		/// <summary>
		/// Setting an equal value returns early. Because the class raises no change notification,
		/// the result is the same as a plain assignment.
		/// </summary>
		public  string ServerIp { get { return _serverIp; }
			set
			{
				if (_serverIp != null && _serverIp == value)
					return;
				_serverIp = value;
			}
		}
		public string ServerName { get { return _serverName; }
			set
			{
				if (_serverName != null && _serverName == value)
					return;
				_serverName = value;
			}
		}
		public int ServerIndex { get { return _serverIndex; }
			set
			{
				if (_serverIndex == value)
					return;
				_serverIndex = value;
			}
		}
		public byte SuperlsmChannel { get { return _superlsmChannel; }
			set
			{
				if (_superlsmChannel == value)
					return;
				_superlsmChannel = value;
			}
		}
		public LinXApi.LAL_TIMECODE RecorderOutTc { get { return _recorderOutTc; } }

		public LinXApi.LAL_GBEIP_AVAILABILITY GbeAvailability { get; set; }
		/// <summary>
		/// Maps channel ids to letters from 65 ('A'), so ChId 0 gives 'A' and ChId 2 gives 'C'.
		/// </summary>
		public char ChIdChar => (char)(ChId + 65);
		public string ToLogString()
		{
			return $"ChannelInfo[_name={Name},_trainid={TrainId},_fieldid={FieldId},_serverIp={_serverIp},_serverName={_serverName},_serverIndex=" +
				$"{_serverIndex},_recorderOutTc={StringHelper.ToTcString(_recorderOutTc)},_superlsmChannel={_superlsmChannel},GbeAvailability={GbeAvailability}]";
		}
	}

	public class ClipMetaData
    {
        public string _sourceUmidField;
        public string _umidField;
        public string _lsmidField;
        public string _nameField;
        public byte _chField;
        public uint _posField;
		public uint _netNumberField;
		public uint _fieldInField;
        public uint _outField;
		public uint _shortInOffsetField;
		public uint _shortOutOffsetField;
		public byte _superlsmChannelField;
        public LinXApi.LAL_TIMECODE _tcInField;

        public LinXApi.LAL_TIMECODE _tcOutField;
        
        /// <summary>
        /// Once true, the out timecode is never computed again, and SetClipInfo starts accepting
        /// archive status updates.
        /// </summary>
        private bool _setTcOut = false;
		public string[] _keywordArray;
		private LinXApi.LAL_ARCHIVE_STATUS _archiveStatus = LinXApi.LAL_ARCHIVE_STATUS.Unchanged;

        public ClipMetaData(uint netNumber, string strName, string sourceUmid, string umid, string lsmid, uint uPos, byte byDesCh, LinXApi.LAL_TIMECODE tcIn,  uint FieldIn, uint length, byte superlsmChannel,
			uint shortInOffset, uint shortOutOffset, string[] keywordArray, LinXApi.LAL_ARCHIVE_STATUS archiveStatus)
        {
            _nameField = strName;
            _umidField = umid;
            _lsmidField = lsmid;
            _posField = uPos;
            _chField = byDesCh;
            _tcInField = tcIn;
			_fieldInField = FieldIn;
			_shortInOffsetField = shortInOffset;
			_shortOutOffsetField = shortOutOffset;
			_outField = length;
            _sourceUmidField = sourceUmid;
			_netNumberField = netNumber;
			_superlsmChannelField = superlsmChannel;
			_setTcOut = false;
			_keywordArray = keywordArray;
			ArchiveStatus = archiveStatus;
        }

		public LinXApi.LAL_ARCHIVE_STATUS ArchiveStatus {
			get { return _archiveStatus; }
			set
			{
				if (_archiveStatus == value)
					return;
				_archiveStatus = value;
			}
		}

        /// <summary>
        /// Replaces the clip's naming, timing and keyword data but keeps the position and
        /// destination channel. Changing tcIn or length here does not recompute an out timecode
        /// that SetTcOut has already set.
        /// </summary>
        public void SetClipInfo(uint netNumber, string strName, string sourceUmid, string umid, string lsmid, LinXApi.LAL_TIMECODE tcIn, uint FieldIn, uint length, byte superlsmChannel,
			uint shortInOffset, uint shortOutOffset, string[] keywordArray, LinXApi.LAL_ARCHIVE_STATUS archiveStatus)
        {
            _nameField = strName;
            _sourceUmidField = sourceUmid;
            _umidField = umid;
			_lsmidField = lsmid;           
            _tcInField = tcIn;
			_fieldInField = FieldIn;
			_shortInOffsetField = shortInOffset;
			_shortOutOffsetField = shortOutOffset;
			_netNumberField = netNumber;
			_outField = length;
			_superlsmChannelField = superlsmChannel;
			_keywordArray = keywordArray;

            // Before SetTcOut has run, the archive status passed to the constructor is kept.
            if (_setTcOut)
            {
                ArchiveStatus = archiveStatus;
            }
        }

        /// <summary>
        /// Computes the out timecode once by adding _outField fields to the in timecode. It does so
        /// only when the length is non-zero and below 900000, and on any other call it does
        /// nothing.
        /// </summary>
        public void SetTcOut()
        {
            if (!_setTcOut && _outField != 0 && ((UInt32)_outField) < 900000)
            {
                _tcOutField = LinXManager.Instance.LaltcAndFieldOperation(_tcInField, _outField,
                    LinXApi.LAL_TIMECODE_OPERATION.LAL_TIMECODE_OPERATION_ADDFIELD);

                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "ClipMetadata::SetTcOut. Lsmid:{0}, TcOut:{1}, Out:{2}, SetTcOut:{3}, TcIn:{4}",
                    _lsmidField, StringHelper.ToTcString(_tcOutField), _outField, _setTcOut, StringHelper.ToTcString(_tcInField));
                _setTcOut = true;
            }
        }
    }

    public class PlayListInfo
    {
        public uint _posField;
		public LinXApi.LAL_ARCHIVE_STATUS _archiveStatus;

        public PlayListInfo(uint pos, LinXApi.LAL_ARCHIVE_STATUS archiveStatus = LinXApi.LAL_ARCHIVE_STATUS.Unchanged)
        {
            _posField = pos;
            _archiveStatus = archiveStatus;
        }
    }
	/// <summary>
	/// An immutable snapshot of one remote's settings. _userCtrlPlay is a bit mask in which bit i
	/// marks program output i as user-controlled, and only bits 0 to 5 are examined.
	/// </summary>
	public class RemoteInfo
	{
		private readonly int _remoteProtocol;
		private readonly uint _remoteNumber;
		private readonly uint _userCtrlPlay;
		private readonly LinXApi.LAL_REMOTE_FXMODE _remoteFxMode;

		public int RemoteProtocol { get { return _remoteProtocol; } }
		public uint RemoteNumber { get { return _remoteNumber; } }
		public uint UserCtrlPlay { get { return _userCtrlPlay; } }

		/// <summary>
		/// Returns whether user controlled play is activated for any output.
		/// </summary>
		/// <returns></returns>
		public bool IsActive()
		{
			return _userCtrlPlay != 0;
		}

		/// <summary>
		/// Counts the set bits among bits 0 to 5; a mask of 13 (binary 001101) gives 3.
		/// </summary>
		public int GetNbCtrlPlayers()
		{
			int rt = 0;
			byte mask = 1;
			for (byte i = 0; i < 6; ++i)
			{
				if ((_userCtrlPlay & mask) > 0)
				{
					++rt;
				}
				mask <<= 1;
			}
			return rt;
		}
		public int GetFirstControlledPgmIndex()
		{
			return GetFirstControlledPgmIndex(_userCtrlPlay);
		}

		public int GetPgmPrvIndex()
		{
			return GetPgmPrvIndex(_userCtrlPlay);
		}

		/// <summary>
		/// Compares only the fx mode, so a change in the controlled outputs alone returns false.
		/// </summary>
		public bool HasRemoteFxModeChanged(RemoteInfo other)
		{
			return !(other._remoteFxMode == _remoteFxMode);
		}

		/// <summary>
		/// PGM/PRV mode needs both the fx mode and at least two controlled outputs. A PGM/PRV
		/// remote controlling one output is reported as not in that mode.
		/// </summary>
		public bool IsPgmPrevMode()
		{
			return _remoteFxMode == LinXApi.LAL_REMOTE_FXMODE.LAL_PGM_PRV_MODE && GetNbCtrlPlayers() > 1;
		}

		public RemoteInfo(int bRemoteP, uint dwRemoteN, uint dwUcPlay, LinXApi.LAL_REMOTE_FXMODE remoteFxMode)
		{
			_remoteProtocol = bRemoteP;
			_remoteNumber = dwRemoteN;
			_userCtrlPlay = dwUcPlay;
			_remoteFxMode = remoteFxMode;
		}
	    public override string ToString()
	    {
		    return $"Remote Idx: {_remoteNumber}, UserCtrlPlay: {_userCtrlPlay}, remote Fx Mode: {_remoteFxMode}";
	    }
		/// <summary>
		/// Returns the lowest set bit index from 0 to 5, or -1 when none of those bits is set; a
		/// mask of 12 (binary 1100) gives 2.
		/// </summary>
		private static int GetFirstControlledPgmIndex(uint ctrlPgms)
		{
			int rt = -1;
			byte mask = 1;

			for (byte i = 0; i < 6; ++i)
			{
				if ((ctrlPgms & mask) > 0)
				{
					rt = i;
					break;
				}
				mask <<= 1;
			}
			return rt;
		}

		/// <summary>
		/// Finds the lowest set bit and returns the index after it only when that next bit is also
		/// set, otherwise -1. A mask of 12 gives 3, while a mask of 4 gives -1.
		/// </summary>
		private static int GetPgmPrvIndex(uint ctrlPgms)
		{
			int rt = -1;
			byte mask = 1;

			for (byte i = 0; i < 6; ++i)
			{
				if ((ctrlPgms & mask) > 0)
				{
					int next = mask << 1;
					if ((ctrlPgms & next) > 0)
					{
						rt = i + 1;
					}
					break;
				}
				mask <<= 1;
			}
			return rt;
		}

	}
}
