/*
 * Hosts a COM ActiveX layout control in Windows Forms through AxHost and forwards each public
 * method to the control's interface once AttachInterfaces has obtained it; before that, every
 * method throws InvalidActiveXStateException. Events go the other way: the control calls the
 * multicaster through a connection point, and the multicaster wraps the arguments and calls the
 * host's internal Raise methods, which invoke the subscribers. CreateSink connects to the object
 * held in ocx, so it only works after AttachInterfaces has set it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using EvleLor;

namespace AxEvleLor
{
	[DefaultEvent("LayOut_CB_DragResult")]
	[DesignTimeVisible(true)]
	[ClsidAttribute("{f8914397-a2da-4124-8fa9-c7796a48ca31}")]
	public class AxQUAVOVEX_MCR_LayOut : AxHost
	{
		/// <summary>
		/// Stays null until AttachInterfaces casts the hosted object successfully; each forwarding
		/// method checks it.
		/// </summary>
		private _DNBS_MCR_LayOut ocx = null;
		private AxQUAVOVEX_MCR_LayOutEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Kept so DetachSink can disconnect the event sink; it stays null if CreateSink failed.
		/// </summary>
		private ConnectionPointCookie cookie = null;
		/// <summary>
		/// Backing delegates for the explicit event accessors below; they are invoked only from the
		/// Raise methods.
		/// </summary>
		private _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEventHandler dragResultHandler;
		private EventHandler dbClickHandler;
		public event _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEventHandler LayOut_CB_DragResult
		{
			add { dragResultHandler += value; }
			remove { dragResultHandler -= value; }
		}
		public event EventHandler LayOut_CB_DBClick
		{
			add { dbClickHandler += value; }
			remove { dbClickHandler -= value; }
		}
		/// <summary>
		/// The CLSID passed to the base matches the ClsidAttribute. Registering AboutBox lets
		/// AxHost show the control's about box.
		/// </summary>
		public AxQUAVOVEX_MCR_LayOut()
			: base("f8914397-a2da-4124-8fa9-c7796a48ca31")
		{
			SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
		}
		public virtual void AboutBox()
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("AboutBox", ActiveXInvokeKind.MethodInvoke);
			ocx.AboutBox();
		}
		public virtual void ShowPage(uint ulPageNumber)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("ShowPage", ActiveXInvokeKind.MethodInvoke);
			ocx.ShowPage(ulPageNumber);
		}
		public virtual void SetPageMode(uint ulPageNb, uint ulRowNb, uint ulColumNb)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("SetPageMode", ActiveXInvokeKind.MethodInvoke);
			ocx.SetPageMode(ulPageNb, ulRowNb, ulColumNb);
		}
		/// <summary>
		/// Both arguments are passed by ref, so the control can write new values back into the
		/// caller's variables.
		/// </summary>
		public virtual void GetConfiguration(ref object pLayoutArray, ref object pLayoutPages)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("GetConfiguration", ActiveXInvokeKind.MethodInvoke);
			ocx.GetConfiguration(ref pLayoutArray, ref pLayoutPages);
		}
		public virtual void SetConfiguration(ref object pLayoutArray, ref object pLayoutPages)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("SetConfiguration", ActiveXInvokeKind.MethodInvoke);
			ocx.SetConfiguration(ref pLayoutArray, ref pLayoutPages);
		}
		public virtual void SetToResetMode()
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("SetToResetMode", ActiveXInvokeKind.MethodInvoke);
			ocx.SetToResetMode();
		}
		public virtual void SetWindowMode(uint ulPageNb, uint ulRowNb, uint ulColumNb, ref object pMosaicIndexArray)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("SetWindowMode", ActiveXInvokeKind.MethodInvoke);
			ocx.SetWindowMode(ulPageNb, ulRowNb, ulColumNb, ref pMosaicIndexArray);
		}
		public virtual void ChangeServerName(uint dwServerID, string strServerNewName)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("ChangeServerName", ActiveXInvokeKind.MethodInvoke);
			ocx.ChangeServerName(dwServerID, strServerNewName);
		}
		/// <summary>
		/// Returns the control's int result unchanged.
		/// </summary>
		public virtual int ChangeChannelName(uint dwServerID, uint dwChannelID, string strServerNewName)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("ChangeChannelName", ActiveXInvokeKind.MethodInvoke);
			int ret = ocx.ChangeChannelName(dwServerID, dwChannelID, strServerNewName);
			return ret;
		}
		public virtual void ReceiveKeyboardMsg(int bDown)
		{
			if (ocx == null)
				throw new InvalidActiveXStateException("ReceiveKeyboardMsg", ActiveXInvokeKind.MethodInvoke);
			ocx.ReceiveKeyboardMsg(bDown);
		}
		/// <summary>
		/// Connects the multicaster to the control's event interface. If this throws, including
		/// when ocx is still null, the error is swallowed and no events are raised.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxQUAVOVEX_MCR_LayOutEventMulticaster(this);
				cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(_DNBS_MCR_LayOutEvents));
			} 
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// If CreateSink failed, cookie is null here, and the resulting exception is caught.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect();
			} 
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// A failed cast leaves ocx null, so later method calls throw InvalidActiveXStateException
		/// rather than failing here.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				ocx = (_DNBS_MCR_LayOut) GetOcx();
			} 
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The delegate is null when nobody has subscribed, hence the check.
		/// </summary>
		internal void RaiseOnLayOut_CB_DragResult(object sender, _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent e)
		{
			if (dragResultHandler != null)
				dragResultHandler(sender, e);
		}

		internal void RaiseOnLayOut_CB_DBClick(object sender, EventArgs e)
		{
			if (dbClickHandler != null)
				dbClickHandler(sender, e);
		}
	}

	/// <summary>
	/// A plain argument holder with public fields. It does not derive from EventArgs, and the
	/// matching delegate is declared at the end.
	/// </summary>
	public class _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent
	{
		public uint ulServerID;
		public uint ulChannelID;
		public uint ulResult;
		public _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent(uint ulServerID, uint ulChannelID, uint ulResult)
		{
			this.ulServerID = ulServerID;
			this.ulChannelID = ulChannelID;
			this.ulResult = ulResult;
		}
	}

	/// <summary>
	/// ClassInterfaceType.None means COM sees only the implemented event interface on this sink.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxQUAVOVEX_MCR_LayOutEventMulticaster : _DNBS_MCR_LayOutEvents
	{
		private AxQUAVOVEX_MCR_LayOut parent;

		public AxQUAVOVEX_MCR_LayOutEventMulticaster(AxQUAVOVEX_MCR_LayOut parent)
		{
			this.parent = parent;
		}

		public virtual void LayOut_CB_DragResult(uint ulServerID, uint ulChannelID, uint ulResult)
		{
			_DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent e = new _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent(ulServerID, ulChannelID, ulResult);
			// The host is passed as sender, so subscribers see the Windows Forms control rather
			// than this sink.
			parent.RaiseOnLayOut_CB_DragResult(parent, e);
		}

		public virtual void LayOut_CB_DBClick()
		{
			EventArgs e = new EventArgs();
			// The control supplies no data for a double click, so an empty EventArgs is sent.
			parent.RaiseOnLayOut_CB_DBClick(parent, e);
		}
	}

	public delegate void _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEventHandler(object sender, _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEvent e);
}
