/*
 * Holds recorder entries for a basket. CreateNewInstance builds a blank, disabled camera cell at
 * the given page and position, with a fresh GUID identity, zero IDs and empty strings, used for
 * padding and as the start of filled cells.
 */
using System;
using System.Collections.Generic;

namespace MultiCameraReview.Common
{
    public class PlayerConfigurationInfo : List<PlayerConfigurationRecorderInfo>
    {
        internal static PlayerConfigurationCameraInfo CreateNewInstance(int pageindex, int index)
        {
            return new PlayerConfigurationCameraInfo()
            {
                Indentity = Guid.NewGuid().ToString(),
                ChannelID = 0,
                ChannelName = "",
                FieldID = 0,
                IsZoomed = false,
                Index = index,
                ServerID = 0,
                ServerIP = "",
                ServerName = "",
                TrainID = "",
                Enable = false,
                Disconnected = false,
                PageIndex = pageindex
            };
        }
    }
}
