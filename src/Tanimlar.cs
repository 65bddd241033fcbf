using System.Collections.Generic;

namespace TransferLibrary
{
    /// <summary>
    /// Kind of identity number of the insured (SKimlikTipi) and of the policyholder (SEKimlikTipi).
    /// </summary>
    public enum SKimlikTipi
    {
        TCKIMLIK = 0,
        VERGI = 1,
        YABANCIKIMLIK = 2
    }

    /// <summary>
    /// The agency's branches. Readers find a policy's branch by the insurer's product code
    /// (UrunKodu or BransKodu) or by its endorsement code (one of the codes in ZeyilKodKullanir);
    /// a policy whose branch is not found gets BransNo 19.
    /// </summary>
    public class Branslar
    {
        public class Brans
        {
            public int BransNo;
            public string BransAdi;
            public string BransKodu;
            public string UrunKodu;
            public string ZeyilKodKullanir;
        }

        public static List<Brans> branslar = new List<Brans>
        {
            new Brans { BransNo = 1, BransAdi = "Kasko", BransKodu = "KSK", UrunKodu = "310", ZeyilKodKullanir = "K01 K02 K03" },
            new Brans { BransNo = 2, BransAdi = "Trafik", BransKodu = "TRF", UrunKodu = "320", ZeyilKodKullanir = "T01 T02 T03" },
            new Brans { BransNo = 3, BransAdi = "Konut", BransKodu = "KNT", UrunKodu = "210", ZeyilKodKullanir = "Y01 Y02" },
            new Brans { BransNo = 4, BransAdi = "DASK", BransKodu = "DSK", UrunKodu = "199", ZeyilKodKullanir = "D01" },
            new Brans { BransNo = 5, BransAdi = "Sağlık", BransKodu = "SGL", UrunKodu = "610", ZeyilKodKullanir = "S01 S02" },
            new Brans { BransNo = 6, BransAdi = "Hayat", BransKodu = "HYT", UrunKodu = "710", ZeyilKodKullanir = "H01 H02" },
            new Brans { BransNo = 7, BransAdi = "Ferdi Kaza", BransKodu = "FKZ", UrunKodu = "410", ZeyilKodKullanir = "F01" }
        };
    }

    /// <summary>
    /// The insurers' endorsements, by the name or code each insurer gives them, with the agency's
    /// endorsement code and whether the policy stays active after it.
    /// </summary>
    public static class ZeyilTipi
    {
        // şirket, şirketin zeyil adı ya da kodu, acentenin zeyil kodu, poliçe aktif mi
        static readonly string[,] zeyiller =
        {
            { "Emaa", "Yeni Poliçe", "0", "True" },
            { "Emaa", "Ek Prim Zeyli", "1", "True" },
            { "Emaa", "Prim İade Zeyli", "2", "True" },
            { "Emaa", "İptal Zeyli", "3", "False" },
            { "Magdeburger", "01", "1", "True" },
            { "Magdeburger", "02", "2", "True" },
            { "Magdeburger", "03", "3", "False" },
            { "193", "İptal", "3", "False" }
        };

        /// <summary>
        /// Returns { agency endorsement code, "True" or "False" for isAktif }, both null when the
        /// company has no endorsement of that name or code.
        /// </summary>
        public static string[] Zeyil(string adiYaDaKodu, string sirket)
        {
            string[] sonuc = new string[2];
            for (int i = 0; i < zeyiller.GetLength(0); i++)
            {
                if (zeyiller[i, 0] == sirket && zeyiller[i, 1] == adiYaDaKodu)
                {
                    sonuc[0] = zeyiller[i, 2];
                    sonuc[1] = zeyiller[i, 3];
                    break;
                }
            }
            return sonuc;
        }
    }
}
