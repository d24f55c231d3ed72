/*
 * Receives the nine _DNBS_MCR_MosaicEvents callbacks and forwards each one to the matching public
 * delegate field, so a caller hooks an event by assigning a delegate. Each method checks only its
 * own field and does nothing when that field is null, so unassigned events are dropped. The class
 * is sealed, hidden in the type library and exposes no class interface, so COM clients see only
 * the event interface it implements.
 */
namespace BrabeNor
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DNBS_MCR_MosaicEvents_SinkHelper : _DNBS_MCR_MosaicEvents
    {
        /// <summary>
        /// One public delegate field per event. Assigning null stops forwarding for that event, and
        /// each field holds one delegate value, which may be multicast.
        /// </summary>
        public _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler m_Mosaic_SpeedChangeDelegate;
        public _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler m_Mosaic_StateChangeDelegate;
        public _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler m_Mosaic_InvalidChannelDelegate;
        public _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler m_Mosaic_TimeCodeChangedDelegate;
        public _DNBS_MCR_MosaicEvents_Mosaic_SeekStartEventHandler m_Mosaic_SeekStartDelegate;
        public _DNBS_MCR_MosaicEvents_Mosaic_SeekEndEventHandler m_Mosaic_SeekEndDelegate;
        public _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler m_EEOperationCompleteDelegate;
        public _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler m_SetConfigCompleteDelegate;
        public _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler m_DA_OutOfCacheDelegate;
        /// <summary>
        /// Starts at zero, and no method here reads or changes it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. All delegates start null, so
        /// every event is ignored until a handler is assigned.
        /// </summary>
        internal _DNBS_MCR_MosaicEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_Mosaic_SpeedChangeDelegate = null;
            this.m_Mosaic_StateChangeDelegate = null;
            this.m_Mosaic_InvalidChannelDelegate = null;
            this.m_Mosaic_TimeCodeChangedDelegate = null;
            this.m_Mosaic_SeekStartDelegate = null;
            this.m_Mosaic_SeekEndDelegate = null;
            this.m_EEOperationCompleteDelegate = null;
            this.m_SetConfigCompleteDelegate = null;
            this.m_DA_OutOfCacheDelegate = null;
        }

        public void Mosaic_SpeedChange(double speed)
        {
            if (this.m_Mosaic_SpeedChangeDelegate != null)
            {
                this.m_Mosaic_SpeedChangeDelegate(speed);
            }
        }

        public void Mosaic_StateChange(bool state)
        {
            if (this.m_Mosaic_StateChangeDelegate != null)
            {
                this.m_Mosaic_StateChangeDelegate(state);
            }
        }

        public void Mosaic_InvalidChannel(uint channel, uint code)
        {
            if (this.m_Mosaic_InvalidChannelDelegate != null)
            {
                this.m_Mosaic_InvalidChannelDelegate(channel, code);
            }
        }

        public void Mosaic_TimeCodeChanged(int timeCode)
        {
            if (this.m_Mosaic_TimeCodeChangedDelegate != null)
            {
                this.m_Mosaic_TimeCodeChangedDelegate(timeCode);
            }
        }

        /// <summary>
        /// SeekStart and SeekEnd carry no arguments, so a handler learns only that the event
        /// occurred.
        /// </summary>
        public void Mosaic_SeekStart()
        {
            if (this.m_Mosaic_SeekStartDelegate != null)
            {
                this.m_Mosaic_SeekStartDelegate();
            }
        }

        public void Mosaic_SeekEnd()
        {
            if (this.m_Mosaic_SeekEndDelegate != null)
            {
                this.m_Mosaic_SeekEndDelegate();
            }
        }

        /// <summary>
        /// success is passed by reference, so a handler that assigns it changes the value seen by
        /// whoever raised the event. With no handler, it stays unchanged.
        /// </summary>
        public void EEOperationComplete(ref bool success)
        {
            if (this.m_EEOperationCompleteDelegate != null)
            {
                this.m_EEOperationCompleteDelegate(ref success);
            }
        }

        /// <summary>
        /// Follows the same by-reference rule as EEOperationComplete.
        /// </summary>
        public void SetConfigComplete(ref bool success)
        {
            if (this.m_SetConfigCompleteDelegate != null)
            {
                this.m_SetConfigCompleteDelegate(ref success);
            }
        }

        /// <summary>
        /// The three arguments pass through unchanged, and with no handler the notification is
        /// dropped.
        /// </summary>
        public void DA_OutOfCache(uint channel, uint index, int value)
        {
            if (this.m_DA_OutOfCacheDelegate != null)
            {
                this.m_DA_OutOfCacheDelegate(channel, index, value);
            }
        }
    }
}
