/*
 * Marker kinds and the MarkerInfo timeline point that carries one. The constructor maps each kind
 * to the value passed to the base constructor and fixes the id and creation mode. The name and
 * keyword list stay changeable and raise change notifications. MarkerKwd and KeywordOpacity derive
 * from the keywords for display.
 */
using System;
using System.Linq;
using MultiCameraReview.Core.Core;

namespace MCRTimeline
{
    /// <summary>
    /// Marker 类型
    /// </summary>
    public enum MarkerType
    {
        /// <summary>
        /// 情节板
        /// </summary>
        StoryBoard,
        /// <summary>
        /// cue记录
        /// </summary>
        NormalMarker,
        /// <summary>
        /// 当前时间
        /// </summary>
        CurrentTime,
        /// <summary>
        /// 缓存Cue
        /// </summary>
        CacheMarker
    }

    public sealed class MarkerInfo : ItemPointInfo
    {
        private string _markerName;
        private string[] _keywords;

        public MarkerInfo(MarkerType markerType, ModeType createModeType, string markerId, string[] markerKwds = null)
            : base(GetZIndex(markerType))
        {
            MarkerType = markerType;
            MarkerId = markerId;
            CreateModeType = createModeType;
            // A null keyword list becomes an empty array, so MarkerKwd's null check matters only
            // if Keywords is set to null later.
            Keywords = markerKwds ?? new string[]{};
        }

        /// <summary>
        /// NormalMarker maps to 1, StoryBoard to 2, CurrentTime to 3 and CacheMarker to 4. A value
        /// outside the enum throws ArgumentOutOfRangeException before the object is built.
        /// </summary>
        private static int GetZIndex(MarkerType markerType)
        {
            switch (markerType)
            {
                case MarkerType.CurrentTime:
                    return 3;
                case MarkerType.CacheMarker:
                    return 4;
                case MarkerType.NormalMarker:
                    return 1;
                case MarkerType.StoryBoard:
                    return 2;
                default:
                    throw new ArgumentOutOfRangeException("markerType");
            }
        }

        public MarkerType MarkerType { get; private set; }

        public ModeType CreateModeType { get; private set; }

        /// <summary>
        /// SuperMarker 的ID
        /// </summary>
        public string MarkerId { get; private set; }

        /// <summary>
        /// marker 名称
        /// </summary>
        public string MarkerName
        {
            get { return _markerName; }
            set
            {
                _markerName = value;
                OnPropertyChanged("MarkerName");
            }
        }

        /// <summary>
        /// Setting keywords also announces MarkerKwd and KeywordOpacity, because both are computed
        /// from this array.
        /// </summary>
        public string[] Keywords
        {
            get { return _keywords; }
            set
            {
                _keywords = value;
                OnPropertyChanged("MarkerKwd");
                OnPropertyChanged("KeywordOpacity");
            }
        }

        /// <summary>
        /// Skips null and empty words and joins the rest with " - ", so ["a", "", "b"] becomes "a -
        /// b".
        /// </summary>
        public string MarkerKwd
        {
            get
            {
                if (Keywords == null || !Keywords.Any())
                    return string.Empty;
                var nonEmptyWords = _keywords.Where(x => !string.IsNullOrEmpty(x));

                return string.Join(" - ", nonEmptyWords);
            }
        }

        /// <summary>
        /// 0.6 when there is no visible keyword text, otherwise 1.
        /// </summary>
        public double KeywordOpacity { get { return string.IsNullOrEmpty(MarkerKwd) ? 0.6 : 1; } }
        public override string ToString()
        {
            return string.Format(@"[{0},{1},{2},{3}]", HorizontalStartItem, MarkerType, CreateModeType, MarkerName);
        }
    }
}
