/*
 * Lazily built singleton that holds one MatchSearcherBase per CellPostion returned by EnumToList.
 * Each searcher's type is taken from that enum member's ProxyAttribute and created by reflection.
 * InitailEngine must run first, handing the same check list to every searcher. Otherwise a
 * searcher's CheckList throws NoInitialEngineException during MatchPostions. MatchPostions then
 * tries the searchers in IndexAttribute order and stops at the first result marked found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MultiCameraReview.Core.Extentions;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.MatchProxy
{
    public class MatchEngine
    {
        #region Fields

        /// <summary>
        /// Lock object guarding creation of the single instance.
        /// </summary>
        private static readonly object InstanseLoacker = new object();
        private readonly Dictionary<CellPostion, MatchSearcherBase> _searcher;
        private static MatchEngine _instanceController;

        #endregion Fields

        #region Constructors

        private MatchEngine()
        {
            _searcher = new Dictionary<CellPostion, MatchSearcherBase>();
            // Activator.CreateInstance needs the proxy type to have a public parameterless
            // constructor. Dictionary.Add throws if the same position appears twice.
            CellPostion.Left.EnumToList<CellPostion>().ForEach(p =>
                                                  {
                                                      _searcher.Add(p,
                                                                    (MatchSearcherBase)Activator.CreateInstance(EnumExtensions.
                                                                        GetEnumCustermAttribute<Attributes.ProxyAttribute>(
                                                                            p).ProxyType));
                                                  });
            // Rebuilds the dictionary from a sequence sorted by IndexAttribute. Matching relies on
            // the dictionary enumerating in that insertion order.
            _searcher = _searcher.OrderBy(p => p.Key.GetEnumCustermAttribute<Attributes.IndexAttribute>().Index)
                                 .ToDictionary(p => p.Key
                                                     ,
                                               p => p.Value);
        }

        #endregion Constructors

        #region Properties
        public static MatchEngine Instance
        {
            get
            {
                // The outer check skips locking once the instance exists. The check inside the
                // lock stops two threads that both saw null from each constructing one.
                if (_instanceController == null ){
                    lock (InstanseLoacker){
                        if (_instanceController == null){
                            lock (InstanseLoacker){
                                _instanceController = new MatchEngine();
                            }
                        }
                    }
                }
                return _instanceController;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Every searcher receives the same list reference, so later changes to that list are seen
        /// by all of them.
        /// </summary>
        public void InitailEngine(List<CellInfoPostion> list)
        {
            foreach (var searcherBase in _searcher){
                searcherBase.Value.InitialEngine(list);
            }
        }

        /// <summary>
        /// Returns null only if no searchers exist. If none finds a match, it returns the last
        /// searcher's result with IsFind false. When the first searcher reports IsFind, no later
        /// searcher is called.
        /// </summary>
        public LayoutCheckResult MatchPostions(CellInfo cellInfo, int zoomSpan)
        {
            LayoutCheckResult result = null;
            foreach (var keyValuePair in _searcher)
            {
                if (result != null && result.IsFind){
                    break;
                }
                result = keyValuePair.Value.FinderResult(cellInfo, zoomSpan);
            }
            return result;
        }

        #endregion Methods
    }
}
