/*
 * Checks tEmaa end to end against a pool started for each test. Each test writes or opens a
 * spreadsheet, points tEmaa at the pool's address, calls Transfer and compares the returned
 * PoliceSurrogate list with expected fields. Transfer returns the rows it read, while the pool
 * answers on another thread, so saved counts are checked through TestHavuzu.Bekle with a
 * condition. The sheets share one layout: a title row, a header row, then one row per policy, each
 * followed by rows that carry only an installment date and amount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TransferLibrary.ServicePolice;
using Xunit;

namespace TransferLibrary.Tests
{
    public class EmaaTests
    {
        [Fact]
        public void TransferSendsTheSheetsPoliciesToThePool()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // The row with only its last two cells filled becomes the policy's second
                // installment, not a new policy.
                string dosya = XlsxYazici.Yaz(new[]
                {
                    new object[] { "Emaa Sigorta Poliçe Listesi" },
                    new object[] { "Sıra", "Poliçe No", "Zeyil No", "Yenileme No", "Poliçe Tanzim Tarihi", "Sigortalı Adı Soyadı / Unvan",
                        "Sigortalı T.C. Kimlik No", "Net Prim Tutarı", "Brüt Prim Tutarı", "Komisyon Tutarı", "Gider Vergisi", "Güvence Hesap Payı",
                        "Trafik Geliştirme Fonu", "YSV", "Döviz Tipi", "Taksit Tarihi", "Taksit Tutarı" },
                    new object[] { 1, "E-1001", "0", "0", "05/03/2024", "Ali Veli Kaya", "12345678901", 1000.5, 1200.75, 100, 50, 10, 5, 3, "TL", "05/03/2024", 600.25 },
                    new object[] { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "05/04/2024", 600.5 }
                });
                tEmaa emaa = new tEmaa { Dosya = dosya, epPolice = havuz.Adres, perKullanici = "acente", perSifre = "sifre" };

                // Assert.Single fails unless exactly one policy came back, which shows that the
                // continuation row did not start a second one.
                PoliceSurrogate p = Assert.Single(emaa.Transfer());

                // The full name splits at its last space, so "Ali Veli Kaya" gives "Ali Veli" and
                // "Kaya"; "05/03/2024" is read day first as 5 March 2024, and TL amounts equal the
                // sheet values.
                Assert.Equal(new object[] { "E-1001", "Ali Veli", "Kaya", new DateTime(2024, 3, 5), 1200.75m, 100m, 50m, 10m, 5m, 3m },
                    new object[] { p.PoliceNo, p.SigortaliAdi, p.SigortaliSoyadi, p.TanzimTarihi, p.BrutPrimTL, p.KomisyonTL, p.GiderVergisiTL,
                        p.GuvenceHesapPayiTL, p.TrafikGelistirmeFonuTL, p.YSVTL });
                Assert.Equal(new[] { 600.25m, 600.5m }, p.Taksit.Select(t => t.Tutar));
                // IsKaydedilen is filled from the pool's answer, so it is waited for rather than
                // read at once.
                Assert.True(TestHavuzu.Bekle(() => emaa.IsKaydedilen == 1));
                Assert.Equal("E-1001", Assert.Single(havuz.Servis.Havuz).PoliceNo);
                // The log text counts the policies queued, here 1.
                Assert.True(havuz.LogGeldi("1 adedi transfer sırasına alınmıştır"));
                File.Delete(dosya);
            }
        }

        [Fact]
        public void XlsExportIsReadThroughTheBinaryReader()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // The path climbs five folders from the test output folder to reach the sample
                // .xls export.
                string dosya = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../example/samples/emaa.xls");
                // No credentials are set here, so perKullanici and perSifre keep whatever tEmaa
                // starts with.
                tEmaa emaa = new tEmaa { Dosya = dosya, epPolice = havuz.Adres };

                List<PoliceSurrogate> police = emaa.Transfer();

                Assert.Equal(new[] { "E-2024-0001", "E-2024-0002", "E-2024-0003" }, police.Select(p => p.PoliceNo));
                // The sample's first policy has two installment rows and the others one each.
                Assert.Equal(new[] { 2, 1, 1 }, police.Select(p => p.Taksit.Count));
                Assert.True(TestHavuzu.Bekle(() => emaa.IsKaydedilen == 3));
            }
        }

        [Fact]
        public void ExcelRowsFollowTheReadersRulesWithoutAYsvColumn()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // _ is a local holding null, used for empty cells to keep each row aligned with
                // the 18 headers.
                object _ = null;
                string dosya = XlsxYazici.Yaz(new[]
                {
                    new object[] { "Liste" },
                    new object[] { "Sıra", "Poliçe No", "Zeyil No", "Yenileme No", "Zeyil Adı", "Poliçe Tanzim Tarihi", "Sigortalı Adı Soyadı / Unvan",
                        "Sigortalı T.C. Kimlik No", "Sigortalı Vergi No", "Bedel Yabancı Kimlik No", "Net Prim Tutarı", "Brüt Prim Tutarı", "Döviz Tipi", "Kur",
                        "Bedel Plaka", "Sanal Pos", "Taksit Tarihi", "Taksit Tutarı" },
                    new object[] { 1, "K-1", "0", "0", _, "01/03/2024", "Kayitli Kisi", "11111111111", _, _, 10, 10, "TL", _, _, _, "01/03/2024", 10 },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "01/04/2024", 10 },
                    new object[] { 2, "R-2", "0", "0", "Ek Prim Zeyli", "02/03/2024", "Deniz Ticaret Ltd", _, "1234567890", _, 100, 120, "USD", "30.5",
                        "6ABC12", "Evet", "02/03/2024", 120 },
                    new object[] { 3, "R-3", "0", "0", "Bilinmeyen", "03/03/2024", "John Smith", _, _, "99123456789", 10, 10, "TL", _, _, _, _, _ },
                    new object[] { 4, "R-4", "0", "0", _, "04/03/2024", "Ayşe Demir", "12345678901", _, _, -400, -500, "TL", _, _, _, "04/03/2024", 250 },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "04/04/2024", 250 },
                    new object[] { 5, "R-5", "1", "0", "İptal Zeyli", "05/03/2024", "Can", "22222222222", _, _, 80, 100, "TL", _, _, _, _, _ }
                });
                tEmaa emaa = new tEmaa { Dosya = dosya, epPolice = havuz.Adres };
                // Marks K-1/0/0 as already in the pool, so that row is counted in IsKayitli and
                // left out of the result.
                emaa.kontrol.Add(new HavuzKontrol { PoliceNo = "K-1", ZeyilNo = "0", YenilemeNo = "0" });

                List<PoliceSurrogate> police = emaa.Transfer();

                Assert.Equal(1, emaa.IsKayitli);
                Assert.Equal(new[] { "R-2", "R-3", "R-4", "R-5" }, police.Select(p => p.PoliceNo));
                // The four remaining policies keep sheet order.
                PoliceSurrogate doviz = police[0], yabanci = police[1], iade = police[2], iptal = police[3];
                // A tax number keeps the whole name; a foreign currency is converted with Kur.
                Assert.Equal(new object[] { "Deniz Ticaret Ltd", "", 1, 3050m, 3660m, "06ABC12", "06ABC12", "Deniz Ticaret Ltd", true, "1" },
                    new object[] { doviz.SigortaliAdi, doviz.SigortaliSoyadi, doviz.SKimlikTipi, doviz.NetPrimTL, doviz.BrutPrimTL, doviz.Plaka,
                        doviz.Arac.Plaka, doviz.Arac.RuhsatSahibi, doviz.SanalPos, doviz.ZeyilKodu });
                // With no ID at all the foreign ID goes to both parties; an unknown endorsement keeps "0".
                Assert.Equal(new object[] { "John", "Smith", "99123456789", "99123456789", 2, 2, "0" },
                    new object[] { yabanci.SigortaliAdi, yabanci.SigortaliSoyadi, yabanci.TCVergiNo, yabanci.SigortaEttirenTCVergi, yabanci.SKimlikTipi,
                        yabanci.SEKimlikTipi, yabanci.ZeyilKodu });
                // An 11-digit ID splits the name, and the empty policyholder is taken from the insured.
                Assert.Equal(new object[] { "Ayşe", "Demir", 0, "Ayşe", "Demir", 0, false },
                    new object[] { iade.SigortaliAdi, iade.SigortaliSoyadi, iade.SKimlikTipi, iade.SigortaEttirenAdi, iade.SigortaEttirenSoyadi,
                        iade.SEKimlikTipi, iade.isAktif });
                // The sheet gives these installments as 250, and they come back as -250, matching
                // that row's negative premiums of -400 net and -500 gross.
                Assert.Equal(new[] { -250m, -250m }, iade.Taksit.Select(t => t.Tutar));
                // Installment numbers start again at 1 for each policy.
                Assert.Equal(new[] { 1, 2 }, iade.Taksit.Select(t => t.TaksitNo));
                // The endorsement table decides that a cancellation is inactive; a one-word name with an
                // 11-digit ID is kept whole and still reaches the policyholder.
                Assert.Equal(new object[] { "3", false, "Can", "", "Can" },
                    new object[] { iptal.ZeyilKodu, iptal.isAktif, iptal.SigortaliAdi, iptal.SigortaliSoyadi, iptal.SigortaEttirenAdi });
                File.Delete(dosya);
            }
        }
    }
}
