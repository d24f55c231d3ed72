/*
 * Groups int values under uint keys and flattens them into (key, value) pairs, with keys in
 * dictionary enumeration order. ToRecorderList is synchronized on the instance, so two flattening
 * calls on one cache never overlap.
 */
using MultiCameraReview.Common;
using MultiCameraReview.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MultiCameraReview.Common
{
    public class AssionedRecoderCache : Dictionary<uint, List<int>>
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Tuple<uint, int>> ToRecorderList()
        {
            List<Tuple<uint, int>> temp = new List<Tuple<uint, int>>();
            this.ForEach(o =>
            {
                temp.AddRange(o.Value.Select(serverid => new Tuple<uint, int>(o.Key, serverid)));
            }, o => true);
            return temp;
        }
    }
}
