namespace Xviewer
{
    /// <summary>
    /// How far the automation server is: from down to up with a client connected.
    /// </summary>
    public enum AutomationServerState
    {
        Down,
        Dead,
        Up,
        UpWithCom,
        UpWithComConnected
    }
}
