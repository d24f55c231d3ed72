/*
 * Keeps a fixed offset between a known server time and the local clock, and uses it to report
 * server time. SyncTime sets the offset and restarts a one-second DispatcherTimer. Each tick
 * raises ServerTimeRefresh with local now plus the offset, and ServerTime computes the same value
 * on demand. The timer is not running until the first SyncTime, and Dispose stops it. Because the
 * offset stays fixed, any later change to the local clock shifts the reported server time by the
 * same amount.
 */
using System;
using System.Windows.Threading;
using Lib.Base;

namespace Lib.Common.Time
{
    public class TimeSync : IDisposable
    {
        readonly DispatcherTimer _timer;
        /// <summary>
        /// Stays null until the first SyncTime, and ServerTime and OffsetSpan throw while it is
        /// null.
        /// </summary>
        private TimeSpan? _offetTs;

        public TimeSync()
        {
            _timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            _timer.Tick += Timer_ServerTimeSync;
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
        }

        /// <summary>
        /// 根据一个已知时间对服务器时间校准.
        /// </summary>
        public void SyncTime(TimeCode timeCode)
        {
            // Only date and time to the second are taken from the TimeCode; its frame is ignored.
            SyncTime(new DateTime(
                timeCode.Year,
                timeCode.Month,
                timeCode.Day,
                timeCode.Hour,
                timeCode.Minute,
                timeCode.Second
            ));
        }

        /// <summary>
        /// 根据一个已知时间对服务器时间校准.
        /// </summary>
        public void SyncTime(DateTime dateTime)
        {
            // The offset is the given time minus local time, so adding it to DateTime.Now gives
            // server time; two minutes behind gives
            // an offset of minus two minutes.
            _offetTs = dateTime - DateTime.Now;
            // Stopping before starting resets the interval, so the first refresh comes a full
            // second after each sync.
            _timer.Stop();
            _timer.Start();
        }

        private void Timer_ServerTimeSync(object sender, EventArgs e)
        {
            if (_offetTs != null)
            {
                DateTime now = DateTime.Now.Add(_offetTs.Value);
                OnServerTimeRefresh(new EventArgsT<DateTime>(now));
            }
        }

        public event EventHandler<EventArgsT<DateTime>> ServerTimeRefresh;
        private void OnServerTimeRefresh(EventArgsT<DateTime> e)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null call.
            EventHandler<EventArgsT<DateTime>> handler = ServerTimeRefresh;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Get server time.
        /// </summary>
        public DateTime ServerTime
        {
            get
            {
                if (_offetTs == null)
                    throw new ApplicationException("Time is null.");

                return DateTime.Now.Add(_offetTs.Value);
            }
        }

        public TimeSpan OffsetSpan
        {
            get
            {
                if (_offetTs == null)
                    throw new ArgumentNullException("", "_offetTs is null");

                return _offetTs.Value;
            }
        }

        public bool IsHasServerTime
        {
            get { return _offetTs != null; }
        }
    }
}
