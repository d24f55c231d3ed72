/*
 * In-memory playlist whose item list is a SyncList, and whose SyncRoot also guards Name,
 * RefTimeCode and every item operation. AddItem and RemoveRangeItems keep each item's Index equal
 * to its list position by renumbering when later items shift, while UpdateItem replaces in place.
 * Readers get copies through ItemsToList or filtered lists, and Duration sums item offsets over
 * such a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lib.Base;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public class PlaylistInfo
    {
        private string _name;
        private TcTime? _refTimeCode;

        /// <summary>
        /// Items are inserted at their own Index, so list order and Index agree after every change
        /// made through this class.
        /// </summary>
        private readonly SyncList<PlaylistItemInfo> _items = new SyncList<PlaylistItemInfo>();
        public readonly string PlaylistId;
        public readonly int Position;
        public readonly uint ServerId;

        public PlaylistInfo(uint serverId, string playlistId, string name, int position, DateTime createTime, string varid, TcTime? refTimeCode, bool isTimeLine, string umId)
        {
            ServerId = serverId;
            PlaylistId = playlistId;
            Name = name;
            Position = position;
            CreateTime = createTime;
            Varid = varid;
            RefTimeCode = refTimeCode;
            IsTimeLine = isTimeLine;
            UmId = umId;
        }

        /// <summary>
        /// Exposed so callers can hold the same lock across several calls, such as a read followed
        /// by an edit.
        /// </summary>
        public object SyncRoot => _items.SyncRoot;

        public string Name
        {
            get { lock (SyncRoot) { return _name; } }
            set { lock (SyncRoot) { _name = value; } }
        }

        public string Varid { get; private set; }

        public TcTime? RefTimeCode
        {
            get { lock (SyncRoot) { return _refTimeCode; } }
            set { lock (SyncRoot) { _refTimeCode = value; } }
        }

        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Sums OutOffset over a snapshot as long, so many uint offsets cannot wrap; e.g. offsets
        /// 100 and 250 give 350, and an empty playlist gives 0.
        /// </summary>
        public long Duration => ItemsToList().Aggregate<PlaylistItemInfo, long>(0, (current, item) => (current + item.OutOffset));
        public bool IsTimeLine { get; private set; }
        public string UmId { get; private set; }

        /// <summary>
        /// Splits Position into tens and units: Position 23 gives PageNo 2 and Index 3.
        /// </summary>
        public int PageNo => Position / 10;
        public int Index => Position % 10;

        /// <summary>
        /// Inserts at item.Index and renumbers only when the insert is before the end. E.g. with
        /// three items, inserting at Index 1 shifts two items, so ReIndex sets 0..3; inserting at
        /// Index 3 appends and needs no renumbering.
        /// </summary>
        public void AddItem(PlaylistItemInfo item)
        {
            lock (SyncRoot)
            {
                var hasReIndex = item.Index < _items.Count;
                _items.Insert(item.Index, item);
                if (hasReIndex)
                {
                    ReIndex();
                }
            }

        }

        /// <summary>
        /// Replaces the item at its Index; the count does not change, so no renumbering is needed,
        /// but item.Index must name an existing slot.
        /// </summary>
        public void UpdateItem(PlaylistItemInfo item)
        {
            lock (SyncRoot)
            {
                _items.RemoveAt(item.Index);
                _items.Insert(item.Index, item);
            }
        }

        /// <summary>
        /// Renumbers only when items remain after the removed range. E.g. with five items, removing
        /// index 1 count 2 gives 3 &lt; 5, so the survivors become 0..2; removing index 3 count 2
        /// gives 5 &lt; 5 false, nothing trails it, so indexes already match.
        /// </summary>
        public void RemoveRangeItems(int index, int count)
        {
            lock (SyncRoot)
            {
                var hasReIndex = index + count < _items.Count;
                _items.RemoveRange(index, count);
                if (hasReIndex)
                {
                    ReIndex();
                }
            }
        }

        /// <summary>
        /// Returns a copy made under the lock, so callers can enumerate it without holding
        /// SyncRoot.
        /// </summary>
        public List<PlaylistItemInfo> ItemsToList()
        {
            lock (SyncRoot)
            {
                return _items.ToList();
            }
        }

        /// <summary>
        /// Returns null for an index at or past the end rather than throwing.
        /// </summary>
        public PlaylistItemInfo GetItem(int index)
        {
            lock (SyncRoot)
            {
                if (index >= _items.Count)
                {
                    return null;
                }
                return _items[index];
            }
        }

        public int GetItemsCount()
        {
            return _items.Count;
        }

        /// <summary>
        /// Returns every item using that clip, possibly several, or an empty list; matching uses
        /// string equality.
        /// </summary>
        public List<PlaylistItemInfo> GetItem(string clipId)
        {
            lock (SyncRoot)
            {
                return _items.Where(playlistItem => playlistItem.ClipId == clipId).ToList();
            }
        }

        /// <summary>
        /// Callers already hold SyncRoot; re-entering the same lock on one thread is allowed by
        /// Monitor. Sets each item's Index to its position from 0.
        /// </summary>
        private void ReIndex()
        {
            lock (SyncRoot)
            {
                var seq = 0;
                foreach (var item in _items)
                {
                    item.Index = seq;
                    seq++;
                }
            }
        }

        /// <summary>
        /// With no RefTimeCode set, builds a TcTime from the first item's TcIn frame rate and the
        /// fixed values 10, 0, 0, 0, false; that path requires at least one item.
        /// </summary>
        public TcTime GetRefTimeCodeOrDefault()
        {
            if (RefTimeCode.HasValue)
            {
                return RefTimeCode.Value;
            }

            var firstItem = GetItem(0);
            return new TcTime(firstItem.TcIn.FrameRate, 10, 0, 0, 0, false);
        }
    }
}
