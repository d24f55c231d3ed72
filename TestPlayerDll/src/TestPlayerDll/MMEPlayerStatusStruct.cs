using System.Xml.Serialization;

namespace TestPlayerDll
{
    /// <summary>
    /// Serialized as the "PlayerStatus" XML element. The XmlSerializer needs this class public with
    /// a parameterless constructor, which the implicit default constructor supplies.
    /// </summary>
    [XmlRoot(ElementName = "PlayerStatus")]
    public class MMEPlayerStatusStruct
    {
        /// <summary>
        /// Unsigned, so a negative value in the XML fails deserialization instead of being stored.
        /// </summary>
        private uint m_PlayerState;

        /// <summary>
        /// The element names are the XML contract. Renaming a property is safe, but changing an
        /// ElementName stops existing files from mapping onto this property.
        /// </summary>
        [XmlElement(ElementName = "PlayerState")]
        public uint PlayerState
        {
            get { return m_PlayerState; }
            set { m_PlayerState = value; }
        }

        /// <summary>
        /// Each position (MediaIn, MediaOut, MediaCurrent, ClipIn, ClipOut) is kept in four forms:
        /// legacy offset, legacy fieldNb, User and TOD. The class never converts between these
        /// forms or checks that they agree, so a caller must set every form it relies on.
        /// </summary>
        private uint m_MediaIn__Legacy__Offset;

        private uint m_MediaOut__Legacy__Offset;

        private uint m_MediaCurrent__Legacy__Offset;

        private uint m_ClipIn__Legacy__Offset;

        private uint m_ClipOut__Legacy__Offset;

        /// <summary>
        /// The legacy form of a position is split into an Offset and a fieldNb. Both members of a
        /// pair are read and written separately, so updating one and not the other leaves them out
        /// of step.
        /// </summary>
        private uint m_MediaIn__Legacy__fieldNb;

        private uint m_MediaOut__Legacy__fieldNb;

        private uint m_MediaCurrent__Legacy__fieldNb;

        private uint m_ClipIn__Legacy__fieldNb;

        private uint m_ClipOut__Legacy__fieldNb;

        /// <summary>
        /// Like every field here, this defaults to zero. An element missing from the XML therefore
        /// reads back as zero, which cannot be told apart from a real zero position.
        /// </summary>
        private uint m_MediaIn_User;

        private uint m_MediaOut_User;

        private uint m_MediaCurrent_User;

        private uint m_ClipIn_User;

        private uint m_ClipOut_User;

        /// <summary>
        /// TOD values are held as plain uint with no range check. Any value from 0 to 4294967295 is
        /// accepted on set and on deserialization.
        /// </summary>
        private uint m_MediaIn_TOD;

        private uint m_MediaOut_TOD;

        private uint m_MediaCurrent_TOD;

        private uint m_ClipIn_TOD;

        private uint m_ClipOut_TOD;

        /// <summary>
        /// uint MediaIn  (Offset) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaIn__Legacy__Offset")]
        public uint MediaIn__Legacy__Offset
        {
            // Plain pass-through accessors. The serializer reads and writes every field through
            // these properties, so a getter or setter that adds logic also runs during XML load
            // and save.
            get { return m_MediaIn__Legacy__Offset; }
            set { m_MediaIn__Legacy__Offset = value; }
        }

        /// <summary>
        /// uint MediaOut (Offset) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaOut__Legacy__Offset")]
        public uint MediaOut__Legacy__Offset
        {
            get { return m_MediaOut__Legacy__Offset; }
            set { m_MediaOut__Legacy__Offset = value; }
        }


        /// <summary>
        /// uint MediaCurrent  (Offset) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaCurrent__Legacy__Offset")]
        public uint MediaCurrent__Legacy__Offset
        {
            get { return m_MediaCurrent__Legacy__Offset; }
            set { m_MediaCurrent__Legacy__Offset = value; }
        }

        /// <summary>
        /// uint ClipIn   (Offset) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "ClipIn__Legacy__Offset")]
        public uint ClipIn__Legacy__Offset
        {
            get { return m_ClipIn__Legacy__Offset; }
            set { m_ClipIn__Legacy__Offset = value; }
        }

        /// <summary>
        /// uint ClipOut  (Offset) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "ClipOut__Legacy__Offset")]
        public uint ClipOut__Legacy__Offset
        {
            get { return m_ClipOut__Legacy__Offset; }
            set { m_ClipOut__Legacy__Offset = value; }
        }



        /// <summary>
        /// uint MediaIn  (fieldNb) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaIn__Legacy__fieldNb")]
        public uint MediaIn__Legacy__fieldNb
        {
            // The fieldNb value is stored exactly as given. Nothing here limits it to a particular
            // set of values.
            get { return m_MediaIn__Legacy__fieldNb; }
            set { m_MediaIn__Legacy__fieldNb = value; }
        }

        /// <summary>
        /// uint MediaOut (fieldNb) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaOut__Legacy__fieldNb")]
        public uint MediaOut__Legacy__fieldNb
        {
            get { return m_MediaOut__Legacy__fieldNb; }
            set { m_MediaOut__Legacy__fieldNb = value; }
        }


        /// <summary>
        /// uint MediaCurrent  (fieldNb) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "MediaCurrent__Legacy__fieldNb")]
        public uint MediaCurrent__Legacy__fieldNb
        {
            get { return m_MediaCurrent__Legacy__fieldNb; }
            set { m_MediaCurrent__Legacy__fieldNb = value; }
        }

        /// <summary>
        /// uint ClipIn   (fieldNb) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "ClipIn__Legacy__fieldNb")]
        public uint ClipIn__Legacy__fieldNb
        {
            get { return m_ClipIn__Legacy__fieldNb; }
            set { m_ClipIn__Legacy__fieldNb = value; }
        }

        /// <summary>
        /// uint ClipOut  (fieldNb) in LEGACY format
        /// </summary>
        [XmlElement(ElementName = "ClipOut__Legacy__fieldNb")]
        public uint ClipOut__Legacy__fieldNb
        {
            get { return m_ClipOut__Legacy__fieldNb; }
            set { m_ClipOut__Legacy__fieldNb = value; }
        }



        /// <summary>
        /// uint MediaIn  in USER format
        /// </summary>
        [XmlElement(ElementName = "MediaIn_User")]
        public uint MediaIn_User
        {
            // No order is enforced between In, Current and Out. For example, ClipIn 500 with
            // ClipOut 100 is stored as is.
            get { return m_MediaIn_User; }
            set { m_MediaIn_User = value; }
        }

        /// <summary>
        /// uint MediaOut in USER format
        /// </summary>
        [XmlElement(ElementName = "MediaOut_User")]
        public uint MediaOut_User
        {
            get { return m_MediaOut_User; }
            set { m_MediaOut_User = value; }
        }


        /// <summary>
        /// uint MediaCurrent  in USER format
        /// </summary>
        [XmlElement(ElementName = "MediaCurrent_User")]
        public uint MediaCurrent_User
        {
            get { return m_MediaCurrent_User; }
            set { m_MediaCurrent_User = value; }
        }

        /// <summary>
        /// uint ClipIn   in USER format
        /// </summary>
        [XmlElement(ElementName = "ClipIn_User")]
        public uint ClipIn_User
        {
            get { return m_ClipIn_User; }
            set { m_ClipIn_User = value; }
        }

        /// <summary>
        /// uint ClipOut  in USER format
        /// </summary>
        [XmlElement(ElementName = "ClipOut_User")]
        public uint ClipOut_User
        {
            get { return m_ClipOut_User; }
            set { m_ClipOut_User = value; }
        }




        /// <summary>
        /// uint MediaIn  in TOD format
        /// </summary>
        [XmlElement(ElementName = "MediaIn_TOD")]
        public uint MediaIn_TOD
        {
            get { return m_MediaIn_TOD; }
            set { m_MediaIn_TOD = value; }
        }

        /// <summary>
        /// uint MediaOut in TOD format
        /// </summary>
        [XmlElement(ElementName = "MediaOut_TOD")]
        public uint MediaOut_TOD
        {
            get { return m_MediaOut_TOD; }
            set { m_MediaOut_TOD = value; }
        }


        /// <summary>
        /// uint MediaCurrent  in TOD format
        /// </summary>
        [XmlElement(ElementName = "MediaCurrent_TOD")]
        public uint MediaCurrent_TOD
        {
            get { return m_MediaCurrent_TOD; }
            set { m_MediaCurrent_TOD = value; }
        }

        /// <summary>
        /// uint ClipIn   in TOD format
        /// </summary>
        [XmlElement(ElementName = "ClipIn_TOD")]
        public uint ClipIn_TOD
        {
            get { return m_ClipIn_TOD; }
            set { m_ClipIn_TOD = value; }
        }

        /// <summary>
        /// uint ClipOut  in TOD format
        /// </summary>
        [XmlElement(ElementName = "ClipOut_TOD")]
        public uint ClipOut_TOD
        {
            get { return m_ClipOut_TOD; }
            set { m_ClipOut_TOD = value; }
        }



    }
}
