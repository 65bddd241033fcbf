using System;
using System.Globalization;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using ExcelDataReader;
using TBLibrary;

namespace TransferLibrary
{
    public class tQuickHayat
    {
        #region Props

        public bool SanalPos = false;

        public tbar.BarDurum barDurum = new tbar.BarDurum();

        public string log = string.Empty;

        public List<ServicePolice.HavuzKontrol> kontrol = new List<ServicePolice.HavuzKontrol>();

        public string kullaniciAdi = string.Empty;
        public string sifre = string.Empty;
        public string proxy = string.Empty;
        public bool isProxy = false;
        public string link = string.Empty;
        public string link2 = string.Empty;

        List<ServicePolice.PoliceSurrogate> havuzPoliceleri = new List<ServicePolice.PoliceSurrogate>();
        ServicePolice.PoliceSurrogate aktifPolice = new ServicePolice.PoliceSurrogate();
        public List<ServicePolice.PoliceSurrogate> police = new List<ServicePolice.PoliceSurrogate>();
        public List<ServicePolice.PoliceEklerSurregate> ekler = new List<ServicePolice.PoliceEklerSurregate>();

        string geciciMetin1 = string.Empty;
        string geciciMetin2 = string.Empty;
        public bool dur = false;
        public string baslangicTarihi = string.Empty;
        public string bitisTarihi = string.Empty;

        public int SirketSifre = 0;
        public string Dosya = string.Empty;
        string geciciMetin3 = string.Empty;
        public string Folder = string.Empty;
        public bool isFolder = false;
        public bool isDisAcente = false;
        string servisAdresi = "https://hayatsigorta.acentem.com.tr/acenteWebServisi.asmx";
        public string perKullanici = string.Empty;
        public string perSifre = string.Empty;
        public int IsOkunan = 0;
        public int IsTransfer = 0;
        public int Limit = 0;
        public TimeSpan Fark = new TimeSpan();
        System.Globalization.CultureInfo kultur = new System.Globalization.CultureInfo("en-US");
        public string SirketAdi = string.Empty;
        public int IsKaydedilen = 0;

        public string cappaTxt = string.Empty;
        public EndpointAddress epPolice;

        public int PerID = 0;

        public int IsKayitli = 0;
        public int IsHatali = 0;
        public bool isKosullu = false;
        string geciciMetin4 = string.Empty;
        string geciciMetin5 = string.Empty;
        public string acentekodu = string.Empty;
        #endregion Props

        #region Methods

        /// <summary>
        /// Reads the file, sends new policies to the pool service and returns the list that was
        /// sent. The pool call is asynchronous, so the list comes back before the server has
        /// answered.
        /// </summary>
        public List<ServicePolice.PoliceSurrogate> Transfer()
        {
            log = Durum.Log(0);
            barDurum.Durum++;

            LogYaz("Veri Okunuyor", string.Empty);
            try
            {
                excelOku(Dosya);
                log = Durum.Log(10);
                barDurum.Durum++;

                // The service is called only when at least one row is new; if rows were read but
                // all were already registered, only a log line is written.
                if (havuzPoliceleri.Count > 0)
                {
                    HavuzaGonder();
                }
                else if (IsOkunan > 0)
                {
                    LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinde havuza eklenecek police bulunamadı.", string.Empty);
                }
            }
            catch
            {
                log = Durum.Log(5);
                barDurum.Durum++;
                LogYaz(log, "Excel okuma hatası");
            }

            return havuzPoliceleri;
        }

        /// <summary>
        /// Posts havuzPoliceleri in one asynchronous batch; the results are counted in
        /// HavuzEkleTamamlandi.
        /// </summary>
        void HavuzaGonder()
        {
            LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinden " + IsTransfer.ToString() + " adet poliçe okundu.", string.Empty);

            ServicePolice.PoliceServiceClient client = new ServicePolice.PoliceServiceClient("BasicHttpBinding_PoliceService", this.epPolice);

            client.HavuzEkleSPCompleted += new EventHandler<ServicePolice.HavuzEkleSPCompletedEventArgs>(HavuzEkleTamamlandi);
            client.HavuzEkleSPAsync(perKullanici, perSifre, havuzPoliceleri);
        }

        /// <summary>
        /// The result strings are compared exactly as the service returns them. If any policy in
        /// the batch was saved, the "already registered" count is not logged.
        /// </summary>
        private void HavuzEkleTamamlandi(object sender, ServicePolice.HavuzEkleSPCompletedEventArgs e)
        {
            try
            {
                // e.Result throws when the call failed; the catch then sets log to the error
                // status and logs it.
                List<ServicePolice.PoliceSurrogate> list = e.Result;

                if (list.Count() > 0)
                {
                    if (list.Where(p => p.Result == "Police Kaydedildi").Count() > 0)
                    {
                        this.IsKaydedilen += list.Where(p => p.Result == "Police Kaydedildi").Count();
                        barDurum.Durum++;
                        LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinden " + IsKaydedilen.ToString() + " adet poliçe transfer edildi.", string.Empty);
                    }
                    else if (list.Where(p => p.Result == "Police Daha once kaydedilmiş.").Count() > 0)
                    {
                        var say = IsOkunan.ToString();
                        var siz = " Adet poliçe içerisinden ";
                        var xsay = list.Where(p => p.Result == "Police Daha once kaydedilmiş.").Count();
                        LogYaz(say + siz+xsay.ToString() + " adet poliçe daha önce transfer edildi.", "Excel okuma hatası");
                    }
                }
            }
            catch
            {
                log = Durum.Log(5);
                barDurum.Durum++;
                LogYaz(log, "Bilinmeyen bir hata oluştu");
            }
        }

        /// <summary>
        /// Every log line is an asynchronous service call of its own, sent without waiting, so the
        /// order in which lines arrive is not guaranteed.
        /// </summary>
        void LogYaz(string aciklama, string tanim)
        {
            ServicePolice.PoliceLogSurregate logKaydi = new ServicePolice.PoliceLogSurregate();
            logKaydi.TabloAdi = "OzelPolice";
            logKaydi.FormAdi = this.SirketAdi;
            logKaydi.IslemTarihi = DateTime.Now;
            logKaydi.LogIslemTipiNo = ServicePolice.PoliceLogIslemTipi.Transfer;
            logKaydi.LogAciklama = aciklama;
            logKaydi.LogTanim = tanim;
            logKaydi.PerID = this.PerID;

            ServicePolice.PoliceServiceClient logClient = new ServicePolice.PoliceServiceClient("BasicHttpBinding_PoliceService", this.epPolice);

            logClient.PoliceLogEkleAsync(this.perKullanici, this.perSifre, logKaydi);
        }

        /// <summary>
        /// Builds havuzPoliceleri from the first sheet and skips rows already in kontrol. A
        /// file-level error goes on to Transfer, which logs it; a row that fails is counted in
        /// IsHatali.
        /// </summary>
        public void excelOku(string dosyaYolu)
        {
            try
            {
                using (var stream = System.IO.File.Open(dosyaYolu, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    System.IO.FileInfo dosyaBilgisi = new System.IO.FileInfo(dosyaYolu);

                    ExcelDataReader.IExcelDataReader excelReader;
                    if (dosyaBilgisi.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
                        excelReader = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(stream);

                    else if (dosyaBilgisi.Extension.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                        excelReader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream);
                    else
                        throw new Exception("Excel dosyalarına izin verilmiyor.");

                    // This replaces the reader chosen by extension, so the extension check only
                    // serves to reject files that are neither .xls nor .xlsx; both readers share
                    // one stream.
                    excelReader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream);
                    int satir = 0;

                    // RowCount minus 2 is taken as the policy count, so IsOkunan assumes one
                    // header row plus one more non-policy row; a sheet with 10 rows reports 8.
                    IsOkunan = excelReader.RowCount - 2;
                    barDurum.Durum++;

                    PoliceBaslik baslik = new PoliceBaslik();

                    while (excelReader.Read())
                    {
                        try
                        {
                            // AsDataSet() re-reads the whole workbook on every row, so cost grows
                            // with rows squared; satir must stay in step with Read() so the
                            // DataSet row matches the reader position.
                            var hucreler = excelReader.AsDataSet().Tables[0].Rows[satir].ItemArray;

                            // Row 0 is the header and only records column positions in baslik; no
                            // policy is built from it, so the header must be the first row of the
                            // first sheet.
                            if (satir == 0)
                            {
                                for (int i = 0; i < excelReader.AsDataSet().Tables[0].Columns.Count; i++)
                                {
                                    if (hucreler[i] != null)
                                    {
                                        string ltrim = hucreler[i].ToString().Trim();
                                        // Header text must match these labels exactly after
                                        // trimming; an unmatched column keeps its index at
                                        // whatever PoliceBaslik sets, and later reads are guarded
                                        // by "> -1".
                                        switch (ltrim)
                                        {
                                            case "Acente Kodu":
                                                baslik.AcenteNo = i;
                                                break;
                                            case "Poliçe No":
                                            case "PoliceNo":
                                                baslik.PoliceNo = i;
                                                break;
                                            case "Zeyil No":
                                                baslik.ZeyilNo = i;
                                                break;
                                            case "İş / Yeni İş" :
                                                baslik.isAktif = i;
                                                break;
                                            case "Tarih Düzenlenme":
                                                baslik.TanzimTarihi = i;
                                                break;
                                            case "Start Date":
                                                baslik.BaslangicTarihi = i;
                                                break;
                                            case "End Date":
                                                baslik.BitisTarihi = i;
                                                break;
                                            case "Ürün Kodu":
                                                baslik.UrunKodu = i;
                                                break;
                                            case "Ürün Adı":
                                                baslik.UrunAdi = i;
                                                break;
                                            case "Sigortalı TQ No":
                                                baslik.TCKimlikNo = i;
                                                break;
                                            case "Sigortalı Unvanı":
                                                baslik.SigortaliUnvan = i;
                                                break;
                                            case "TQ No":
                                                baslik.SigortaEttirenTCKimlikNo = i;
                                                break;
                                            case "Sigorta Ettiren Unvanı":
                                                baslik.SigortaEttirenUnvan = i;
                                                break;
                                            case "Birth Date":
                                                baslik.SigortaliDogumTarihi = i;
                                                break;
                                            // Both "Acente Kodu" and "Acenteler" map to AcenteNo,
                                            // so whichever of the two appears further right wins.
                                            case "Acenteler":
                                                baslik.AcenteNo = i;
                                                break;
                                            case "Net Prim":
                                                baslik.NetPrim = i;
                                                break;
                                            case "Brüt Prim":
                                                baslik.BrutPrim = i;
                                                break;
                                            case "Komisyon Tutarı":
                                                baslik.Komisyon = i;
                                                break;  
                                            case "isSanalPos":
                                                baslik.SanalPos = i;
                                                break;
                                            case "DÖVİZ TİPİ":
                                                baslik.DovizTipi = i;
                                                break;
                                            case "Kur":
                                                baslik.Kur = i;
                                                break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var anahtar = new
                                {
                                    PoliceNo = default(string),
                                    ZeyilNo = default(string),
                                };

                                bool kayitli = false;
                                TransferLibrary.ServicePolice.PoliceSurrogate polxx = new ServicePolice.PoliceSurrogate();

                                // A data row whose first cell is empty is skipped entirely and is
                                // counted neither as transferred nor as already registered.
                                if (hucreler[0].ToString() != string.Empty)
                                {
                                    anahtar = new
                                    {
                                        PoliceNo = hucreler[baslik.PoliceNo].ToString(),
                                        ZeyilNo = hucreler[baslik.ZeyilNo].ToString(),
                                    };

                                    // A policy counts as already in the pool only when both
                                    // PoliceNo and ZeyilNo match an entry in kontrol, so each
                                    // endorsement is treated as a separate record.
                                    kayitli = kontrol.Exists(k => k.PoliceNo == anahtar.PoliceNo && k.ZeyilNo == anahtar.ZeyilNo);
                                    if (kayitli == false)
                                    {
                                        polxx.SirketAdi = "Hayat";
                                        polxx.SirketKodu = "193";
                                        polxx.Plaka = string.Empty;

                                        polxx.PoliceNo = anahtar.PoliceNo;
                                        polxx.ZeyilNo = anahtar.ZeyilNo;
                                        polxx.YenilemeNo = "0";


                                        if (baslik.AcenteNo > -1)
                                        {
                                            polxx.AcenteNo = hucreler[baslik.AcenteNo].ToString();
                                        }
                                        if (baslik.TanzimTarihi > -1)
                                        {
                                            // Slashes become dots before parsing, so "01/02/2020"
                                            // is read as "01.02.2020" in the current culture; the
                                            // day and month order depends on the machine culture.
                                            polxx.TanzimTarihi = DateTime.Parse(hucreler[baslik.TanzimTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.BaslangicTarihi > -1)
                                        {
                                            polxx.BaslangicTarihi = DateTime.Parse(hucreler[baslik.BaslangicTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.BitisTarihi > -1)
                                        {
                                            polxx.BitisTarihi = DateTime.Parse(hucreler[baslik.BitisTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.SigortaliUnvan > -1)
                                        {
                                            polxx.SigortaliUnvan = hucreler[baslik.SigortaliUnvan].ToString();
                                        }
                                        if (baslik.TCKimlikNo > -1 && hucreler[baslik.TCKimlikNo].ToString() != string.Empty)
                                        {
                                            polxx.TCVergiNo = hucreler[baslik.TCKimlikNo].ToString();
                                        }

                                        if (baslik.SigortaEttirenUnvan > -1)
                                        {
                                            polxx.SigortaEttirenAdi = hucreler[baslik.SigortaEttirenUnvan].ToString();
                                        }
                                        if (baslik.SigortaEttirenTCKimlikNo > -1 && hucreler[baslik.SigortaEttirenTCKimlikNo].ToString() != string.Empty)
                                        {
                                            polxx.SigortaEttirenTCVergi = hucreler[baslik.SigortaEttirenTCKimlikNo].ToString();
                                        }
                                        if (baslik.UrunKodu > -1)
                                        {
                                            polxx.UrunKodu = hucreler[baslik.UrunKodu].ToString();
                                        }
                                        if (baslik.UrunAdi > -1)
                                        {
                                            polxx.UrunAdi = hucreler[baslik.UrunAdi].ToString();
                                        }

                                        if (baslik.NetPrim > -1)
                                        {
                                            // NetPrim and BrutPrim use the current culture with no
                                            // empty check, so an empty or badly formatted cell
                                            // throws and the whole row is dropped by the row-level
                                            // catch.
                                            polxx.NetPrim = decimal.Parse(hucreler[baslik.NetPrim].ToString());
                                        }

                                        if (baslik.BrutPrim > -1)
                                        {
                                            polxx.BrutPrim = decimal.Parse(hucreler[baslik.BrutPrim].ToString());
                                        }

                                        if ((baslik.Komisyon > -1 && hucreler[baslik.Komisyon].ToString() != string.Empty))
                                        {
                                            polxx.Komisyon = Convert.ToDecimal(hucreler[baslik.Komisyon].ToString());
                                        }
                                        if (baslik.SigortaliDogumTarihi > -1)
                                        {
                                            polxx.SigortaliDogumTarihi = hucreler[baslik.SigortaliDogumTarihi].ToString();
                                        }

                                        if (baslik.DovizTipi > -1)
                                        {
                                            polxx.DovizTipi = hucreler[baslik.DovizTipi].ToString();
                                        }
                                        if (String.IsNullOrEmpty(polxx.DovizTipi))
                                        {
                                            polxx.DovizTipi = "TL";
                                        }

                                        try
                                        {
                                            // Kur is parsed with en-US, so the dot is the decimal
                                            // separator; a missing column or bad value leaves Kur
                                            // at 0, which the next step turns into 1.
                                            polxx.Kur = float.Parse(hucreler[baslik.Kur].ToString(), kultur);
                                        }
                                        catch
                                        {
                                        }

                                        // A zero rate becomes 1, so foreign amounts without a rate
                                        // are copied through unchanged; 100 USD with Kur 0 gives
                                        // NetPrimTL 100.
                                        if (polxx.Kur == 0)
                                        {
                                            polxx.Kur = 1;
                                        }
                                        // Ay and Yil come from TanzimTarihi, so without an issue
                                        // date column they come from the default DateTime, year 1
                                        // month 1.
                                        polxx.Ay = polxx.TanzimTarihi.Month;
                                        polxx.Yil = polxx.TanzimTarihi.Year;
                                        polxx.SirketID = 0;

                                        // The row's agency code wins; acentekodu is used only when
                                        // the sheet gives none.
                                        if (String.IsNullOrEmpty(polxx.AcenteNo))
                                        {
                                            polxx.AcenteNo = acentekodu;
                                        }

                                        try
                                        {
                                            // TL amounts are copied as they are; other currencies
                                            // are multiplied by Kur in decimal and rounded to 2
                                            // places, for example 123.45 × 30.5 = 3765.225, which
                                            // becomes 3765.22.
                                            if (polxx.DovizTipi == "TL")
                                            {
                                                polxx.NetPrimTL = polxx.NetPrim;
                                                polxx.BrutPrimTL = polxx.BrutPrim;
                                                polxx.KomisyonTL = polxx.Komisyon;
                                                polxx.GiderVergisiTL = polxx.GiderVergisi;
                                            }
                                            else
                                            {
                                                polxx.NetPrimTL = Math.Round(polxx.NetPrim * (decimal)polxx.Kur, 2);
                                                polxx.BrutPrimTL = Math.Round(polxx.BrutPrim * (decimal)polxx.Kur, 2);
                                                polxx.KomisyonTL = Math.Round(polxx.Komisyon * (decimal)polxx.Kur, 2);
                                                polxx.GiderVergisiTL = Math.Round(polxx.GiderVergisi * (decimal)polxx.Kur, 2);
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // An 11-character TCVergiNo splits the insured title at
                                        // the last space: "AHMET CAN YILMAZ" gives Adi "AHMET CAN"
                                        // and Soyadi "YILMAZ", kimlik type 0. Any other length
                                        // keeps the full title as the name, kimlik type 1.
                                        if (polxx.TCVergiNo != string.Empty && polxx.TCVergiNo != null)
                                        {
                                            if (polxx.TCVergiNo.Length == 11)
                                            {
                                                string valu = polxx.SigortaliUnvan;

                                                // A title with no space, or none, keeps the whole
                                                // title as the name and an empty surname.
                                                if (valu == null || valu.IndexOf(' ') < 0) valu += " ";
                                                polxx.SigortaliSoyadi = valu.Substring(valu.LastIndexOf(' '), valu.Length - valu.LastIndexOf(' ')).Trim();
                                                polxx.SigortaliAdi = valu.Substring(0, valu.LastIndexOf(' '));
                                                polxx.SKimlikTipi = 0;
                                            }
                                            else
                                            {
                                                polxx.SigortaliSoyadi = string.Empty;
                                                polxx.SKimlikTipi = 1;
                                            }
                                        }
                                        // With no insured number at all, the title is still split
                                        // into first and last name but SKimlikTipi is left unset.
                                        if (polxx.TCVergiNo == null)
                                        {
                                            string valu = polxx.SigortaliUnvan;
                                            if (valu == null || valu.IndexOf(' ') < 0) valu += " ";
                                            polxx.SigortaliSoyadi = valu.Substring(valu.LastIndexOf(' '), valu.Length - valu.LastIndexOf(' ')).Trim();
                                            polxx.SigortaliAdi = valu.Substring(0, valu.LastIndexOf(' '));
                                        }

                                        // The policyholder name is split with the same rule as the
                                        // insured name, but uses the policyholder tax number and
                                        // sets SEKimlikTipi.
                                        if (polxx.SigortaEttirenTCVergi != string.Empty && polxx.SigortaEttirenTCVergi != null)
                                        {
                                            if (polxx.SigortaEttirenTCVergi.Length == 11)
                                            {
                                                string valu = polxx.SigortaEttirenAdi;
                                                if (valu == null || valu.IndexOf(' ') < 0) valu += " ";
                                                polxx.SigortaEttirenSoyadi = valu.Substring(valu.LastIndexOf(' '), valu.Length - valu.LastIndexOf(' ')).Trim();
                                                polxx.SigortaEttirenAdi = valu.Substring(0, valu.LastIndexOf(' '));
                                                polxx.SEKimlikTipi = 0;
                                            }
                                            else
                                            {
                                                polxx.SigortaEttirenSoyadi = string.Empty;
                                                polxx.SEKimlikTipi = 1;
                                            }
                                        }
                                        if (polxx.SigortaEttirenTCVergi == null)
                                        {
                                            string valu = polxx.SigortaEttirenAdi;
                                            if (valu == null || valu.IndexOf(' ') < 0) valu += " ";
                                            polxx.SigortaEttirenSoyadi = valu.Substring(valu.LastIndexOf(' '), valu.Length - valu.LastIndexOf(' ')).Trim();
                                            polxx.SigortaEttirenAdi = valu.Substring(0, valu.LastIndexOf(' '));
                                        }

                                        // A birth date is parsed only when the insured and the
                                        // policyholder share the same number, including when both
                                        // are null; a parse failure leaves DogumTarihi unset.
                                        if (polxx.TCVergiNo == polxx.SigortaEttirenTCVergi)
                                        {
                                            try
                                            {
                                                polxx.DogumTarihi = DateTime.Parse(polxx.SigortaliDogumTarihi);
                                            }
                                            catch
                                            {
                                            }

                                        }

                                        try
                                        { 
                                            // The branch is found by matching the product code
                                            // against Branslar; an unknown code gets BransNo 19
                                            // with no Brans name.
                                            Branslar.Brans brans = Branslar.branslar.Find(B => B.BransKodu == polxx.UrunKodu);
                                            if (brans != null)
                                            {
                                                polxx.Brans = brans.BransAdi;
                                                polxx.BransNo = brans.BransNo;
                                            }
                                            else
                                            {
                                                polxx.BransNo = 19;
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // With a new-business column, only the exact text "YENİ
                                        // ÜRETİM" marks the policy active; without one, any
                                        // positive gross premium does. Column index 0 is treated
                                        // as missing here.
                                        if (baslik.isAktif > 0)
                                        {
                                            polxx.isAktif = hucreler[baslik.isAktif].ToString() == "YENİ ÜRETİM" ? true : false;
                                        }
                                        else
                                        {
                                            polxx.isAktif = polxx.BrutPrim > 0;
                                        }

                                        try
                                        {
                                            // ZeyilAdi is never filled from the sheet in this
                                            // method, so in practice only the ZeyilKodu default of
                                            // "0" applies.
                                            if (String.IsNullOrEmpty(polxx.ZeyilKodu))
                                            {
                                                polxx.ZeyilKodu = "0";
                                            }
                                            if (!String.IsNullOrEmpty(polxx.ZeyilAdi))
                                            {
                                                object[] zeyil = TransferLibrary.ZeyilTipi.Zeyil(polxx.ZeyilAdi.Trim(), polxx.SirketKodu);
                                                if (zeyil[0] != null)
                                                {
                                                    polxx.ZeyilKodu = zeyil[0] == null ? "0" : zeyil[0].ToString();
                                                    if (baslik.isAktif == 0 && zeyil[1] != null)
                                                    {
                                                        polxx.isAktif = bool.Parse(zeyil[1].ToString());
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // A foreign identity number is used only when neither
                                        // party has a number; it is copied to both parties with
                                        // kimlik type 2.
                                        if (baslik.YabanciKimlikNo > 0)
                                        {
                                            if (polxx.TCVergiNo == null && polxx.SigortaEttirenTCVergi == null)
                                            {
                                                polxx.TCVergiNo = hucreler[baslik.YabanciKimlikNo].ToString();
                                                polxx.SigortaEttirenTCVergi = polxx.TCVergiNo;
                                                polxx.SKimlikTipi = 2;
                                                polxx.SEKimlikTipi = 2;
                                            }
                                        }

                                        // At most one installment is created: the full gross
                                        // premium, dated at the issue date, unpaid and marked as
                                        // collected by the insurer. A zero premium leaves the list
                                        // empty.
                                        polxx.Taksit = new List<ServicePolice.TaksitlerSurregate>();
                                        if (polxx.BrutPrim != 0)
                                        {
                                            ServicePolice.TaksitlerSurregate taksit = new ServicePolice.TaksitlerSurregate();
                                            taksit.TaksitNo = 1;
                                            taksit.Tarih = polxx.TanzimTarihi;
                                            taksit.Tutar = polxx.BrutPrim;
                                            taksit.OdenenTutar = 0;
                                            taksit.SanalPos = polxx.SanalPos;
                                            taksit.isSirket = true;

                                            polxx.Taksit.Add(taksit);
                                        }
                                        havuzPoliceleri.Add(polxx);


                                        IsTransfer++;
                                        barDurum.Durum++;
                                    }
                                    else if (kayitli == true)
                                    {
                                        IsKayitli++;
                                    }
                                    // The progress bar advances once for every non-empty row and
                                    // once more for each new policy.
                                    barDurum.Durum++;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            IsHatali++;
                        }
                        satir++;
                        // This stops at the end of the sheet, once satir reaches the row count.
                        if (excelReader.RowCount <= satir)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Turns "yyyy-MM-dd..." into "dd.MM.yyyy" and pads single-digit parts, so "2020-3-5T..."
        /// becomes "05.03.2020"; a string shorter than 10 characters throws.
        /// </summary>
        public string TarihFormatDuzenle(string str, char op = '-')
        {
            string[] s = new string[3];
            s = str.Substring(0, 10).Split(op, 'T', ' ');
            if (s[2].Length == 1) s[2] = "0" + s[2];
            if (s[1].Length == 1) s[1] = "0" + s[1];
            return s[2] + '.' + s[1] + '.' + s[0];
        }
        #endregion Methods
    }
}
