namespace Xviewer
{
    /// <summary>
    /// A call without argument or result (the close-application callback).
    /// </summary>
    public delegate void voidDelegateVoid();
}
