namespace MultiCameraReview.DataModel
{
    /// <summary>
    /// The camera a player border was made for: page, slot, server and train.
    /// </summary>
    public class PlayerBorderParamerter
    {
        public int PageIndex { get; set; }

        public int CamarIndex { get; set; }

        public string ServerIp { get; set; }

        public string TrainId { get; set; }
    }
}
