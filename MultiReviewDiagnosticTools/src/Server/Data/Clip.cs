using System;

namespace MultiReviewDiagnosticTools.Server.Data
{
	/// <summary>
	/// Represents a clip in the database
	/// </summary>
	public class Clip : Record
	{

		private VarId       mVarId_O;
		private Name        mName_O;
		private Keyword     mKeyword1_O;
		private Keyword     mKeyword2_O;
		private Keyword     mKeyword3_O;

		private byte        mNumCam_U8;
		private ushort		mNumLsm_U16;
		private UInt32      mFieldIn_U32;
		private UInt32      mFieldOut_U32;
		private UInt32      mFieldShortIn_U32;
		private UInt32      mFieldShortOut_U32;
		private Timecode    mTcInTod_O;
		private Timecode    mTcInUsr_O;

		private byte        mBmpEssences_U8;

		#region Getters/Setters

		/// <summary>
		/// The ClipId of the Clip
		/// </summary>
		public ClipId Id_O
		{
			// Getters and setters clone the ids and names so callers never share these instances
			// with the clip.
			get { return (ClipId)mId_O.Clone(); }
			set { if(value != null) mId_O = (ClipId)value.Clone(); }
		}

		/// <summary>
		/// The VarId of the Clip. Each Clip has multiple Var 
		/// Id of the same group. The VarId is not unique.
		/// </summary>
		public VarId VarId_O
		{
			get { return (VarId)mVarId_O.Clone(); }
			set { if(value != null) mVarId_O = (VarId)value.Clone(); }
		}

		/// <summary>
		/// The number of the recorder the clip was recorded on
		/// </summary>
		public UInt16 NumLsm_U16
		{
			get { return mNumLsm_U16; }
			set { mNumLsm_U16 = value; }
		}

		/// <summary>
		/// The Camera the clip was recorded on
		/// </summary>
		public byte Camera_U8
		{
			get { return mNumCam_U8; }
			set { mNumCam_U8 = value; }
		}

		/// <summary>
		/// Name of the Clip
		/// </summary>
		public Name Name_O
		{
			get { return (Name)mName_O.Clone(); }
			set
			{
				if (value != null)
					mName_O = (Name)value.Clone();
			}
		}

		/// <summary>
		/// Keyword1 of the Clip
		/// </summary>
		public Keyword Keyword1_O
		{
			get { return (Keyword)mKeyword1_O.Clone(); }
			set
			{
				if (value != null)
					mKeyword1_O = (Keyword)value.Clone();
			}
		}

		/// <summary>
		/// Keyword2 of the Clip
		/// </summary>
		public Keyword Keyword2_O
		{
			get { return (Keyword)mKeyword2_O.Clone(); }
			set
			{
				if (value != null)
					mKeyword2_O = (Keyword)value.Clone();
			}
		}

		/// <summary>
		/// Keyword3 of the Clip
		/// </summary>
		public Keyword Keyword3_O
		{
			get { return (Keyword)mKeyword3_O.Clone(); }
			set
			{
				if (value != null)
					mKeyword3_O = (Keyword)value.Clone();
			}
		}

		/// <summary>
		/// The Absolute In point of the Clip as a field number
		/// </summary>
		public UInt32 FieldIn_U32
		{
			get { return mFieldIn_U32; }
		}

        public UInt32 FieldShortIn_U32
        {
            get { return mFieldShortIn_U32; }
            set { mFieldShortIn_U32 = value; }
        }
		public UInt32 FieldShortOut_U32
		{
			get { return mFieldShortOut_U32; }
			set { mFieldShortOut_U32 = value; }
		}

		/// <summary>
		/// The Absolute Out point of the Clip as a field number
		/// </summary>
		public UInt32 FieldOut_U32
		{
			get { return mFieldOut_U32; }
		}

		/// <summary>
		/// The Timecode td of the Clip In point on a daily counter
		/// </summary>
		public Timecode TcInTod_O
		{
			get { return mTcInTod_O; }
			set { mTcInTod_O = value; }
		}

		/// <summary>
		/// The Timecode td of the Clip In point
		/// </summary>
		public Timecode TcInUsr_O
		{
			get { return mTcInUsr_O; }
			set { mTcInUsr_O = value; }
		}

		/// <summary>
		/// The Timecode td of the Clip In point on a daily counter (time of day)
		/// </summary>
		public Timecode TcShortInTod_O
		{
			// Shifts the time-of-day in point by the short in offset; the difference is computed
			// unsigned and then cast to int.
			get { return mTcInTod_O + (int)(mFieldShortIn_U32 - mFieldIn_U32);}
		}

		/// <summary>
		/// The Timecode td of the Clip In point
		/// </summary>
		public Timecode TcShortInUsr_O
		{
			get { return mTcInUsr_O + (int)(mFieldShortIn_U32 - mFieldIn_U32); }
		}

		/// <summary>
		/// The Timecode td of the Clip Out point on a daily counter (time of day)
		/// </summary>
		public Timecode TcShortOutTod_X
		{
			// Short out equals short in plus the short length, so it moves if either short field
			// changes.
			get { return TcShortInTod_O + (int)ShortLength_U32; }
		}

		/// <summary>
		/// The Timecode td of the Clip Out point
		/// </summary>
		public Timecode TcShortOutUsr_X
		{
			get { return TcShortInUsr_O + (int)ShortLength_U32; }
		}

		public Timecode TcOutTod_O
		{
			get { return mTcInTod_O + (int)Length_U32; }
		}

		public Timecode TcOutUsr_O
		{
			get { return mTcInUsr_O + (int)Length_U32; }
		}

		/// <summary>
		/// Unsigned subtraction: if the out field is below the in field the result wraps around
		/// rather than going negative.
		/// </summary>
		public UInt32 Length_U32
		{
			get { return mFieldOut_U32 - mFieldIn_U32; }
		}

		public UInt32 ShortLength_U32
		{
			get { return mFieldShortOut_U32 - mFieldShortIn_U32; }
		}

		public byte BmpEssences_U8
		{
			get { return mBmpEssences_U8; }
			set { mBmpEssences_U8 = value; }
		}

		#endregion

		#region Construction Methods ******************

		/// <summary>
		/// Builds a Clip object with undefined parameters
		/// </summary>
		public Clip()
		{
			Clear();
		}

		/// <summary>
		/// Builds a Clip object with the specific id
		/// </summary>
		/// <param name="_ClipId_O">the ID of the clip</param>
		public Clip(ClipId _ClipId_O)
		{
			Clear();
			if (_ClipId_O != null)
				mId_O = (ClipId)_ClipId_O.Clone();
		}

		/// <summary>
		/// Returns a deep copy of the database object
		/// </summary>
		/// <returns>the deep copy of the Clip</returns>
		public override object Clone()
		{
			// The Clip(ClipId) constructor is used only when the stored id really is a ClipId;
			// otherwise the copy keeps the cleared id.
			Clip clip;
			if (mId_O is ClipId)
				clip = new Clip((ClipId)mId_O);
			else
				clip = new Clip();

			// VarId is cloned through its setter, so the copy does not share the VarId instance;
			// BmpEssences is copied as well.
			clip.VarId_O = this.mVarId_O;
			clip.BmpEssences_U8 = this.mBmpEssences_U8;
			clip.Name_O = this.mName_O;
			clip.Keyword1_O = this.mKeyword1_O;
			clip.Keyword2_O = this.mKeyword2_O;
			clip.Keyword3_O = this.mKeyword3_O;
			clip.Camera_U8 = this.mNumCam_U8;
			clip.NumLsm_U16 = this.mNumLsm_U16;
			clip.SetFields(mFieldIn_U32, mFieldShortIn_U32, mFieldShortOut_U32, mFieldOut_U32);
			clip.TcInTod_O = this.mTcInTod_O;
			clip.TcInUsr_O = this.mTcInUsr_O;
			return clip;
		}

		/// <summary>
		/// Clears a Clip object by putting the object in an invalid state
		/// </summary>
		public sealed override void Clear()
		{
			base.Clear();
			// The cleared state uses UInt32.MaxValue fields and camera 255 as its invalid markers.
			mId_O      = new UmId();
			mVarId_O   = new VarId();
			mName_O    = new Name();
			mKeyword1_O = new Keyword();
			mKeyword2_O = new Keyword();
			mKeyword3_O = new Keyword();
			mTcInTod_O = new Timecode();
			mTcInUsr_O = new Timecode();
			mNumCam_U8    = 255;
			mNumLsm_U16    = 0;
			mFieldIn_U32  = UInt32.MaxValue;
			mFieldOut_U32 = UInt32.MaxValue;
			mFieldShortIn_U32  = UInt32.MaxValue;
			mFieldShortOut_U32 = UInt32.MaxValue;
			mBmpEssences_U8 = 0;
		}

		/// <summary>
		/// Returns true if two Clip objects are equals
		/// </summary>
		/// <param name="_Clip_O">Clip to compare with</param>
		/// <returns>true if they contain the same values</returns>
		public bool Equals(Clip _Clip_O)
		{
			bool eq = true;
			if (_Clip_O == null) eq = false;
			// Compares ids with ==, which is reference equality unless the id type overloads it,
			// and the getters return fresh clones.
			if (eq) eq = this.Id_O == _Clip_O.Id_O;
			if (eq) eq = this.FieldIn_U32 == _Clip_O.FieldIn_U32;
            if (eq) eq = this.FieldShortIn_U32 == _Clip_O.FieldShortIn_U32;
            if (eq) eq = this.FieldShortOut_U32 == _Clip_O.FieldShortOut_U32;
            if (eq) eq = this.FieldOut_U32 == _Clip_O.FieldOut_U32;
			// Timecodes and names are compared through ToString, so two values count as equal when
			// their text is equal.
			if (eq) eq = this.TcInTod_O.ToString() == _Clip_O.TcInTod_O.ToString();
			if (eq) eq = this.TcInUsr_O.ToString() == _Clip_O.TcInUsr_O.ToString();
			if (eq) eq = this.Camera_U8 == _Clip_O.Camera_U8;
			if (eq) eq = this.NumLsm_U16 == _Clip_O.NumLsm_U16;
			if (eq) eq = this.Name_O.ToString() == _Clip_O.Name_O.ToString();
			if (eq) eq = this.Keyword1_O.ToString() == _Clip_O.Keyword1_O.ToString();
			if (eq) eq = this.Keyword2_O.ToString() == _Clip_O.Keyword2_O.ToString();
			if (eq) eq = this.Keyword3_O.ToString() == _Clip_O.Keyword3_O.ToString();
			return eq;
		}

		/// <summary>
		/// Order is in, short in, short out, out; nothing here checks that the values are ordered.
		/// </summary>
		public void SetFields(UInt32 _FieldIn_U32, UInt32 _FieldShIn_U32, UInt32 _FieldShOut_U32, UInt32 _FieldOut_U32)
		{
			mFieldIn_U32 = _FieldIn_U32;
			mFieldShortIn_U32 = _FieldShIn_U32;
			mFieldShortOut_U32 = _FieldShOut_U32;
			mFieldOut_U32 = _FieldOut_U32;
		}
		#endregion
	}
}
