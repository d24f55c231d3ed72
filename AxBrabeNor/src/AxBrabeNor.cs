/*
 * Wraps a COM/ActiveX control, identified by a fixed CLSID, as a Windows Forms control built on
 * AxHost, and exposes its methods and events to .NET code. AttachInterfaces stores the control's
 * COM interface in the ocx field, and every public method checks that field before forwarding the
 * call with its arguments unchanged. CreateSink registers a sink object on the control's event
 * connection point and keeps the ConnectionPointCookie so that DetachSink can disconnect it. Event
 * handlers live in private delegate fields that are changed through lock-free compare-and-swap
 * loops, and internal RaiseOn methods invoke them. Two small classes at the end carry the argument
 * values for the speed-change and state-change events.
 */
namespace AxBrabeNor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// AxHost uses this CLSID to find the control's COM class; it must match the GUID string passed
    /// to the base constructor below, or the two would name different components.
    /// </summary>
    [AxHost.ClsidAttribute("{6d07a95e-c8eb-4aeb-8db3-6be5848aaa12}")]
    [DesignTimeVisibleAttribute(true)]
    public class AxQUAVOVEX_MCR_Mosaic : AxHost
    {
        
        /// <summary>
        /// COM interface of the hosted control, set only by AttachInterfaces; while it is null,
        /// every public method throws InvalidActiveXStateException instead of calling into the
        /// control.
        /// </summary>
        private BrabeNor._DNBS_MCR_Mosaic ocx;
        
        /// <summary>
        /// Sink object created in CreateSink and handed to the connection point; this field keeps
        /// it reachable for as long as the connection lasts.
        /// </summary>
        private AxQUAVOVEX_MCR_MosaicEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection handle returned when the sink is registered; DetachSink needs it to
        /// disconnect, and it stays null if registration failed.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Backing delegate for the Mosaic_SpeedChange event; null means no handler is attached,
        /// and each change replaces the whole delegate through Interlocked.CompareExchange.
        /// </summary>
        private _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler Mosaic_SpeedChangeEvent;
        
        private _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler Mosaic_StateChangeEvent;
        
        private _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler Mosaic_InvalidChannelEvent;
        
        private _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler Mosaic_TimeCodeChangedEvent;
        
        /// <summary>
        /// The seek start and seek end events use the plain EventHandler type, so their handlers
        /// receive an EventArgs value and no control-specific data.
        /// </summary>
        private EventHandler Mosaic_SeekStartEvent;
        
        private EventHandler Mosaic_SeekEndEvent;
        
        private _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler EEOperationCompleteEvent;
        
        private _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler SetConfigCompleteEvent;
        
        private _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler DA_OutOfCacheEvent;

        /// <summary>
        /// The base constructor receives the same CLSID string as the class attribute, so AxHost
        /// creates that COM class when the control's handle is built.
        /// </summary>
        public AxQUAVOVEX_MCR_Mosaic() : 
                base("6d07a95e-c8eb-4aeb-8db3-6be5848aaa12")
        {
            // Routes AxHost's About-box request to the AboutBox method below, which forwards it to
            // the control and throws if no interface is attached yet.
            SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
        }

        /// <summary>
        /// Handlers are added and removed lock-free, so subscribing from several threads at once
        /// cannot lose a handler.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler Mosaic_SpeedChange
        {
            add
            {
                _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp0;
                // Reads the current list once; tmp1 then always holds the value that
                // CompareExchange last found in the field.
                _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp1 = this.Mosaic_SpeedChangeEvent;
                do
                {
                    tmp0 = tmp1;
                    // Delegate.Combine builds a new invocation list and leaves the old one
                    // unchanged; with tmp0 null the result is just value, and adding the same
                    // handler twice lists it twice.
                    _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp2 = ((_DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler)(Delegate.Combine(tmp0, value)));
                    // Stores tmp2 only if the field still equals tmp0 and returns what the field
                    // held. For example, if another thread added handler B after the read, the
                    // call returns that newer list, tmp1 differs from tmp0, and the loop combines
                    // again on top of B.
                    tmp1 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SpeedChangeEvent, tmp2, tmp0);
                }
                while ((object)(tmp1) != (object)(tmp0));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp3;
                _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp4 = this.Mosaic_SpeedChangeEvent;
                do
                {
                    tmp3 = tmp4;
                    // Delegate.Remove returns the list without the last occurrence of value; if
                    // value is not in the list, the same list comes back and the exchange leaves
                    // the field as it was.
                    _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler tmp5 = ((_DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler)(Delegate.Remove(tmp3, value)));
                    // The same retry rule as in add applies: the loop repeats until no other
                    // thread has changed the field between the read and the exchange.
                    tmp4 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SpeedChangeEvent, tmp5, tmp3);
                }
                while ((object)(tmp4) != (object)(tmp3));
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as Mosaic_SpeedChange, here applied to the state-change
        /// delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler Mosaic_StateChange
        {
            add
            {
                _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp6;
                _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp7 = this.Mosaic_StateChangeEvent;
                do
                {
                    tmp6 = tmp7;
                    _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp8 = ((_DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler)(Delegate.Combine(tmp6, value)));
                    tmp7 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_StateChangeEvent, tmp8, tmp6);
                }
                while ((object)(tmp7) != (object)(tmp6));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp9;
                _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp10 = this.Mosaic_StateChangeEvent;
                do
                {
                    tmp9 = tmp10;
                    _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler tmp11 = ((_DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler)(Delegate.Remove(tmp9, value)));
                    tmp10 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_StateChangeEvent, tmp11, tmp9);
                }
                while ((object)(tmp10) != (object)(tmp9));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the invalid-channel delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler Mosaic_InvalidChannel
        {
            add
            {
                _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp12;
                _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp13 = this.Mosaic_InvalidChannelEvent;
                do
                {
                    tmp12 = tmp13;
                    _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp14 = ((_DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler)(Delegate.Combine(tmp12, value)));
                    tmp13 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_InvalidChannelEvent, tmp14, tmp12);
                }
                while ((object)(tmp13) != (object)(tmp12));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp15;
                _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp16 = this.Mosaic_InvalidChannelEvent;
                do
                {
                    tmp15 = tmp16;
                    _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler tmp17 = ((_DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler)(Delegate.Remove(tmp15, value)));
                    tmp16 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_InvalidChannelEvent, tmp17, tmp15);
                }
                while ((object)(tmp16) != (object)(tmp15));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the time-code-changed delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler Mosaic_TimeCodeChanged
        {
            add
            {
                _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp18;
                _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp19 = this.Mosaic_TimeCodeChangedEvent;
                do
                {
                    tmp18 = tmp19;
                    _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp20 = ((_DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler)(Delegate.Combine(tmp18, value)));
                    tmp19 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_TimeCodeChangedEvent, tmp20, tmp18);
                }
                while ((object)(tmp19) != (object)(tmp18));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp21;
                _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp22 = this.Mosaic_TimeCodeChangedEvent;
                do
                {
                    tmp21 = tmp22;
                    _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler tmp23 = ((_DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler)(Delegate.Remove(tmp21, value)));
                    tmp22 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_TimeCodeChangedEvent, tmp23, tmp21);
                }
                while ((object)(tmp22) != (object)(tmp21));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the plain EventHandler field for seek
        /// start.
        /// </summary>
        public event EventHandler Mosaic_SeekStart
        {
            add
            {
                EventHandler tmp24;
                EventHandler tmp25 = this.Mosaic_SeekStartEvent;
                do
                {
                    tmp24 = tmp25;
                    EventHandler tmp26 = ((EventHandler)(Delegate.Combine(tmp24, value)));
                    tmp25 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SeekStartEvent, tmp26, tmp24);
                }
                while ((object)(tmp25) != (object)(tmp24));
            }
            remove
            {
                EventHandler tmp27;
                EventHandler tmp28 = this.Mosaic_SeekStartEvent;
                do
                {
                    tmp27 = tmp28;
                    EventHandler tmp29 = ((EventHandler)(Delegate.Remove(tmp27, value)));
                    tmp28 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SeekStartEvent, tmp29, tmp27);
                }
                while ((object)(tmp28) != (object)(tmp27));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the plain EventHandler field for seek end.
        /// </summary>
        public event EventHandler Mosaic_SeekEnd
        {
            add
            {
                EventHandler tmp30;
                EventHandler tmp31 = this.Mosaic_SeekEndEvent;
                do
                {
                    tmp30 = tmp31;
                    EventHandler tmp32 = ((EventHandler)(Delegate.Combine(tmp30, value)));
                    tmp31 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SeekEndEvent, tmp32, tmp30);
                }
                while ((object)(tmp31) != (object)(tmp30));
            }
            remove
            {
                EventHandler tmp33;
                EventHandler tmp34 = this.Mosaic_SeekEndEvent;
                do
                {
                    tmp33 = tmp34;
                    EventHandler tmp35 = ((EventHandler)(Delegate.Remove(tmp33, value)));
                    tmp34 = System.Threading.Interlocked.CompareExchange(ref this.Mosaic_SeekEndEvent, tmp35, tmp33);
                }
                while ((object)(tmp34) != (object)(tmp33));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the EEOperationComplete delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler EEOperationComplete
        {
            add
            {
                _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp36;
                _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp37 = this.EEOperationCompleteEvent;
                do
                {
                    tmp36 = tmp37;
                    _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp38 = ((_DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler)(Delegate.Combine(tmp36, value)));
                    tmp37 = System.Threading.Interlocked.CompareExchange(ref this.EEOperationCompleteEvent, tmp38, tmp36);
                }
                while ((object)(tmp37) != (object)(tmp36));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp39;
                _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp40 = this.EEOperationCompleteEvent;
                do
                {
                    tmp39 = tmp40;
                    _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler tmp41 = ((_DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler)(Delegate.Remove(tmp39, value)));
                    tmp40 = System.Threading.Interlocked.CompareExchange(ref this.EEOperationCompleteEvent, tmp41, tmp39);
                }
                while ((object)(tmp40) != (object)(tmp39));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the SetConfigComplete delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler SetConfigComplete
        {
            add
            {
                _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp42;
                _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp43 = this.SetConfigCompleteEvent;
                do
                {
                    tmp42 = tmp43;
                    _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp44 = ((_DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler)(Delegate.Combine(tmp42, value)));
                    tmp43 = System.Threading.Interlocked.CompareExchange(ref this.SetConfigCompleteEvent, tmp44, tmp42);
                }
                while ((object)(tmp43) != (object)(tmp42));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp45;
                _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp46 = this.SetConfigCompleteEvent;
                do
                {
                    tmp45 = tmp46;
                    _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler tmp47 = ((_DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler)(Delegate.Remove(tmp45, value)));
                    tmp46 = System.Threading.Interlocked.CompareExchange(ref this.SetConfigCompleteEvent, tmp47, tmp45);
                }
                while ((object)(tmp46) != (object)(tmp45));
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the DA_OutOfCache delegate field.
        /// </summary>
        public event _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler DA_OutOfCache
        {
            add
            {
                _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp48;
                _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp49 = this.DA_OutOfCacheEvent;
                do
                {
                    tmp48 = tmp49;
                    _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp50 = ((_DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler)(Delegate.Combine(tmp48, value)));
                    tmp49 = System.Threading.Interlocked.CompareExchange(ref this.DA_OutOfCacheEvent, tmp50, tmp48);
                }
                while ((object)(tmp49) != (object)(tmp48));
            }
            remove
            {
                _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp51;
                _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp52 = this.DA_OutOfCacheEvent;
                do
                {
                    tmp51 = tmp52;
                    _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler tmp53 = ((_DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler)(Delegate.Remove(tmp51, value)));
                    tmp52 = System.Threading.Interlocked.CompareExchange(ref this.DA_OutOfCacheEvent, tmp53, tmp51);
                }
                while ((object)(tmp52) != (object)(tmp51));
            }
        }

        /// <summary>
        /// Virtual so that a subclass can replace the dialog; the constructor registers this method
        /// as AxHost's About-box handler.
        /// </summary>
        public virtual void AboutBox()
        {
            // This guard opens every forwarding method: with no interface attached, the call fails
            // with an AxHost exception that names the member, instead of a NullReferenceException.
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AboutBox();
        }

        /// <summary>
        /// Passes the page number to the control as given; no range check happens on this side.
        /// </summary>
        public virtual void ShowPage(uint ulPageNumber)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowPage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ShowPage(ulPageNumber);
        }

        /// <summary>
        /// Both arguments are passed by reference, so any value the control writes into them
        /// replaces the caller's objects after the call.
        /// </summary>
        public virtual void SetConfiguration(ref object pLayoutArray, ref object pLayoutPages)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetConfiguration", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetConfiguration(ref pLayoutArray, ref pLayoutPages);
        }

        /// <summary>
        /// Returns whatever state code the control reports, unchanged.
        /// </summary>
        public virtual uint GetCurrentState()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCurrentState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint retVal = ocx.GetCurrentState();
            return retVal;
        }

        /// <summary>
        /// The time-code object is passed by reference, so the control may replace it; the bool
        /// result comes straight from the control.
        /// </summary>
        public virtual bool GoToTimeCode(ref object pMosaicTC)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GoToTimeCode", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.GoToTimeCode(ref pMosaicTC);
            return retVal;
        }

        /// <summary>
        /// The rate is forwarded without validation; the control decides whether to accept it and
        /// reports that through the returned bool.
        /// </summary>
        public virtual bool SetRate(double dRate)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetRate", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.SetRate(dRate);
            return retVal;
        }

        /// <summary>
        /// PreviousFrame, NextFrame, Play, Pause and Stop all take no arguments and return the
        /// control's bool result without interpreting it.
        /// </summary>
        public virtual bool PreviousFrame()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PreviousFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.PreviousFrame();
            return retVal;
        }

        public virtual bool NextFrame()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("NextFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.NextFrame();
            return retVal;
        }

        public virtual bool Play()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Play", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.Play();
            return retVal;
        }

        public virtual bool Pause()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.Pause();
            return retVal;
        }

        /// <summary>
        /// The result is returned through the ref parameter, so callers read pMosaicTC after the
        /// call instead of using a return value.
        /// </summary>
        public virtual void GetTimeCode(ref object pMosaicTC)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetTimeCode", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetTimeCode(ref pMosaicTC);
        }

        /// <summary>
        /// Forwards without arguments and returns the control's bool result unchanged.
        /// </summary>
        public virtual bool SetMosaicToE2E()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetMosaicToE2E", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.SetMosaicToE2E();
            return retVal;
        }

        public virtual bool Stop()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Stop", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.Stop();
            return retVal;
        }

        /// <summary>
        /// The indices are forwarded as given, and stTimeCode is passed by reference so that the
        /// control may update it.
        /// </summary>
        public virtual void AddMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, uint ulSBIndex, ref object stTimeCode)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AddMosaicSBIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AddMosaicSBIndex(ulPageIndex, ulMosaicIndex, ulSBIndex, ref stTimeCode);
        }

        /// <summary>
        /// Takes the page and mosaic indices and no SB index, unlike AddMosaicSBIndex; the time
        /// code is passed by reference here as well.
        /// </summary>
        public virtual void RemoveMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, ref object stTimeCode)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RemoveMosaicSBIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.RemoveMosaicSBIndex(ulPageIndex, ulMosaicIndex, ref stTimeCode);
        }

        public virtual void ClearAllSBIndex()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearAllSBIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ClearAllSBIndex();
        }

        /// <summary>
        /// The value the control returns is passed straight back as a double.
        /// </summary>
        public virtual double GetRate()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetRate", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(ocx.GetRate()));
            return retVal;
        }

        /// <summary>
        /// The direction code is forwarded as a raw unsigned value with no check on this side.
        /// </summary>
        public virtual void BrowsingMosaic(uint ulDirection)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("BrowsingMosaic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BrowsingMosaic(ulDirection);
        }

        public virtual void SelectMosaic()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SelectMosaic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SelectMosaic();
        }

        /// <summary>
        /// The input clip info and the output key frame both go by reference; the key frame comes
        /// back through the second argument, and the bool reports the call's result.
        /// </summary>
        public virtual bool GetKeyFrame(ref object pvarInClipInfo, ref object pvarOutKeyFrame)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetKeyFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.GetKeyFrame(ref pvarInClipInfo, ref pvarOutKeyFrame);
            return retVal;
        }

        /// <summary>
        /// The time-code text comes back through the ref string, separately from the bool result.
        /// </summary>
        public virtual bool GetEETimeCode(ref string pEETimeCode)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetEETimeCode", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.GetEETimeCode(ref pEETimeCode);
            return retVal;
        }

        public virtual void Seek(float fSeekValue)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Seek", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Seek(fSeekValue);
        }

        /// <summary>
        /// The control fills both the array object and the count through the ref parameters;
        /// callers should use the returned count instead of assuming the array's size.
        /// </summary>
        public virtual void GetSelectedMosaics(ref object pMosaicArray, ref uint pnMosaicCount)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSelectedMosaics", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetSelectedMosaics(ref pMosaicArray, ref pnMosaicCount);
        }

        /// <summary>
        /// AddBoarderToAllMosaics and DeleteAllMosaicsBoarder forward to the control with no
        /// arguments; the member names keep the control's own spelling and must stay as they are to
        /// match its interface.
        /// </summary>
        public virtual void AddBoarderToAllMosaics()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AddBoarderToAllMosaics", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AddBoarderToAllMosaics();
        }

        public virtual void DeleteAllMosaicsBoarder()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DeleteAllMosaicsBoarder", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteAllMosaicsBoarder();
        }

        /// <summary>
        /// Applies to one mosaic, addressed by page index and mosaic index.
        /// </summary>
        public virtual void AddBoarderToMosaic(uint ulPageIndex, uint ulMosaicIndex)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AddBoarderToMosaic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AddBoarderToMosaic(ulPageIndex, ulMosaicIndex);
        }

        /// <summary>
        /// The server ID and the new name are forwarded unchanged.
        /// </summary>
        public virtual void ChangeServerName(uint dwServerID, string strServerNewName)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ChangeServerName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ChangeServerName(dwServerID, strServerNewName);
        }

        /// <summary>
        /// Gives two results: the returned bool comes from the call itself, and the all-selected
        /// answer comes back through pAllSelected.
        /// </summary>
        public virtual bool CheckAllMosaicAreSelected(ref bool pAllSelected)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CheckAllMosaicAreSelected", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.CheckAllMosaicAreSelected(ref pAllSelected);
            return retVal;
        }

        /// <summary>
        /// The index and the color value are forwarded as raw unsigned values; SetBorderColorEx
        /// below also takes a page number.
        /// </summary>
        public virtual void SetBorderColor(uint m_dwIndex, uint m_dwBorderColor)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetBorderColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetBorderColor(m_dwIndex, m_dwBorderColor);
        }

        public virtual void ClearBorderColor()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearBorderColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ClearBorderColor();
        }

        /// <summary>
        /// Takes a server ID and a channel ID along with the new name; the string parameter keeps
        /// the control's own name.
        /// </summary>
        public virtual void ChangeChannelName(uint dwServerID, uint dwChannelID, string strServerNewName)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ChangeChannelName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ChangeChannelName(dwServerID, dwChannelID, strServerNewName);
        }

        public virtual void SetBorderColorEx(uint m_dwPage, uint m_dwIndex, uint m_dwBorderColor)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetBorderColorEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetBorderColorEx(m_dwPage, m_dwIndex, m_dwBorderColor);
        }

        /// <summary>
        /// The handle map is passed by reference, so the control can change it during the call.
        /// </summary>
        public virtual bool ChangeHandle(ref object pHandleMap)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ChangeHandle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.ChangeHandle(ref pHandleMap);
            return retVal;
        }

        public virtual bool GetCertainFrame(ref object pMosaicTC)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCertainFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.GetCertainFrame(ref pMosaicTC);
            return retVal;
        }

        /// <summary>
        /// Forwards a single handle value and returns the control's bool result.
        /// </summary>
        public virtual bool RemoveHandle(uint m_dwHandle)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RemoveHandle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.RemoveHandle(m_dwHandle);
            return retVal;
        }

        /// <summary>
        /// The type code is forwarded unchanged, and the control's answer is returned.
        /// </summary>
        public virtual bool SelectDA(uint m_type)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SelectDA", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = ocx.SelectDA(m_type);
            return retVal;
        }

        /// <summary>
        /// The state is returned only through the ref parameter.
        /// </summary>
        public virtual void GetDAState(ref object pvarOutDAState)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetDAState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetDAState(ref pvarOutDAState);
        }

        public virtual void ResetDAStateHistory()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ResetDAStateHistory", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ResetDAStateHistory();
        }

        /// <summary>
        /// The recorder state object is passed by reference to the control.
        /// </summary>
        public virtual void RecorderStateChanged(ref object pRecorderState)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RecorderStateChanged", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.RecorderStateChanged(ref pRecorderState);
        }

        /// <summary>
        /// Unlike most IDs in this class, the channel ID is a signed int here and in
        /// ServerDisconnected.
        /// </summary>
        public virtual void CloseChannel(uint dwServerID, int channelID)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CloseChannel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.CloseChannel(dwServerID, channelID);
        }

        public virtual void ServerDisconnected(uint dwServerID, int channelID, int value)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ServerDisconnected", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ServerDisconnected(dwServerID, channelID, value);
        }

        /// <summary>
        /// Called by AxHost to connect events. It uses the ocx field, so it depends on
        /// AttachInterfaces having already stored the interface.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxQUAVOVEX_MCR_MosaicEventMulticaster(this);
                // Registers the sink on the control's connection point for the event interface
                // named in the typeof; any failure is swallowed, which leaves the cookie null and
                // means no control events reach this wrapper.
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(BrabeNor._DNBS_MCR_MosaicEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called by AxHost to disconnect events. If CreateSink failed, the cookie is null and the
        /// resulting exception is caught here.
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
        /// Called by AxHost once the COM object exists, to fetch its interface for the method
        /// wrappers.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If the cast fails, the exception is swallowed and ocx stays null, so every
                // forwarding method then throws InvalidActiveXStateException.
                ocx = ((BrabeNor._DNBS_MCR_Mosaic)(GetOcx()));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This class never calls the RaiseOn methods itself; they are internal, so other code in
        /// this assembly fires the events through them. With no handler attached, the call does
        /// nothing.
        /// </summary>
        internal void RaiseOnMosaic_SpeedChange(object sender, _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent e)
        {
            if ((this.Mosaic_SpeedChangeEvent != null))
            {
                this.Mosaic_SpeedChangeEvent(sender, e);
            }
        }

        internal void RaiseOnMosaic_StateChange(object sender, _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent e)
        {
            if ((this.Mosaic_StateChangeEvent != null))
            {
                this.Mosaic_StateChangeEvent(sender, e);
            }
        }

        internal void RaiseOnMosaic_InvalidChannel(object sender, _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEvent e)
        {
            if ((this.Mosaic_InvalidChannelEvent != null))
            {
                this.Mosaic_InvalidChannelEvent(sender, e);
            }
        }

        internal void RaiseOnMosaic_TimeCodeChanged(object sender, _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEvent e)
        {
            if ((this.Mosaic_TimeCodeChangedEvent != null))
            {
                this.Mosaic_TimeCodeChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Invokes the seek start handlers only when at least one is attached.
        /// </summary>
        internal void RaiseOnMosaic_SeekStart(object sender, EventArgs e)
        {
            if ((this.Mosaic_SeekStartEvent != null))
            {
                this.Mosaic_SeekStartEvent(sender, e);
            }
        }

        internal void RaiseOnMosaic_SeekEnd(object sender, EventArgs e)
        {
            if ((this.Mosaic_SeekEndEvent != null))
            {
                this.Mosaic_SeekEndEvent(sender, e);
            }
        }

        internal void RaiseOnEEOperationComplete(object sender, _DNBS_MCR_MosaicEvents_EEOperationCompleteEvent e)
        {
            if ((this.EEOperationCompleteEvent != null))
            {
                this.EEOperationCompleteEvent(sender, e);
            }
        }

        internal void RaiseOnSetConfigComplete(object sender, _DNBS_MCR_MosaicEvents_SetConfigCompleteEvent e)
        {
            if ((this.SetConfigCompleteEvent != null))
            {
                this.SetConfigCompleteEvent(sender, e);
            }
        }

        /// <summary>
        /// Invokes the DA_OutOfCache handlers when any are attached, passing sender and e through
        /// unchanged.
        /// </summary>
        internal void RaiseOnDA_OutOfCache(object sender, _DNBS_MCR_MosaicEvents_DA_OutOfCacheEvent e)
        {
            if ((this.DA_OutOfCacheEvent != null))
            {
                this.DA_OutOfCacheEvent(sender, e);
            }
        }
    }

    /// <summary>
    /// Carries the speed value given to Mosaic_SpeedChange handlers in a public, mutable field.
    /// </summary>
    public class _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent
    {

        public double dSpeed;

        public _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEvent(double dSpeed)
        {
            this.dSpeed = dSpeed;
        }
    }

    /// <summary>
    /// Carries the single bool given to Mosaic_StateChange handlers.
    /// </summary>
    public class _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent
    {

        public bool bPlay;

        public _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEvent(bool bPlay)
        {
            this.bPlay = bPlay;
        }
    }
}
