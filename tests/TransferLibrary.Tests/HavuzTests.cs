/*
 * Tests that run the tEmaa, tQuickHayat and tMagdeburger readers against a TestHavuzu pool in
 * three cases: a repeated transfer of the same files, an unreadable input file, and a pool address
 * that no longer answers. Each test writes its input with XlsxYazici, sets the reader's Dosya and
 * epPolice, and calls Transfer. It then checks the returned list, the reader's counters and log,
 * and the Havuz and Loglar lists the pool service collected, polling through Bekle or LogGeldi.
 */
using System.IO;
using System.ServiceModel;
using TBLibrary;
using Xunit;

namespace TransferLibrary.Tests
{
    public class HavuzTests
    {
        [Fact]
        public void ARepeatedTransferIsAnsweredAlreadyPooled()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // The Emaa sheet has a title row above its header row, and E-1 is its one data
                // row.
                string emaaDosyasi = XlsxYazici.Yaz(new[]
                {
                    new object[] { "Liste" },
                    new object[] { "Sıra", "Poliçe No", "Zeyil No", "Yenileme No", "Sigortalı Adı Soyadı / Unvan", "Brüt Prim Tutarı" },
                    new object[] { 1, "E-1", "0", "0", "Ali Kaya", 100 }
                });
                // The last row has no policy number and only Toplam in the title column, yet
                // Transfer returns a single policy, so that row does not become one.
                string hayatDosyasi = XlsxYazici.Yaz(new[]
                {
                    new object[] { "Poliçe No", "Zeyil No", "Sigortalı Unvanı", "Sigorta Ettiren Unvanı" },
                    new object[] { "H-1", "0", "ALI KAYA", "ALI KAYA" },
                    new object[] { null, null, "Toplam" }
                });
                // Each round builds new readers over the same files, so only the pool remembers
                // the first round.
                foreach (int tekrar in new[] { 1, 2 })
                {
                    tEmaa emaa = new tEmaa { Dosya = emaaDosyasi, epPolice = havuz.Adres };
                    tQuickHayat hayat = new tQuickHayat { Dosya = hayatDosyasi, epPolice = havuz.Adres };
                    Assert.Single(emaa.Transfer());
                    Assert.Single(hayat.Transfer());
                    // Loglar only grows, so this waits for a running total: at least 6 lines after
                    // round 1 and 12 after round 2.
                    Assert.True(TestHavuzu.Bekle(() => havuz.Servis.Loglar.Count >= 6 * tekrar));
                    // Round 1 saves one policy per reader. In round 2 the pool already holds them,
                    // so IsKaydedilen is 0 even though Transfer still returns the read policy.
                    Assert.Equal(tekrar == 1 ? 1 : 0, emaa.IsKaydedilen);
                    Assert.Equal(tekrar == 1 ? 1 : 0, hayat.IsKaydedilen);
                }
                Assert.True(havuz.LogGeldi("Emaa: 1 adet poliçe okunmuştur. 1 adedi transfer sırasında transfere uygun bulunmamıştır. (Bilinmeyen bir hata oluştu)"));
                Assert.True(havuz.LogGeldi("OzelPolice: 1 Adet poliçe içerisinden 1 adet poliçe daha önce transfer edildi. (Excel okuma hatası)"));
                // There is one pooled policy per reader, E-1 and H-1, after two rounds.
                Assert.Equal(2, havuz.Servis.Havuz.Count);
                File.Delete(emaaDosyasi);
                File.Delete(hayatDosyasi);
            }
        }

        [Fact]
        public void AnUnreadableFileSendsNothing()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // This path is in the temp folder and the test never creates it.
                string eksik = Path.Combine(Path.GetTempPath(), "yok.xlsx");
                // The contents are a real xlsx package saved under a .csv extension.
                string csv = XlsxYazici.Yaz(new[] { new object[] { "Poliçe No" }, new object[] { "H-1" } }, ".csv");
                tEmaa emaa = new tEmaa { Dosya = eksik, epPolice = havuz.Adres };
                tQuickHayat hayat = new tQuickHayat { Dosya = csv, epPolice = havuz.Adres };
                tMagdeburger magdeburger = new tMagdeburger { Dosya = eksik, epPolice = havuz.Adres };

                Assert.Empty(emaa.Transfer());
                Assert.Empty(hayat.Transfer());
                Assert.Empty(magdeburger.Transfer());

                // Each reader reports the failed read in log and in a log line.
                Assert.Equal(new[] { Durum.Log(5), Durum.Log(5), Durum.Log(5) }, new[] { emaa.log, hayat.log, magdeburger.log });
                Assert.True(havuz.LogGeldi("Emaa: " + Durum.Log(5) + " (Bilinmeyen bir hata oluştu)"));
                // The quick-life reader signs its pool log lines as OzelPolice.
                Assert.True(havuz.LogGeldi("OzelPolice: " + Durum.Log(5) + " (Excel okuma hatası)"));
                Assert.True(havuz.LogGeldi("Magdeburger: " + Durum.Log(5) + " (Bilinmeyen bir hata oluştu)"));
                Assert.Empty(havuz.Servis.Havuz);
                File.Delete(csv);
            }
        }

        [Fact]
        public void APoolThatDoesNotAnswerIsReportedInLog()
        {
            EndpointAddress kapali;
            // The host is closed as soon as its address is copied, so the address points to a
            // loopback port nothing serves.
            using (TestHavuzu havuz = new TestHavuzu())
                kapali = havuz.Adres;
            string emaaDosyasi = XlsxYazici.Yaz(new[]
            {
                new object[] { "Liste" },
                new object[] { "Sıra", "Poliçe No", "Zeyil No", "Yenileme No", "Sigortalı Adı Soyadı / Unvan" },
                new object[] { 1, "E-1", "0", "0", "Ali Kaya" }
            });
            string hayatDosyasi = XlsxYazici.Yaz(new[] { new object[] { "Poliçe No", "Zeyil No", "Sigortalı Unvanı" }, new object[] { "H-1", "0", "ALI KAYA" } });
            string magdeburgerDosyasi = MagdeburgerTests.Dosya(new object[] { "M-1", "0", "0", null, null, "15/03/2024", null, 1, 1 });
            tEmaa emaa = new tEmaa { Dosya = emaaDosyasi, epPolice = kapali };
            tQuickHayat hayat = new tQuickHayat { Dosya = hayatDosyasi, epPolice = kapali };
            tMagdeburger magdeburger = new tMagdeburger { Dosya = magdeburgerDosyasi, epPolice = kapali };

            // Reading still succeeds without the pool, so each reader returns its one policy.
            Assert.Single(emaa.Transfer());
            Assert.Single(hayat.Transfer());
            Assert.Single(magdeburger.Transfer());

            // The failed send shows only in log, which is polled for up to ten seconds.
            Assert.True(TestHavuzu.Bekle(() => emaa.log == Durum.Log(5) && hayat.log == Durum.Log(5) && magdeburger.log == Durum.Log(5)));
            File.Delete(emaaDosyasi);
            File.Delete(hayatDosyasi);
            File.Delete(magdeburgerDosyasi);
        }
    }
}
