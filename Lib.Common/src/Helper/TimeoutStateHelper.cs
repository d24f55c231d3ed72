/*
 * Detects a silent connection. Callers call Start once and CalcTime on each sign of activity. A
 * timer ticking every checkTimeout milliseconds compares the time since the last CalcTime with a
 * fixed 2000 ms. Disconnect is raised once when that limit is reached, and Connect once when
 * activity resumes after it; Connect is never raised before a first Disconnect. Events run on the
 * timer's thread-pool thread.
 */
using System;
using System.Diagnostics;
using System.Timers;

namespace Lib.Common.Helper
{
    public class TimeoutStateHelper
    {
        /// <summary>
        /// Each instance has its own stopwatch and timer.
        /// </summary>
        private readonly Stopwatch Ticker = new Stopwatch();
        private readonly Timer TimeOutTimer = new Timer();

        private bool _isRaiseEventDisconnected;

        public TimeoutStateHelper(double checkTimeout)
        {
            TimeOutTimer.Interval = checkTimeout;
            TimeOutTimer.Elapsed += TimeOutTimer_Elapsed;
        }

        public event EventHandler Connect;
        public event EventHandler Disconnect;

        public bool IsTimeout { get; private set; }

        private void OnConnect()
        {
            var handler = Connect;
            if (handler != null)
                handler(this, EventArgs.Empty); // 通道已连接
        }

        private void OnDisconnect()
        {
            var handler = Disconnect;
            if (handler != null)
                handler(this, EventArgs.Empty); // 通道已断开
        }

        private void TimeOutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping the timer during the check keeps a slow handler from overlapping the next
            // tick.
            TimeOutTimer.Stop();
            // The 2000 ms limit does not depend on checkTimeout. With a 500 ms interval, silence
            // is noticed 2.0 to 2.5 s after the last CalcTime.
            if (Ticker.ElapsedMilliseconds >= 2000)
            {
                IsTimeout = true;
                if (!_isRaiseEventDisconnected)
                {
                    _isRaiseEventDisconnected = true;
                    OnDisconnect();
                }
            }
            else
            {
                IsTimeout = false;
                if (_isRaiseEventDisconnected)
                {
                    _isRaiseEventDisconnected = false;
                    OnConnect();
                }
            }
            TimeOutTimer.Start();
        }

        public void Start()
        {
            Ticker.Start();
            TimeOutTimer.Start();
        }

        public void CalcTime()
        {
            Ticker.Restart();
        }
    }
}
