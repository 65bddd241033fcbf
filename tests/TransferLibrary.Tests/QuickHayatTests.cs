/*
 * Tests for tQuickHayat, which reads a quick life sheet with a single header row and sends its
 * policies to a TestHavuzu pool. The first test follows one policy from the sheet into the pool.
 * The second puts several kinds of row in one sheet: an already pooled policy, a missing gross
 * premium, a foreign-currency row, an unknown product, a one-word title and a total row. It then
 * checks which rows come back and what fields they get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TransferLibrary.ServicePolice;
using Xunit;

namespace TransferLibrary.Tests
{
    public class QuickHayatTests
    {
        /// <summary>
        /// Data rows are positional and give their values in this column order.
        /// </summary>
        static readonly object[] Basliklar = { "Poliçe No", "Zeyil No", "Acente Kodu", "Tarih Düzenlenme", "Ürün Kodu", "Sigortalı TQ No",
            "Sigortalı Unvanı", "TQ No", "Sigorta Ettiren Unvanı", "Net Prim", "Brüt Prim", "DÖVİZ TİPİ", "Kur", "İş / Yeni İş" };

        [Fact]
        public void TransferSendsTheSheetsPoliciesToThePool()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                string dosya = XlsxYazici.Yaz(new[]
                {
                    Basliklar,
                    new object[] { "H-1", "0", "A-1", "10.03.2024", "HYT", "11122233344", "AHMET CAN YILMAZ", "11122233344", "AHMET CAN YILMAZ",
                        850.5, 900.25, "TL", null, "YENİ ÜRETİM" }
                });
                tQuickHayat hayat = new tQuickHayat { Dosya = dosya, epPolice = havuz.Adres };

                PoliceSurrogate p = Assert.Single(hayat.Transfer());

                // AHMET CAN YILMAZ splits into AHMET CAN and YILMAZ. Net Prim and Brüt Prim become
                // decimals, and for a TL row BrutPrimTL equals Brüt Prim. SirketKodu comes from
                // the reader.
                Assert.Equal(new object[] { "H-1", "193", "AHMET CAN", "YILMAZ", 850.5m, 900.25m },
                    new object[] { p.PoliceNo, p.SirketKodu, p.SigortaliAdi, p.SigortaliSoyadi, p.NetPrim, p.BrutPrimTL });
                Assert.True(TestHavuzu.Bekle(() => hayat.IsKaydedilen == 1));
                Assert.Equal("H-1", Assert.Single(havuz.Servis.Havuz).PoliceNo);
                Assert.True(havuz.LogGeldi("1 adet poliçe transfer edildi"));
                File.Delete(dosya);
            }
        }

        [Fact]
        public void ExcelRowsFollowTheReadersRules()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                object _ = null;
                // K-1 matches the pool check list, H-1 is in TL with an agency code, and H-2 is in
                // EUR at rate 33.25. H-3 has a one-word title and no ID, H-4 has no gross premium,
                // and the last row is a Toplam total.
                string dosya = XlsxYazici.Yaz(new[]
                {
                    Basliklar,
                    new object[] { "K-1", "0", _, "09.03.2024", "HYT", "11111111111", "KAYITLI KISI", "11111111111", "KAYITLI KISI", 1, 1, "TL", _, _ },
                    new object[] { "H-1", "0", "A-1", "10.03.2024", "HYT", "11122233344", "AHMET CAN YILMAZ", "11122233344", "AHMET CAN YILMAZ",
                        850.5, 900.25, "TL", _, "YENİ ÜRETİM" },
                    new object[] { "H-2", "0", _, "11.03.2024", "XXX", "5556667778", "ÖRNEK A.Ş.", "5556667778", "ÖRNEK A.Ş.", 123456.78, 135802.46,
                        "EUR", "33.25", "YENİLEME" },
                    new object[] { "H-3", "0", _, "12.03.2024", "HYT", _, "ÖRNEK", _, "ÖRNEK", 10, 10, "TL", _, _ },
                    new object[] { "H-4", "0", _, "13.03.2024", "HYT", "11122233344", "ALI KAYA", "11122233344", "ALI KAYA", 10, _, "TL", _, _ },
                    new object[] { _, _, _, _, _, _, "Toplam", _, _, 950.5, 1010.25 }
                });
                // acentekodu fills AcenteNo for a row whose Acente Kodu cell is empty, as H-2
                // shows.
                tQuickHayat hayat = new tQuickHayat { Dosya = dosya, epPolice = havuz.Adres, acentekodu = "ACENTE" };
                // A matching policy and endorsement number in kontrol makes K-1 count in IsKayitli
                // and keeps it out of the result.
                hayat.kontrol.Add(new HavuzKontrol { PoliceNo = "K-1", ZeyilNo = "0" });

                List<PoliceSurrogate> police = hayat.Transfer();

                // A row without a gross premium is counted as failed.
                Assert.Equal(new[] { 1, 1 }, new[] { hayat.IsKayitli, hayat.IsHatali });
                // Only H-1, H-2 and H-3 come back; K-1, H-4 and the Toplam row do not.
                Assert.Equal(new[] { "H-1", "H-2", "H-3" }, police.Select(p => p.PoliceNo));
                // For H-2 at 33.25, 123456.78 × 33.25 = 4104937.935, expected as 4104937.94.
                // Likewise 135802.46 × 33.25 = 4515431.795, expected as 4515431.80.
                PoliceSurrogate yeni = police[0], doviz = police[1], tekKelime = police[2];
                // An 11-digit ID gives kimlik type 0 for both insured and policyholder, and
                // product HYT gives branch 6, Hayat.
                Assert.Equal(new object[] { 0, 0, "A-1", 6, "Hayat", true }, new object[] { yeni.SKimlikTipi, yeni.SEKimlikTipi, yeni.AcenteNo,
                    yeni.BransNo, yeni.Brans, yeni.isAktif });
                TaksitlerSurregate taksit = Assert.Single(yeni.Taksit);
                // The single instalment is numbered 1, dated on Tarih Düzenlenme and equal to the
                // gross premium.
                Assert.Equal(new object[] { 1, new DateTime(2024, 3, 10), 900.25m }, new object[] { taksit.TaksitNo, taksit.Tarih, taksit.Tutar });
                // A tax number keeps the title and gives kimlik type 1; an unknown product falls back
                // to branch 19; the rate is read with a decimal point and converts to the cent.
                Assert.Equal(new object[] { "ÖRNEK A.Ş.", "", 1, "ACENTE", 19, null, false, 4104937.94m, 4515431.80m },
                    new object[] { doviz.SigortaliUnvan, doviz.SigortaliSoyadi, doviz.SKimlikTipi, doviz.AcenteNo, doviz.BransNo, doviz.Brans,
                        doviz.isAktif, doviz.NetPrimTL, doviz.BrutPrimTL });
                // A one-word title with no number is kept whole.
                Assert.Equal(new object[] { "ÖRNEK", "", "ÖRNEK", "" },
                    new object[] { tekKelime.SigortaliAdi, tekKelime.SigortaliSoyadi, tekKelime.SigortaEttirenAdi, tekKelime.SigortaEttirenSoyadi });
                File.Delete(dosya);
            }
        }
    }
}
