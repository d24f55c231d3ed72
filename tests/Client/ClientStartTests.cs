using MultiCameraReview.Client;
using MultiCameraReview.Common;
using MultiCameraReview.Controls.Components;
using MultiCameraReview.Controls.Components.ViewModel;
using MultiCameraReview.Controls.Components.ViewModel.Player;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Core.Messenger;
using NUnit.Framework;

namespace Tests.Client
{
    [TestFixture]
    public class ClientStartTests
    {
        [Test]
        public void BootstrapPublishesEveryRegisteredComponent()
        {
            MultireviewInstaller.Bootstrap();

            Assert.IsInstanceOf<PlayerFeedBackInvoker>(PlayerFeedBackInvoker.Instance);
            Assert.IsInstanceOf<PlayerHostViewModel>(PlayerHostViewModel.Instance);
            Assert.IsInstanceOf<EventViewModel>(EventViewModel.Instance);
            Assert.IsInstanceOf<PlayerConfigurationManager>(PlayerConfigurationManager.Instance);
            Assert.IsInstanceOf<PlayerApp>(PlayerApp.Instance);
            Assert.IsInstanceOf<ComponentsPresenter>(ComponentsPresenter.DefaultIntance);
            Assert.IsInstanceOf<SessionManager>(SessionManager.Instance);
            Assert.IsInstanceOf<TimeCodeComponentsViewModel>(TimeCodeComponentsViewModel.Instance);
            Assert.IsInstanceOf<MultireviewMessenger>(MessageSender.MessengerInstance);
            Assert.IsInstanceOf<SoftwarePlayerManager>(SoftwarePlayerManager.Instance);
            Assert.IsInstanceOf<DataAccessMonitoring>(DataAccessMonitoring.Instance);
        }
    }
}
