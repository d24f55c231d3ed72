using System;


namespace MultiReviewDiagnosticTools.Server.Data
{

	/// <summary>
	/// Elem of an timeline, the same clip can be referenced multiple
	/// times in a continuous way. This object represents one of this instance of a clip
	/// in a timeline. The sum of all Elem of the timeline is the timeline. Each Elem is mostly
	/// arbitrary (In and out points, effects...)
	/// A timeline can have up to 250 Elems.
	/// </summary>
	public class Elem : Record
	{
		private ClipId            mClipId_O;
		private Timecode          mTcIn_O;
		private Timecode          mTcOut_O;
		private UInt32            mSpeed_U32;
		private UInt32            mVideoEffectDuration_U32;
		private VideoEffectTypes  mVideoEffectType_E;
		private AudioEffectTypes  mAudioEffectType_E;
		private StillModes        mStillMode_E;
		private Name              mName_O;
		private UInt32            mLoopId_U32;
		private UInt32            mLoopCount_U32;
		private Name              mUserContentKey_O;
		private Name              mUserContentData_O;

		/// <summary>
		/// The Id is used to separate elem from the same timeline. Ids are unique
		/// in the Database
		/// </summary>
		public ElemId Id_O
		{
			get { return (ElemId)mId_O.Clone(); }
			// Like the other object properties, the id is cloned on the way in and out, and a null
			// assignment is ignored.
			set { if(value != null)mId_O = (ElemId)value.Clone(); }
		}

		/// <summary>
		/// The ClipId of the Clip associated with this Elem.
		/// </summary>
		public ClipId ClipId_O
		{
			get { return (ClipId)mClipId_O.Clone(); }
			set { if (value != null) mClipId_O = (ClipId)value.Clone(); }
		}

		/// <summary>
		/// The Timecode where this Elem starts in the timeline
		/// </summary>
		public Timecode TcIn_O
		{
			get { return (Timecode)mTcIn_O.Clone(); }
			set { if (value != null) mTcIn_O = (Timecode)value.Clone(); }
		}

		/// <summary>
		/// The Timecode where this Elem stops in the timeline
		/// </summary>
		public Timecode TcOut_O
		{
			get { return (Timecode)mTcOut_O.Clone(); }
			set { if (value != null) mTcOut_O = (Timecode)value.Clone(); }
		}

		/// <summary>
		/// Speed of the Elem (x100)
		/// </summary>
		public UInt32 Speed_U32
		{
			get { return mSpeed_U32; }
			set { mSpeed_U32 = value; }
		}

		/// <summary>
		/// Duration of the Elem in t/100 ms
		/// </summary>
		public UInt32 VideoEffectDuration_U32
		{
			get { return mVideoEffectDuration_U32; }
			set { mVideoEffectDuration_U32 = value; }
		}

		/// <summary>
		/// Type of the VideoEffect
		/// </summary>
		public VideoEffectTypes VideoEffectType_E
		{
			get { return mVideoEffectType_E; }
			set { mVideoEffectType_E = value; }
		}

		/// <summary>
		/// Type of the AudioEffect
		/// </summary>
		public AudioEffectTypes AudioEffectType_E
		{
			get { return mAudioEffectType_E; }
			set { mAudioEffectType_E = value; }
		}

		/// <summary>
		/// What kind of still if Video = 0%
		/// </summary>
		public StillModes StillMode_E
		{
			get { return mStillMode_E; }
			set { mStillMode_E = value; }
		}

		/// <summary>
		/// Name of the Elem
		/// </summary>
		public Name Name_O
		{
			get { return (Name)mName_O.Clone(); }
			// Unlike the other setters this one has no null check, so assigning null throws; the
			// same is true of the user content properties.
			set { mName_O = (Name)value.Clone(); }
		}

		/// <summary>
		/// Id of the loop
		/// </summary>
		public UInt32 LoopId_U32
		{
			get { return mLoopId_U32; }
			set { mLoopId_U32 = value; }
		}

		/// <summary>
		/// Number of loop
		/// </summary>
		public UInt32 LoopCount_U32
		{
			get { return mLoopCount_U32; }
			set { mLoopCount_U32 = value; }
		}

		public Name UserContentKey_O
		{
			get { return (Name)mUserContentKey_O.Clone(); }
			set { mUserContentKey_O = (Name)value.Clone(); }
		}

		public Name UserContentData_O
		{
			get { return (Name)mUserContentData_O.Clone(); }
			set { mUserContentData_O = (Name)value.Clone(); }
		}

		/// <summary>
		/// Constructor with undefined values
		/// </summary>
		public Elem()
		{
			Clear();
		}

		/// <summary>
		/// Constructor with specified id value
		/// </summary>
		/// <param name="_ElemId_O">id of the elem</param>
		public Elem(ElemId _ElemId_O)
		{
			Clear();
			if (_ElemId_O != null)
				this.mId_O = (ElemId)_ElemId_O.Clone();
		}

		/// <summary>
		/// Clone an Elem
		/// </summary>
		/// <returns>the new deeply copied elem</returns>
		public override object Clone()
		{

			Elem elem;

			// Getters already return clones and setters clone again, so each field is copied twice
			// but no instance is ever shared.
			elem = new Elem(Id_O);
			elem.ClipId_O = this.ClipId_O;
			elem.TcIn_O = this.TcIn_O;
			elem.TcOut_O = this.TcOut_O;
			elem.Speed_U32 = this.Speed_U32;
			elem.VideoEffectDuration_U32 = this.VideoEffectDuration_U32;
			elem.VideoEffectType_E = this.VideoEffectType_E;
			elem.AudioEffectType_E = this.AudioEffectType_E;
			elem.StillMode_E = this.StillMode_E;
			elem.Name_O = this.Name_O;
			elem.LoopId_U32 = this.LoopId_U32;
			elem.LoopCount_U32 = this.LoopCount_U32;
			elem.UserContentKey_O = this.UserContentKey_O;
			elem.UserContentData_O = this.UserContentData_O;

			return (elem);
		}

		/// <summary>
		/// Clear an Elem object by putting the object in an invalid state
		/// </summary>
		public sealed override void Clear()
		{
			base.Clear();
			mId_O                      = new ElemId();
			// The clip id is reset to a UmId placeholder rather than a ClipId.
			mClipId_O                  = new UmId();
			mTcIn_O                    = new Timecode ();
			mTcOut_O                   = new Timecode();
			// MaxValue and the Invalid enums are the markers of the cleared state; loop fields are
			// reset to zero.
			mSpeed_U32                 = UInt32.MaxValue;
			mVideoEffectDuration_U32   = UInt32.MaxValue;
			mVideoEffectType_E         = VideoEffectTypes.Invalid;
			mAudioEffectType_E		      = AudioEffectTypes.Invalid;
			mStillMode_E               = StillModes.Invalid;
			mName_O                    = new Name();
			mLoopId_U32                = 0;
			mLoopCount_U32             = 0;
			mUserContentKey_O          = new Name();
			mUserContentData_O         = new Name();
		}
	}
}
