namespace Xviewer
{
    /// <summary>
    /// A navigation view model (PlayerNavigationViewModel); IFullNavigationViewModel holds the members the
    /// main view model and the window manager use.
    /// </summary>
    public interface INavigationViewModel
    {
    }
}
