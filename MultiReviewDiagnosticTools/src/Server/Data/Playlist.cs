using System;

namespace MultiReviewDiagnosticTools.Server.Data
{

    ////////////////////////////////////////////////////////////////////////////////
    // Declarations for classes and structures
    ////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Represents a playlist
    /// </summary>
    public class Playlist : Record
    {
        /// <summary>
        /// Unique media id
        /// </summary>
        private UmId mUmId_O;
        /// <summary>
        /// Variable id
        /// </summary>
        private VarId mVarId_O;
        /// <summary>
        /// Name
        /// </summary>
        private Name mName_O;
        /// <summary>
        /// Mode regeneration not known
        /// </summary>
        private uint mRegenMode_U32;
        /// <summary>
        /// Regeneration tc
        /// </summary>
        private Timecode mRegenTc_O;
        /// <summary>
        /// Number of tracks
        /// </summary>
        private uint mNbTracks_U32;
        /// <summary>
        /// Status
        /// </summary>
        private uint mStatus_U32;
        /// <summary>
        /// Timecode in
        /// </summary>
        private Timecode mTcIn_O;
        /// <summary>
        /// Cut duration
        /// </summary>
        private uint mCutDuration_U32;
        /// <summary>
        /// Effect duration
        /// </summary>
        private uint mEffectDuration_U32;

        /// <summary>
        /// Accesseurs for member Id_O
        /// </summary>
        public PlaylistId Id_O
        {
            // The getter returns a copy, so callers cannot change the stored id through it; it
            // throws if the id was left null.
            get { return (PlaylistId)this.mId_O.Clone(); }
            // A null value is ignored and the current id is kept; the stored id is a copy of the
            // one given.
            set { if ((value != null) && (value != (PlaylistId)null)) this.mId_O = (PlaylistId)value.Clone(); }
        }
        /// <summary>
        /// Accesseurs for member UmId_O
        /// </summary>
        public UmId UmId_O
        {
            // The getter hands out a copy, so edits on the result never change this playlist.
            get { return (UmId)this.mUmId_O.Clone(); }
            // A null value is ignored; a copy is stored so later changes to the caller's object do
            // not reach this playlist.
            set { if (value != null) this.mUmId_O = (UmId)value.Clone(); }
        }
        /// <summary>
        /// Accesseurs for member mVarId_O
        /// </summary>
        public VarId VarId_O
        {
            get { return (VarId)this.mVarId_O.Clone(); }
            set { if (value != null) this.mVarId_O = (VarId)value.Clone(); }
        }

        /// <summary>
        /// Accesseurs for member Name_O
        /// </summary>
        public Name Name_O
        {
            get { return (Name)this.mName_O.Clone(); }
            set { if (value != null) this.mName_O = (Name)value.Clone(); }
        }

        /// <summary>
        /// Accesseurs for member RegenMode_U32
        /// </summary>
        public uint RegenMode_U32
        {
            get { return this.mRegenMode_U32; }
            set { this.mRegenMode_U32 = value; }
        }

        /// <summary>
        /// Accesseurs for member RegenTc_O
        /// </summary>
        public Timecode RegenTc_O
        {
            get { return (Timecode)this.mRegenTc_O.Clone(); }
            set { if (value != null) this.mRegenTc_O = (Timecode)value.Clone(); }
        }

        /// <summary>
        /// Accesseurs for member NbTracks_U32
        /// </summary>
        public uint NbTracks_U32
        {
            get { return this.mNbTracks_U32; }
            set { this.mNbTracks_U32 = value; }
        }

        /// <summary>
        /// Accesseurs for member Status_U32
        /// </summary>
        public uint Status_U32
        {
            get { return this.mStatus_U32; }
            set { this.mStatus_U32 = value; }
        }

        /// <summary>
        /// Accesseurs for member TcIn_O
        /// </summary>
        public Timecode TcIn_O
        {
            get { return (Timecode)this.mTcIn_O.Clone(); }
            set { if (value != null) this.mTcIn_O = (Timecode)value.Clone(); }
        }

        /// <summary>
        /// Accesseurs for member CutDuration_U32
        /// </summary>
        public uint CutDuration_U32
        {
            get { return this.mCutDuration_U32; }
            set { this.mCutDuration_U32 = value; }
        }

        /// <summary>
        /// Accesseurs for member EffectDuration_U32
        /// </summary>
        public uint EffectDuration_U32
        {
            get { return this.mEffectDuration_U32; }
            set { this.mEffectDuration_U32 = value; }
        }

        ////////////////////////////////////////////////////////////////////////////////
        // Constructors
        ////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Constructor
        /// </summary>
        public Playlist()
            : base()
        {
            // Clear sets every field to a fresh empty value, so no getter meets a null member
            // after construction.
            this.Clear();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Playlist(PlaylistId _Id_O)
            : base()
        {
            // Clear runs first so that a null id still leaves the empty id that Clear installed
            // instead of null.
            this.Clear();
            if (_Id_O != null)
                this.mId_O = (PlaylistId)_Id_O.Clone();
        }

        /// <summary>
        /// Returns a copy of the object
        /// </summary>
        /// <returns>Copy of the object</returns>
        public override object Clone()
        {
            // The copy is built through the public accessors, and each accessor clones, so the new
            // playlist shares no mutable member with this one.
            Playlist Object_O = new Playlist(this.Id_O);
            Object_O.UmId_O = this.UmId_O;
            Object_O.VarId_O = this.VarId_O;
            Object_O.Name_O = this.Name_O;
            Object_O.RegenMode_U32 = this.RegenMode_U32;
            Object_O.RegenTc_O = this.RegenTc_O;
            Object_O.NbTracks_U32 = this.NbTracks_U32;
            Object_O.Status_U32 = this.Status_U32;
            Object_O.TcIn_O = this.TcIn_O;
            Object_O.CutDuration_U32 = this.CutDuration_U32;
            Object_O.EffectDuration_U32 = this.EffectDuration_U32;
            return (Object)Object_O;
        }

        /// <summary>
        /// Clears a playlist object
        /// </summary>
        public override void Clear()
        {
            // base.Clear sets the id to null; the next line must follow it, or Id_O and CompareTo
            // would fail on a null id.
            base.Clear();
            // Every object member is replaced by a new empty instance rather than set to null,
            // which keeps the cloning getters usable.
            this.mId_O = new PlaylistId();
            this.mUmId_O = new UmId();
            this.mVarId_O = new VarId();
            this.mName_O = new Name();
            this.mRegenMode_U32 = 0;
            this.mRegenTc_O = new Timecode();
            this.mNbTracks_U32 = 0;
            this.mStatus_U32 = 0;
            this.mTcIn_O = new Timecode();
            this.mCutDuration_U32 = 0;
            this.mEffectDuration_U32 = 0;
        }

    } // Playlist
} // namespace MultiReviewDiagnosticTools.Server.Data
