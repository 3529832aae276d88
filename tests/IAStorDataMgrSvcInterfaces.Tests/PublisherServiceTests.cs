/*
 * Tests a PublisherService that one shared fixture hosts over net.tcp, using PublisherClient
 * instances as duplex callback targets. The fixture opens the host when the test class starts and
 * aborts it when the class is done. Each test joins clients through Join, which builds a fresh
 * channel factory on the fixture's address. Callbacks collect published events per client and
 * count down on a CountdownEvent, so the test thread can wait for delivery before checking content
 * and order. The static mClientPlatform flag is set directly and read back through GetClientBit.
 */
namespace IAStorDataMgrSvcInterfaces.Tests
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ServiceModel;
    using global::System.Threading;
    using IAStorCommon;
    using Xunit;

    /// <summary>
    /// Hosts PublisherService once for the test class, as the service's own host does.
    /// </summary>
    public class PublisherHostFixture : IDisposable
    {
        /// <summary>
        /// This port differs from the example's, so both can listen on one machine.
        /// </summary>
        public const string Address = "net.tcp://localhost:8734/IAStorDataMgrSvc/Publisher";

        private readonly ServiceHost host = new ServiceHost(typeof(PublisherService));

        public PublisherHostFixture()
        {
            host.AddServiceEndpoint(typeof(IPublisher), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        public void Dispose()
        {
            // Abort ends the host at once instead of waiting out the channels the tests leave
            // open.
            host.Abort();
        }
    }

    /// <summary>
    /// Joins PublisherClient windows to a hosted PublisherService over duplex sessions.
    /// Subscribed channels are left open until the run ends (see README on Mono), but for one that goes away.
    /// </summary>
    public class PublisherServiceTests : IClassFixture<PublisherHostFixture>
    {
        #region Helpers

        /// <summary>
        /// The factory is never closed, so the channel it creates stays usable for the rest of the
        /// test run.
        /// </summary>
        private static IPublisher Join(PublisherClient client)
        {
            DuplexChannelFactory<IPublisher> factory = new DuplexChannelFactory<IPublisher>(
                new InstanceContext(client), new NetTcpBinding(SecurityMode.None), PublisherHostFixture.Address);
            return factory.CreateChannel();
        }

        #endregion

        #region Tests

        [Fact]
        public void PublishedEventsReachEverySubscriberInOrder()
        {
            List<List<ServiceMessageEventArgs>> received = new List<List<ServiceMessageEventArgs>>();
            // Two live subscribers times two published events gives four signals.
            CountdownEvent done = new CountdownEvent(4);

            // A window that subscribed and then went away must not keep the others from their events.
            IPublisher gone = Join(new PublisherClient());
            // The channel subscribes and is then aborted without calling Unsubscribe, like a
            // window that was closed. The test expects publishing to still reach the other
            // clients.
            Assert.True(gone.Subscribe());
            ((ICommunicationObject)gone).Abort();

            for (int i = 0; i < 2; i++)
            {
                // The list is declared inside the loop, so each lambda captures its own list.
                List<ServiceMessageEventArgs> events = new List<ServiceMessageEventArgs>();
                PublisherClient client = new PublisherClient();
                client.MessageEventHandler += (sender, e) => { events.Add(e); done.Signal(); };
                Assert.True(Join(client).Subscribe());
                received.Add(events);
            }

            ServiceDiskEvent disk = new ServiceDiskEvent { Port = "2", Slot = 5 };
            ServiceSystemEvent arguments = new ServiceSystemEvent { EventArguments = new object[] { "sda", "1" } };
            ServiceVolumeEvent volume = new ServiceVolumeEvent { VolumeName = "Data" };
            PublisherService.PublishMessage(StorageEventType.DiskAdded, EventSeverity.Information,
                                            new ServiceSystemEvent(), disk, new ServiceVolumeEvent());
            PublisherService.PublishMessage(StorageEventType.DiskRemoved, EventSeverity.Warning,
                                            arguments, new ServiceDiskEvent(), volume);

            // Waits up to ten seconds for all four callbacks. A false result fails the test
            // instead of letting it hang.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            foreach (List<ServiceMessageEventArgs> events in received)
            {
                // Checking index 0 and index 1 confirms that each client got the events in the
                // order they were published.
                Assert.Equal(StorageEventType.DiskAdded, events[0].EventType);
                Assert.Equal(EventSeverity.Information, events[0].Severity);
                Assert.Equal("2", events[0].DiskEvent.Port);
                Assert.Equal(5u, events[0].DiskEvent.Slot);
                // A default ServiceSystemEvent is expected to arrive carrying a single "Unknown"
                // argument.
                Assert.Equal(new object[] { "Unknown" }, events[0].SystemEvent.EventArguments);
                Assert.Equal(StorageEventType.DiskRemoved, events[1].EventType);
                Assert.Equal(EventSeverity.Warning, events[1].Severity);
                Assert.Equal("Data", events[1].VolumeEvent.VolumeName);
                Assert.Equal(new object[] { "sda", "1" }, events[1].SystemEvent.EventArguments);
            }
        }

        [Fact]
        public void GetClientBitAnswersTheServicePlatformSetting()
        {
            IPublisher publisher = Join(new PublisherClient());
            Assert.True(publisher.Subscribe());

            // The flag is static on the service, so the value set here is the one the hosted
            // instance answers with. The test leaves it false when it ends.
            PublisherService.mClientPlatform = true;
            Assert.True(publisher.GetClientBit());
            PublisherService.mClientPlatform = false;
            Assert.False(publisher.GetClientBit());
        }

        [Fact]
        public void UnsubscribeAfterSubscribeSucceeds()
        {
            IPublisher publisher = Join(new PublisherClient());
            Assert.True(publisher.Subscribe());
            // Unsubscribe on a subscribed channel is expected to return true.
            Assert.True(publisher.Unsubscribe());
        }

        #endregion
    }
}
