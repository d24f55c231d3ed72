using System.Windows;

namespace TORBETOR.Player.WPF.WeakEvents
{
    /// <summary>
    /// Weak event manager of one event of TSource: listeners are held weakly, so the source does not
    /// keep them alive. Each manager says which event it listens to.
    /// </summary>
    public abstract class WeakEventManagerBase<TManager, TSource> : WeakEventManager
        where TManager : WeakEventManagerBase<TManager, TSource>, new()
        where TSource : class
    {
        public static void AddListener(TSource source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(TSource source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected sealed override void StartListening(object source)
        {
            StartListeningTo((TSource)source);
        }

        protected sealed override void StopListening(object source)
        {
            StopListeningTo((TSource)source);
        }

        protected abstract void StartListeningTo(TSource source);

        protected abstract void StopListeningTo(TSource source);

        private static TManager CurrentManager
        {
            get
            {
                TManager manager = (TManager)GetCurrentManager(typeof(TManager));
                if (manager == null)
                {
                    manager = new TManager();
                    SetCurrentManager(typeof(TManager), manager);
                }
                return manager;
            }
        }
    }
}
