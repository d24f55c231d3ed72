namespace MultiReviewDiagnosticTools.Server.Data
{
	using System;

	/// <summary>
	/// Defines a machine
	/// </summary>
	public class Machine : Record
	{
		private Name      mMachineName_O;
		private MachineTypes mMachineType_E;
		private UInt32      mSerialNum_U32;
		private UInt32      mFlags_U32;
		private IpAddress mMtpcAddress_O;
		private IpAddress mGbe1Address_O;
		private IpAddress mGbe2Address_O;

		/// <summary>
		/// Id of the Machine
		/// </summary>
		public MachineId Id_O
		{
			// Every object-valued property returns a clone and ignores null assignments, so no
			// internal instance is ever exposed.
			get { return (MachineId)mId_O.Clone(); }
			set { if (value != null) mId_O = (MachineId)value.Clone(); }
		}

		/// <summary>
		/// The name of the Machine
		/// </summary>
		public Name MachineName_O
		{
			get { return (Name)mMachineName_O.Clone(); }
			set { if (value != null) mMachineName_O = (Name)value.Clone(); }
		}

		/// <summary>
		/// The type of the Machine
		/// </summary>
		public MachineTypes MachineType_E
		{
			get { return mMachineType_E; }
			set { mMachineType_E = value; }
		}

		/// <summary>
		/// The unique number of the Machine
		/// </summary>
		public UInt32 SerialNumber_U32
		{
			get { return mSerialNum_U32; }
			set { mSerialNum_U32 = value; }
		}

		/// <summary>
		/// Flags of the Machine
		/// </summary>
		public UInt32 Flags_U32
		{
			get { return mFlags_U32; }
			set { mFlags_U32 = value; }
		}

		/// <summary>
		/// Ip address of the MTPC plug. This address can be an IP V4 or V6.
		/// </summary>
		public IpAddress MtpcAddress_O
		{
			get { return (IpAddress)mMtpcAddress_O.Clone(); }
			set { if (value != null) mMtpcAddress_O = (IpAddress)value.Clone(); }
		}

		/// <summary>
		/// Ip address of the Gbe1 plug. This address can be an IP V4 or V6.
		/// </summary>
		public IpAddress Gbe1Address_O
		{
			get { return (IpAddress)mGbe1Address_O.Clone(); }
			set { if (value != null) mGbe1Address_O = (IpAddress)value.Clone(); }
		}

		/// <summary>
		/// Ip address of the Gbe2 plug. This address can be an IP V4 or V6.
		/// </summary>
		public IpAddress Gbe2Address_O
		{
			get { return (IpAddress)mGbe2Address_O.Clone(); }
			set { if (value != null) mGbe2Address_O = (IpAddress)value.Clone(); }
		}

		/// <summary>
		/// Constructor for a Machine with undefined values
		/// </summary>
		public Machine()
		{
			Clear();
		}

		/// <summary>
		/// Constructor for a Machine with specific values
		/// </summary>
		/// <param name="_Id_O">Machine id</param>
		public Machine(MachineId _Id_O)
		{
			Clear();
			if (_Id_O != null)
				mId_O = (MachineId)_Id_O.Clone();
		}

		/// <summary>
		/// Clone a Machine object by creating a copy of all its members
		/// </summary>
		/// <returns>The new Machine object</returns>
		public override object Clone()
		{
			// Flags_U32 is not copied, so a clone keeps the cleared value 0.
			Machine mac = new Machine(Id_O);
			mac.MachineName_O = this.MachineName_O;
			mac.MachineType_E = this.MachineType_E;
			mac.SerialNumber_U32 = this.SerialNumber_U32;
			mac.MtpcAddress_O = this.MtpcAddress_O;
			mac.Gbe1Address_O = this.Gbe1Address_O;
			mac.Gbe2Address_O = this.Gbe2Address_O;
			return (mac);
		}

		/// <summary>
		/// Clear a Machine object by putting the object in an invalid state
		/// </summary>
		public sealed override void Clear()
		{
			base.Clear();
			mId_O                = new MachineId();
			mMachineName_O       = new Name();
			// UInt32.MaxValue marks an unset serial number; the machine type keeps whatever value
			// it already had.
			mSerialNum_U32       = UInt32.MaxValue;
			mFlags_U32           = 0;
			mMtpcAddress_O       = new IpAddress();
			mGbe1Address_O       = new IpAddress();
			mGbe2Address_O       = new IpAddress();
		}
	}
}
