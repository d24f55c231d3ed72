/*
 * Checks a player border's stored values against the live camera configuration held by the
 * PlayerConfigurationManager singleton.
 */
using MultiCameraReview.Controls;
using MultiCameraReview.DataModel;

namespace MultiCameraReview.Common.Extensions
{
    public  static class PlayerBorderParamerterExtension
    {
        /// <summary>
        /// Validate border parameter
        /// </summary>
        /// <param name="playerBorderParamerter"></param> 
        public static bool ValidateData(this PlayerBorderParamerter playerBorderParamerter)
        {
            PlayerConfigurationCameraInfo camarInfo = PlayerConfigurationManager.Instance.GetCamarInfo(playerBorderParamerter.PageIndex, playerBorderParamerter.CamarIndex);

            if(camarInfo == null)
                return false;
            // True only when a camera exists at that page and camera index, and both its server IP
            // and its train id equal the border's.
            return camarInfo.ServerIP == playerBorderParamerter.ServerIp && camarInfo.TrainID == playerBorderParamerter.TrainId;
        }
    }
}
