/*
 * Tests for tMagdeburger, which reads a Magdeburger policy list sheet and sends it to a TestHavuzu
 * pool. Dosya builds every input the same way: two title rows, the fixed 21-column header row,
 * then the given data rows. A data row with only Taksit Tarihi and Taksit Tutarı filled adds an
 * instalment to the policy above it. The first test follows one policy from the sheet into the
 * pool. The second checks how cells become names, codes, instalments and vehicle dates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TransferLibrary.ServicePolice;
using Xunit;

namespace TransferLibrary.Tests
{
    public class MagdeburgerTests
    {
        /// <summary>
        /// Rows are positional, so each data row gives its values in this order and puts a null
        /// where a column is empty.
        /// </summary>
        static readonly object[] Basliklar = { "Poliçe No", "Zeyil No", "Yenileme No", "Zeyil Kodu", "Iptal", "Tanzim Tarihi", "Ürün Kodu",
            "Net Prim", "Brüt Prim", "Sigortali T.C. Kimlik No", "Sigortali Vergi Numarasi", "Sigortali Unvani", "Sigorta Ettiren T.C. Kimlik No",
            "Sigorta Ettiren Vergi Numarasi", "Sigorta Ettirenin Unvani", "Sanal Pos", "Taksit Tarihi", "Taksit Tutarı", "Plaka",
            "Trafik Tescil Tarihi", "Arac Trafik Cikti Tarihi" };

        internal static string Dosya(params object[][] satirlar)
        {
            // The title rows come first, which puts the header on the sheet's third row, and
            // Concat appends the caller's rows after it in their given order.
            return XlsxYazici.Yaz(new[] { new object[] { "Magdeburger Sigorta" }, new object[] { "Poliçe Listesi" }, Basliklar }.Concat(satirlar).ToArray());
        }

        [Fact]
        public void TransferSendsTheSheetsPoliciesToThePool()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                // The variable _ is an ordinary local holding null, used as a short filler so each
                // value stays under its header column.
                object _ = null;
                // The second row is a follow-up row holding only an instalment date and amount,
                // which becomes the policy's second 1200 instalment.
                string dosya = Dosya(
                    new object[] { "M-1", "0", "0", _, "HAYIR", "15/03/2024", "310", 2000, 2400, "12312312312", _, "Mehmet Öz", "12312312312", _,
                        "Mehmet Öz", "HAYIR", "15/03/2024", 1200 },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "15/04/2024", 1200 });
                tMagdeburger magdeburger = new tMagdeburger { Dosya = dosya, epPolice = havuz.Adres };

                PoliceSurrogate p = Assert.Single(magdeburger.Transfer());

                // The text date 15/03/2024 is read day first, giving 15 March 2024. Brüt Prim 2400
                // becomes BrutPrimTL, and Mehmet Öz splits into first name and surname. SirketKodu
                // is set by the reader, not taken from the sheet.
                Assert.Equal(new object[] { "M-1", "69", "Mehmet", "Öz", new DateTime(2024, 3, 15), 2400m },
                    new object[] { p.PoliceNo, p.SirketKodu, p.SigortaliAdi, p.SigortaliSoyadi, p.TanzimTarihi, p.BrutPrimTL });
                Assert.Equal(new[] { 1200m, 1200m }, p.Taksit.Select(t => t.Tutar));
                Assert.True(TestHavuzu.Bekle(() => magdeburger.IsKaydedilen == 1));
                // The pool receives that policy with both of its instalments.
                Assert.Equal(2, Assert.Single(havuz.Servis.Havuz).Taksit.Count);
                Assert.True(havuz.LogGeldi("1 adedi transfer sırasına alınmıştır"));
                File.Delete(dosya);
            }
        }

        [Fact]
        public void ExcelRowsFollowTheReadersRules()
        {
            using (TestHavuzu havuz = new TestHavuzu())
            {
                object _ = null;
                // The rows make three policies. M-1 endorsement 0 has two follow-up rows, the
                // first repeating the 15/04/2024 date. M-1 endorsement 1 has one follow-up row,
                // and M-2 has none. The first row's Trafik Tescil Tarihi is a date cell, while its
                // Arac Trafik Cikti Tarihi is text.
                string dosya = Dosya(
                    new object[] { "M-1", "0", "0", "03", "HAYIR", "15/03/2024", "310", 2000, 2400, "12312312312", _, "Ali Veli Kaya", "12312312312", _,
                        "Deniz Yilmaz", "EVET", "15/03/2024", 800, "34ABC123", new DateTime(2020, 1, 10), "10/01/2020" },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "15/04/2024", 800 },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "15/04/2024", 800 },
                    new object[] { "M-1", "1", "0", "02", "HAYIR", "16/03/2024", "310", -1, -1, "12312312312", _, "Ali Veli Kaya", "12312312312", _,
                        "Deniz Yilmaz", "HAYIR", "16/03/2024", -0.5 },
                    new object[] { _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, _, "16/04/2024", -0.5 },
                    new object[] { "M-2", "1", "0", "99", "EVET", new DateTime(2024, 3, 20), "999", 100, 150, _, _, _, "98765432109", _, "Ayşe Demir", "HAYIR", _, _ });
                tMagdeburger magdeburger = new tMagdeburger { Dosya = dosya, epPolice = havuz.Adres };

                List<PoliceSurrogate> police = magdeburger.Transfer();

                // Policies come back in sheet order, one per row that has a policy number;
                // follow-up rows never add one.
                Assert.Equal(new[] { "M-1", "M-1", "M-2" }, police.Select(p => p.PoliceNo));
                PoliceSurrogate kasko = police[0], iade = police[1], iptal = police[2];
                // The policyholder's name comes from its own column, split as an 11-digit ID.
                Assert.Equal(new object[] { "Ali Veli", "Kaya", "Deniz", "Yilmaz" },
                    new object[] { kasko.SigortaliAdi, kasko.SigortaliSoyadi, kasko.SigortaEttirenAdi, kasko.SigortaEttirenSoyadi });
                // Zeyil code 03 comes back as 3. Iptal HAYIR goes with isAktif true, product 310
                // with branch 1 Kasko, and Sanal Pos EVET with SanalPos true.
                Assert.Equal(new object[] { "3", true, 1, "Kasko", true }, new object[] { kasko.ZeyilKodu, kasko.isAktif, kasko.BransNo, kasko.Brans, kasko.SanalPos });
                // A repeated instalment date is not added twice.
                Assert.Equal(new[] { new DateTime(2024, 3, 15), new DateTime(2024, 4, 15) }, kasko.Taksit.Select(t => t.Tarih));
                // Instalment numbers count only the kept instalments, so with the repeated date
                // dropped they are 1 and 2.
                Assert.Equal(new[] { 1, 2 }, kasko.Taksit.Select(t => t.TaksitNo));
                // Each instalment carries the policy's Sanal Pos value.
                Assert.All(kasko.Taksit, t => Assert.True(t.SanalPos));
                // The vehicle's dates come from their own columns, a date cell included.
                Assert.Equal(new object[] { new DateTime(2020, 1, 10), new DateTime(2020, 1, 10) },
                    new object[] { kasko.Arac.TescilTarihi, kasko.Arac.TrafikCikisTarihi });
                // An endorsement's follow-up row goes to that endorsement; a refund's amount under 1 keeps its sign.
                Assert.Equal(new[] { -0.5m, -0.5m }, iade.Taksit.Select(t => t.Tutar));
                // With no insured, the insured is taken from the policyholder, who keeps its own ID; a
                // date cell is read as a date.
                Assert.Equal(new object[] { "Ayşe Demir", "Ayşe", "Demir", "98765432109", "98765432109", new DateTime(2024, 3, 20) },
                    new object[] { iptal.SigortaliUnvan, iptal.SigortaliAdi, iptal.SigortaliSoyadi, iptal.TCVergiNo, iptal.SigortaEttirenTCVergi,
                        iptal.TanzimTarihi });
                // Zeyil code 99 gives Bilinmiyor, Iptal EVET gives isAktif false, and product 999
                // falls back to branch 19.
                Assert.Equal(new object[] { "Bilinmiyor", false, 19, false }, new object[] { iptal.ZeyilKodu, iptal.isAktif, iptal.BransNo, iptal.SanalPos });
                File.Delete(dosya);
            }
        }
    }
}
