/*
 * Receives callbacks from the mosaic COM event interface and turns each one into a .NET event on
 * the owning AxQUAVOVEX_MCR_Mosaic. Every sink method packs its arguments into an event object, or
 * a plain EventArgs when there are none, and hands it to a matching RaiseOn method on the parent.
 * The parent is passed as sender, so subscribers see the control rather than this sink. The two
 * methods with a ref bool read the flag back from the event object afterwards, which lets a
 * subscriber change the value returned to the caller.
 */
namespace AxBrabeNor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM reaches
    /// the object only through the event interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxQUAVOVEX_MCR_MosaicEventMulticaster : BrabeNor._DNBS_MCR_MosaicEvents
    {
        /// <summary>
        /// Target of every forwarded event; set once in the constructor, never replaced and not
        /// checked for null before use.
        /// </summary>
        private AxQUAVOVEX_MCR_Mosaic parent;

        public AxQUAVOVEX_MCR_MosaicEventMulticaster(AxQUAVOVEX_MCR_Mosaic parent)
        {
            this.parent = parent;
        }

        public virtual void Mosaic_SpeedChange(double dSpeed)
        {
            _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent e = new _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent(dSpeed);
            this.parent.RaiseOnMosaic_SpeedChange(this.parent,e);
        }

        public virtual void Mosaic_StateChange(bool bPlay)
        {
            _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent e = new _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent(bPlay);
            this.parent.RaiseOnMosaic_StateChange(this.parent,e);
        }

        public virtual void Mosaic_InvalidChannel(uint ulServerID, uint ulChannelID)
        {
            _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent e = new _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent(ulServerID,ulChannelID);
            this.parent.RaiseOnMosaic_InvalidChannel(this.parent,e);
        }

        public virtual void Mosaic_TimeCodeChanged(int stMosaicTC)
        {
            _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent e = new _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent(stMosaicTC);
            this.parent.RaiseOnMosaic_TimeCodeChanged(this.parent,e);
        }

        public virtual void Mosaic_SeekStart()
        {
            // Seek start and end carry no data, so a new plain EventArgs is passed instead of a
            // dedicated argument class.
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnMosaic_SeekStart(this.parent,e);
        }

        public virtual void Mosaic_SeekEnd()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnMosaic_SeekEnd(this.parent,e);
        }

        /// <summary>
        /// After RaiseOnEEOperationComplete returns, e.bResult is copied back, so whatever a
        /// handler stored there reaches the caller; for example, true passed in comes back false if
        /// a handler set it to false during the raise.
        /// </summary>
        public virtual void EEOperationComplete(ref bool bResult)
        {
            _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent e = new _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent(bResult);
            this.parent.RaiseOnEEOperationComplete(this.parent,e);
            bResult=e.bResult;
        }

        /// <summary>
        /// Same round trip as EEOperationComplete: the value left in e.bResult after the raise is
        /// returned through the ref parameter.
        /// </summary>
        public virtual void SetConfigComplete(ref bool bResult)
        {
            _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent e = new _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent(bResult);
            this.parent.RaiseOnSetConfigComplete(this.parent,e);
            bResult=e.bResult;
        }

        public virtual void DA_OutOfCache(uint ulServerID, uint ulChannelID, int value)
        {
            _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent e = new _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent(ulServerID,ulChannelID,value);
            this.parent.RaiseOnDA_OutOfCache(this.parent,e);
        }
    }

    /// <summary>
    /// Handler signatures for the events that carry data; each takes the sender and its matching
    /// argument class.
    /// </summary>
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler(object sender, _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler(object sender, _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler(object sender, _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler(object sender, _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler(object sender, _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler(object sender, _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent e);

    public delegate void _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler(object sender, _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent e);

    /// <summary>
    /// Holds the server and channel IDs from the invalid-channel callback, stored exactly as
    /// received.
    /// </summary>
    public class _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent
    {
        public uint ulServerID;
        public uint ulChannelID;

        public _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent(uint ulServerID, uint ulChannelID)
        {
            this.ulServerID = ulServerID;
            this.ulChannelID = ulChannelID;
        }
    }

    public class _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent
    {
        public int stMosaicTC;

        public _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent(int stMosaicTC)
        {
            this.stMosaicTC = stMosaicTC;
        }
    }

    /// <summary>
    /// bResult is a public writable field so a handler can change it; the sink copies it back into
    /// the caller's ref parameter.
    /// </summary>
    public class _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent
    {
        public bool bResult;

        public _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent(bool bResult)
        {
            this.bResult = bResult;
        }
    }

    public class _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent
    {
        public bool bResult;

        public _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent(bool bResult)
        {
            this.bResult = bResult;
        }
    }

    /// <summary>
    /// Carries the server and channel IDs plus the integer value from the DA_OutOfCache callback,
    /// stored unchanged.
    /// </summary>
    public class _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent
    {
        public uint ulServerID;
        public uint ulChannelID;
        public int value;

        public _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent(uint ulServerID, uint ulChannelID, int value)
        {
            this.ulServerID = ulServerID;
            this.ulChannelID = ulChannelID;
            this.value = value;
        }
    }
}
