using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using NorthwindService;
using Xunit;

// The dispatcher, Application.Current and the console are one per process, as in the plug-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SilverlightApplication6.Tests
{
    /// <summary>Starts the Northwind service stand-in on a free loopback port, and points the client at it.</summary>
    public abstract class WithService : IDisposable
    {
        protected readonly NorthwindDomainService Service;

        protected WithService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable(WebDomainClient<object>.PageOriginVariable, $"http://127.0.0.1:{port}/");
            Service = new NorthwindDomainService(port);
        }

        public void Dispose() => Service.Dispose();

        /// <summary>Runs the body on the dispatcher's thread, as the plug-in runs the application, with the console captured.</summary>
        protected static string OnDispatcher(Action body)
        {
            SynchronizationContext previousContext = SynchronizationContext.Current;
            TextWriter previousOut = Console.Out;
            var output = new StringWriter();
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Deployment.Current.Dispatcher));
            Console.SetOut(output);
            try
            {
                body();
                return output.ToString();
            }
            finally
            {
                Console.SetOut(previousOut);
                SynchronizationContext.SetSynchronizationContext(previousContext);
            }
        }

        protected static void Pump() => Assert.True(Deployment.Current.Dispatcher.Pump(TimeSpan.FromSeconds(30)));
    }
}
