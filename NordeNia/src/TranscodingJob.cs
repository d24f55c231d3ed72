/*
 * Data holder for a start time, a duration and the names of transcoding descriptions.
 */
using System;

namespace NordeNia
{
    internal class TranscodingJob
    {
        public uint StartTime;
        public uint Duration;
        public String[] TranscodingDescNames;
    }
}
