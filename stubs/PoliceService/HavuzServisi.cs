// Stand-in for the agency's pool web service (IPoliceService), which is not part of these files.
// It keeps the pool in memory, keyed by company, policy, endorsement and renewal number, keeps
// the log lines it receives, and prints one line for each policy and each log line.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using TransferLibrary.ServicePolice;

namespace PoliceService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class HavuzServisi : IPoliceService
    {
        public readonly List<PoliceSurrogate> Havuz = new List<PoliceSurrogate>();
        public readonly List<string> Loglar = new List<string>();

        public List<PoliceSurrogate> HavuzEkleSP(string kullaniciAdi, string sifre, List<PoliceSurrogate> police)
        {
            lock (Havuz)
            {
                foreach (PoliceSurrogate p in police)
                {
                    p.isAktif = !Havuz.Exists(h => h.SirketKodu == p.SirketKodu && h.PoliceNo == p.PoliceNo && h.ZeyilNo == p.ZeyilNo && h.YenilemeNo == p.YenilemeNo);
                    p.Result = p.isAktif ? "Police Kaydedildi" : "Police Daha once kaydedilmiş.";
                    if (p.isAktif)
                        Havuz.Add(p);
                    Console.WriteLine("HavuzEkleSP {0} {1}/{2}/{3} {4} brüt {5} {6}, {7} taksit: {8}", p.SirketKodu, p.PoliceNo, p.ZeyilNo,
                        p.YenilemeNo, p.SigortaliUnvan, p.BrutPrim, p.DovizTipi, p.Taksit == null ? 0 : p.Taksit.Count, p.Result);
                }
            }
            return police;
        }

        public void PoliceLogEkle(string kullaniciAdi, string sifre, PoliceLogSurregate log)
        {
            string satir = log.TabloAdi + ": " + log.LogAciklama + (string.IsNullOrEmpty(log.LogTanim) ? string.Empty : " (" + log.LogTanim + ")");
            lock (Loglar)
                Loglar.Add(satir);
            Console.WriteLine("PoliceLogEkle " + satir);
        }

        public static ServiceHost Baslat(HavuzServisi servis, string adres)
        {
            ServiceHost host = new ServiceHost(servis, new Uri(adres));
            host.AddServiceEndpoint(typeof(IPoliceService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, string.Empty);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            string adres = args.Length > 0 ? args[0] : "http://127.0.0.1:8733/PoliceService.svc";
            using (Baslat(new HavuzServisi(), adres))
            {
                Console.WriteLine("Pool stand-in listening on " + adres + " (Ctrl+C stops it)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
