using System.Collections.Generic;
using System.IO;
using TransferLibrary.ServicePolice;
using Xunit;

namespace TransferLibrary.Tests
{
    public class EmaaTests
    {
        static readonly object[] Basliklar = { "Sıra", "Poliçe No", "Zeyil No", "Yenileme No", "Poliçe Tanzim Tarihi", "Poliçe Başlangıç Tarihi",
            "Poliçe Bitiş Tarihi", "Sigortalı Adı Soyadı / Unvan", "Sigortalı T.C. Kimlik No", "Sigortalı Vergi No", "Net Prim Tutarı",
            "Brüt Prim Tutarı", "Komisyon Tutarı", "Gider Vergisi", "Güvence Hesap Payı", "Trafik Geliştirme Fonu", "YSV", "Döviz Tipi", "Kur",
            "Taksit Tarihi", "Taksit Tutarı" };

        [Fact]
        public void TransferSendsTheSheetsPoliciesToThePool()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                string dosya = XlsxYazici.Yaz(new[]
                {
                    new object[] { "Emaa Sigorta Poliçe Listesi" },
                    Basliklar,
                    new object[] { 1, "E-1001", "0", "0", "05/03/2024", "05/03/2024", "05/03/2025", "Ali Veli Kaya", "12345678901", null,
                        1000.5, 1200.75, 100, 50, 10, 5, 3, "TL", null, "05/03/2024", 600.25 },
                    new object[] { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "05/04/2024", 600.5 }
                });
                tEmaa emaa = new tEmaa { Dosya = dosya, epPolice = havuz.Adres, perKullanici = "acente", perSifre = "sifre" };

                List<PoliceSurrogate> police = emaa.Transfer();

                Assert.Equal(1, emaa.IsOkunan);
                PoliceSurrogate p = Assert.Single(police);
                Assert.Equal("E-1001", p.PoliceNo);
                Assert.Equal("Ali Veli", p.SigortaliAdi);
                Assert.Equal("Kaya", p.SigortaliSoyadi);
                Assert.Equal(new System.DateTime(2024, 3, 5), p.TanzimTarihi);
                Assert.Equal(1200.75m, p.BrutPrimTL);
                Assert.Equal(3m, p.YSVTL);
                Assert.Equal(new[] { 600.25m, 600.5m }, p.Taksit.ConvertAll(t => t.Tutar));
                Assert.True(TestHavuzu.Bekle(() => emaa.IsKaydedilen == 1));
                Assert.Equal("E-1001", Assert.Single(havuz.Servis.Havuz).PoliceNo);
                Assert.True(havuz.LogGeldi("1 adedi transfer sırasına alınmıştır"));
                File.Delete(dosya);
            }
        }
    }
}
