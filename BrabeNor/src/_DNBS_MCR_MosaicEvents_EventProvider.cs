/*
 * Bridges COM connection-point events to .NET events. Each handler attached to a public event is
 * wrapped in its own sink helper, registered with the source's connection point through Advise,
 * and tracked by the returned cookie so a later remove can call Unadvise. The connection point is
 * looked up lazily on the first add through Init, using the container given to the constructor. It
 * is released when the last tracked helper of any event is removed, and the next add looks it up
 * again. All events share one connection point and one helper list, guarded by a lock on the
 * instance.
 */
namespace BrabeNor
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _DNBS_MCR_MosaicEvents_EventProvider : _DNBS_MCR_MosaicEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Source object viewed as a connection point container. It is set once by the constructor
        /// and read only by Init, so a null container fails only when the first handler is added.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Sink helpers for every attached handler across all events. It is null before the first
        /// add and again after the last removal, and it is created and dropped together with
        /// m_ConnectionPoint.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the event interface. Null means not connected, and every add checks
        /// it to decide whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Runs only from an add accessor, while the lock is held and m_ConnectionPoint is null. It
        /// asks the container for the connection point matching the interface ID below and starts
        /// an empty helper list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The 16 bytes form the interface ID of the outgoing interface whose connection point
            // is requested; changing them makes the lookup target a different interface.
            System.Guid tmpIID = new System.Guid(new byte[] {
                        128,
                        251,
                        58,
                        108,
                        203,
                        192,
                        109,
                        65,
                        154,
                        134,
                        231,
                        188,
                        135,
                        120,
                        165,
                        221});
            // If this lookup throws, neither field has been assigned yet, so the instance stays
            // unconnected and the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
            // A new list is made for each connection, so helpers from an earlier, released
            // connection are never mixed with new ones.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each add makes a separate COM subscription instead of combining delegates, so two
        /// attached handlers mean two Advise calls and two cookies.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler Mosaic_SpeedChange
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                // The lock covers every accessor of every event because they all read and replace
                // the same connection point and list. Without it, two first adds could both run
                // Init.
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    // One helper per handler keeps a cookie and a delegate paired, which lets
                    // remove find the exact subscription to Unadvise.
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    // Advise registers the helper as the sink and returns a cookie naming this
                    // subscription. If it throws, the helper is never added to the list, so
                    // nothing is left to clean up.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    // Only this event's delegate field is set here. A remove for another event
                    // skips this helper when its own field for that event is null.
                    tmpSinkHelper.m_Mosaic_SpeedChangeDelegate = value;
                    // Added only after Advise succeeded, so every listed helper holds a cookie
                    // from a completed Advise.
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            // Detaches one matching handler per call. It finds the first helper whose delegate for
            // this event equals the given one and unadvises its cookie. If that was the last
            // helper of any event, it also releases the connection point.
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    // A null list means nothing is attached, so removing before any add or after
                    // full teardown does nothing and raises no error. A handler that was never
                    // added simply falls through the loop.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // The count is read once before the loop. This holds because the loop
                        // breaks right after RemoveAt, so it never indexes past the shortened
                        // list.
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // The null check avoids calling Equals on a null field and skips
                            // helpers of other events. Passing a null value therefore never
                            // matches.
                            if ((tmpSinkHelper.m_Mosaic_SpeedChangeDelegate != null))
                            {
                                // Delegate equality compares target and method, so a separately
                                // created delegate over the same method and target still matches.
                                // If one handler was added twice, each call removes only the
                                // earliest of its helpers.
                                if ((tmpSinkHelper.m_Mosaic_SpeedChangeDelegate.Equals(value) == true))
                                {
                                    // The helper leaves the list before Unadvise runs. If Unadvise
                                    // throws, the helper is already out of the list and is not
                                    // tried again.
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // tmpCount is the size before removal, so 1 means the list is
                                    // now empty. With handlers A and B attached, removing A sees 2
                                    // and keeps the connection; removing B then sees 1 and tears
                                    // it down.
                                    if ((tmpCount == 1))
                                    {
                                        // Releasing the runtime callable wrapper and nulling both
                                        // fields returns the instance to its unconnected state.
                                        // The next add then runs Init and advises on a freshly
                                        // looked-up connection point.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Stops at the first match. This limits removal to one helper
                                    // and keeps the index from running on after the list shrank.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same add and remove scheme as Mosaic_SpeedChange, differing only in which delegate field
        /// of the helper is set and compared.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler Mosaic_StateChange
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    // Even when a SpeedChange handler is already attached, this advises again, so
                    // the source holds one subscription per helper.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_Mosaic_StateChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Helpers whose StateChange field is null, such as those made by other
                            // events' add accessors, are skipped. A StateChange removal therefore
                            // never unadvises a SpeedChange subscription.
                            if ((tmpSinkHelper.m_Mosaic_StateChangeDelegate != null))
                            {
                                if ((tmpSinkHelper.m_Mosaic_StateChangeDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // The count covers helpers of all events. With one SpeedChange
                                    // and one StateChange handler attached, removing the
                                    // StateChange one sees 2, so the shared connection stays open
                                    // for SpeedChange.
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Attaches and detaches Mosaic_InvalidChannel handlers through the shared connection
        /// point, with one helper and cookie per handler.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler Mosaic_InvalidChannel
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    // Init has run by this point unless it threw, in which case control never
                    // reaches this call.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_Mosaic_InvalidChannelDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_Mosaic_InvalidChannelDelegate != null))
                            {
                                if ((tmpSinkHelper.m_Mosaic_InvalidChannelDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same shared-connection subscription pattern, applied to Mosaic_TimeCodeChanged.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler Mosaic_TimeCodeChanged
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    // The cookie is whatever the source assigns. The code does not inspect it and
                    // only stores it for Unadvise.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_Mosaic_TimeCodeChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_Mosaic_TimeCodeChangedDelegate != null))
                            {
                                if ((tmpSinkHelper.m_Mosaic_TimeCodeChangedDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Whichever event removes the last remaining helper performs
                                    // the teardown, so the order in which different events are
                                    // detached does not matter.
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Mosaic_SeekStart handlers follow the same lazy connect, per-handler Advise and release
        /// on last removal.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_SeekStartEventHandler Mosaic_SeekStart
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    // After this add, the list length equals the number of subscriptions this
                    // instance holds across all events.
                    tmpSinkHelper.m_Mosaic_SeekStartDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_Mosaic_SeekStartDelegate != null))
                            {
                                if ((tmpSinkHelper.m_Mosaic_SeekStartDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    // Unadvise uses the cookie saved at add time. It ends exactly
                                    // this handler's subscription and leaves the others on the
                                    // same connection point in place.
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Mosaic_SeekEnd uses the same scheme. Attaching a handler to it alone is enough to open
        /// the shared connection.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_SeekEndEventHandler Mosaic_SeekEnd
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_Mosaic_SeekEndDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_Mosaic_SeekEndDelegate != null))
                            {
                                if ((tmpSinkHelper.m_Mosaic_SeekEndDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// EEOperationComplete handlers share the connection point with the events above, because
        /// all of them go through the single interface ID used in Init.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler EEOperationComplete
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_EEOperationCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_EEOperationCompleteDelegate != null))
                            {
                                if ((tmpSinkHelper.m_EEOperationCompleteDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // The connection point is released only after the last
                                    // Unadvise, so no subscription from this instance remains on
                                    // it when the wrapper is released.
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// SetConfigComplete follows the same pattern. Its helpers also count toward the
        /// last-removal check that releases the shared connection.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler SetConfigComplete
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_SetConfigCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_SetConfigCompleteDelegate != null))
                            {
                                if ((tmpSinkHelper.m_SetConfigCompleteDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// DA_OutOfCache behaves like the other events: lazy Init on first add and one helper per
        /// handler.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler DA_OutOfCache
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                int tmpCookie;
                lock(this)
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    tmpSinkHelper = new _DNBS_MCR_MosaicEvents_SinkHelper();
                    tmpCookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_DA_OutOfCacheDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove
            {
                int tmpCount;
                int tmpIndex;
                _DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper;
                lock(this)
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        tmpCount = this.m_aEventSinkHelpers.Count;
                        for (tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                        {
                            tmpSinkHelper = ((_DNBS_MCR_MosaicEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if ((tmpSinkHelper.m_DA_OutOfCacheDelegate != null))
                            {
                                // Matching here looks only at the DA_OutOfCache field, so handlers
                                // of other events attached with the same delegate object are never
                                // removed by this accessor.
                                if ((tmpSinkHelper.m_DA_OutOfCacheDelegate.Equals(value) == true))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    if ((tmpCount == 1))
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Stores the source object for later use. No connection is made here, so constructing a
        /// provider has no COM side effects until a handler is attached.
        /// </summary>
        public _DNBS_MCR_MosaicEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not support the container
            // interface. A null container passes here and fails only later, in Init.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Releases through ReleaseConnectionPoint and then tells the runtime not to run this
        /// instance's finalizer.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseConnectionPoint();
            // Suppression comes after the release call, so if ReleaseConnectionPoint throws,
            // finalization is still left enabled.
            System.GC.SuppressFinalize(this);
        }
    }
}
