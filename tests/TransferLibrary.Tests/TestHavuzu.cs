using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using PoliceService;
using Xunit;

// Mono's configuration system is not safe for a first read from several threads at once, and
// every service client reads it, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransferLibrary.Tests
{
    /// <summary>
    /// The pool stand-in, hosted in the test on a free loopback port. It also sets the thread's
    /// culture to tr-TR, as the host program did.
    /// </summary>
    sealed class TestHavuzu : IDisposable
    {
        public readonly HavuzServisi Servis = new HavuzServisi();
        public readonly EndpointAddress Adres;
        readonly ServiceHost host;

        public TestHavuzu()
        {
            TurkceKultur();
            TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();
            string adres = "http://127.0.0.1:" + port + "/PoliceService.svc";
            host = HavuzServisi.Baslat(Servis, adres);
            Adres = new EndpointAddress(adres);
        }

        public static void TurkceKultur()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
        }

        /// <summary>
        /// Waits up to ten seconds for the pool's answer or a log line to arrive.
        /// </summary>
        public static bool Bekle(Func<bool> kosul)
        {
            for (int i = 0; i < 100 && !kosul(); i++)
                Thread.Sleep(100);
            return kosul();
        }

        public bool LogGeldi(string parca)
        {
            return Bekle(() => { lock (Servis.Loglar) return Servis.Loglar.Exists(l => l.Contains(parca)); });
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
