/*
 * Sets up the Castle Windsor container for the client. Install maps each service interface to its
 * concrete type, Bootstrap builds a fresh container and runs that installer, and RebuildSingleton
 * then resolves components and stores them in static Instance properties and the message sender.
 * Windsor registrations default to the singleton lifestyle, so each resolved service yields one
 * shared object per container, and the statics and any constructor dependencies point to the same
 * instances. Install must run before RebuildSingleton, because resolving a service that was never
 * registered throws.
 */
using MultiCameraReview.Common;
using MultiCameraReview.Controls;
using MultiCameraReview.Controls.Components;
using MultiCameraReview.Controls.Components.View.PreviewPlayer;
using MultiCameraReview.Controls.Components.ViewModel;
using MultiCameraReview.Controls.Components.ViewModel.Player;
using MultiCameraReview.Controls.Components.PreviewPlayer;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Core.Messenger;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Torbetor.LiveTools.Media.Controls.Factories;
using MultiCameraReview.Controls.Commands;

namespace MultiCameraReview.Client
{
    /// <summary>
    /// Implements IWindsorInstaller so that container.Install can call Install with the container
    /// to register into.
    /// </summary>
    public class MultireviewInstaller : IWindsorInstaller
    {
        public static void Bootstrap()
        {
            // A new container is made on each call, so calling Bootstrap again replaces every
            // static instance with objects from a separate container.
            var container = new Castle.Windsor.WindsorContainer();
            container.Install(new MultireviewInstaller());
            RebuildSingleton(container);
        }

        /// <summary>
        /// Each Resolve also builds the constructor dependencies of the requested type from the
        /// registrations in Install. A component registered there but not resolved here is only
        /// created if something that is resolved depends on it.
        /// </summary>
        public static void RebuildSingleton(WindsorContainer container)
        {
            PlayerFeedBackInvoker.Instance = container.Resolve<IPlayerFeedBackInvoker>();
            PlayerHostViewModel.Instance = container.Resolve<IPlayerHostViewModel>();
            EventViewModel.Instance = container.Resolve<IEventViewModel>();
            PlayerConfigurationManager.Instance = container.Resolve<IPlayerConfigurationManager>();
            PlayerApp.Instance = container.Resolve<IPlayerApp>();
            ComponentsPresenter.DefaultIntance = container.Resolve<IComponentsPresenter>();
            SessionManager.Instance = container.Resolve<ISessionManager>();
            TimeCodeComponentsViewModel.Instance = container.Resolve<ITimeCodeComponentsViewModel>();
            // The messenger is handed to MessageSender through Initialize rather than through an
            // Instance property.
            Core.Core.Messenger.MessageSender.Initialize(container.Resolve<IMultireviewMessenger>());
            SoftwarePlayerManager.Instance = container.Resolve<ISoftwarePlayerManager>();
            DataAccessMonitoring.Instance = container.Resolve<IDataAccessMonitoring>();
            // Resolving creates the watcher, and the container keeps it as a singleton, so it
            // exists even though no static refers to it.
            var cacheStartWatcher = container.Resolve<CacheStartWatcher>();
        }

        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IPlayerFeedBackInvoker>().ImplementedBy<PlayerFeedBackInvoker>());
            container.Register(Component.For<IPlayerConfigurationManager>().ImplementedBy<PlayerConfigurationManager>());
            container.Register(Component.For<IPlayerHostViewModel>().ImplementedBy<PlayerHostViewModel>());
            container.Register(Component.For<IEventViewModel>().ImplementedBy<EventViewModel>());
            container.Register(Component.For<IPlayerApp>().ImplementedBy<PlayerApp>());
            container.Register(Component.For<IComponentsPresenter>().ImplementedBy<ComponentsPresenter>());
            container.Register(Component.For<ISessionManager>().ImplementedBy<SessionManager>());
            container.Register(Component.For<ITimeCodeComponentsViewModel>().ImplementedBy<TimeCodeComponentsViewModel>());
            container.Register(Component.For<IServerManager>().ImplementedBy<ServerManager>());
            container.Register(Component.For<IMultireviewMessenger>().ImplementedBy<MultireviewMessenger>());
            container.Register(Component.For<IResourceManager>().ImplementedBy<ResourceManager>());
            container.Register(Component.For<IStoryBoardDataBase>().ImplementedBy<StoryBoardDataBase>());
            container.Register(Component.For<IMCRCommands>().ImplementedBy<MCRCommands>());
            container.Register(Component.For<ISoftwarePlayerManager>().ImplementedBy<SoftwarePlayerManager>());
            container.Register(Component.For<IMediaPlayerFactory>().ImplementedBy<MediaPlayerFactory>());
            container.Register(Component.For<IMediaPlayerWindowFactory>().ImplementedBy<MediaPlayerWindowFactory>());
            container.Register(Component.For<IMultireviewMediaPlayerFactory>().ImplementedBy<MultireviewMediaPlayerFactory>());
            container.Register(Component.For<IDataAccessMonitoring>().ImplementedBy<DataAccessMonitoring>());
            // Registered under its own class because it is resolved by concrete type rather than
            // through an interface.
            container.Register(Component.For<CacheStartWatcher>().ImplementedBy<CacheStartWatcher>());
        }
    }
}
