/*
 * Runs a WCF PublisherService host and a duplex client in one process, then turns each line of
 * standard input into a published storage event. The host and the client channel share one net.tcp
 * address with security off. The PublisherClient is the callback object, so its
 * MessageEventHandler prints each event it receives and then releases an AutoResetEvent. The read
 * loop waits on that event before reading the next line, which keeps output paired with input.
 * Subscribe runs before any publishing, and Unsubscribe runs once input ends, before the factory
 * and host are closed.
 */
namespace IAStorDataMgrSvcInterfaces.Example
{
    using global::System;
    using global::System.Linq;
    using global::System.ServiceModel;
    using global::System.Threading;
    using IAStorCommon;

    /// <summary>
    /// Stands in for the IAStorDataMgrSvc service's host and its client window: hosts PublisherService,
    /// joins a subscribed PublisherClient to it and publishes each event read from standard input.
    /// </summary>
    public static class Program
    {
        #region Members

        private const string Address = "net.tcp://localhost:8733/IAStorDataMgrSvc/Publisher";

        #endregion // Members

        #region Methods

        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(PublisherService));
            host.AddServiceEndpoint(typeof(IPublisher), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();

            // The client window runs in the same process as the service.
            PublisherService.mClientPlatform = true;

            // Starts unset. The callback sets it and the loop's wait resets it, so there is one
            // signal per printed event.
            AutoResetEvent printed = new AutoResetEvent(false);
            PublisherClient client = new PublisherClient();
            client.MessageEventHandler += (sender, e) =>
            {
                Console.WriteLine("{0} {1}: {2}", e.Severity, e.EventType, string.Join(", ", e.SystemEvent.EventArguments));
                printed.Set();
            };

            // Wrapping the client in an InstanceContext makes it the target of the service's
            // callbacks on this channel.
            DuplexChannelFactory<IPublisher> factory = new DuplexChannelFactory<IPublisher>(
                new InstanceContext(client), new NetTcpBinding(SecurityMode.None), Address);
            IPublisher publisher = factory.CreateChannel();
            Console.WriteLine("Subscribe: {0}", publisher.Subscribe());
            Console.WriteLine("Client bit: {0}", publisher.GetClientBit());

            string line;
            // ReadLine returns null at end of input, which ends the loop and leads to Unsubscribe.
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // IsDefined with a string matches only exact, case-sensitive member names, so
                // input such as "diskadded" or "1" is rejected here and the Enum.Parse calls below
                // cannot throw.
                if (words.Length < 2
                    || !Enum.IsDefined(typeof(StorageEventType), words[0])
                    || !Enum.IsDefined(typeof(EventSeverity), words[1]))
                {
                    Console.WriteLine("usage: <StorageEventType> <EventSeverity> [argument ...]");
                    continue;
                }

                ServiceSystemEvent systemEvent = new ServiceSystemEvent();
                // With only two words, the event keeps its default EventArguments.
                if (words.Length > 2)
                {
                    systemEvent.EventArguments = words.Skip(2).ToArray<object>();
                }

                PublisherService.PublishMessage((StorageEventType)Enum.Parse(typeof(StorageEventType), words[0]),
                                                (EventSeverity)Enum.Parse(typeof(EventSeverity), words[1]),
                                                systemEvent,
                                                new ServiceDiskEvent(),
                                                new ServiceVolumeEvent());
                // The five-second limit keeps the loop going if no callback arrives.
                printed.WaitOne(TimeSpan.FromSeconds(5));
            }

            Console.WriteLine("Unsubscribe: {0}", publisher.Unsubscribe());
            factory.Close();
            host.Close();
        }

        #endregion // Methods
    }
}
