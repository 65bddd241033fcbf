/*
 * Reads policy rows from the first sheet of an Excel file, turns each row not yet known into a
 * PoliceSurrogate, and sends the batch to the remote pool through PoliceServiceClient. Transfer
 * runs the whole job. It calls excelOku, which maps header text to column indexes from row 0 and
 * then builds policies from the later rows, counting rows that are skipped or that fail. If any
 * policies were built, HavuzaGonder starts an asynchronous HavuzEkleSP call, and its completion
 * handler counts the saved policies. Each stage writes a log record through LogYaz without waiting
 * and advances barDurum.Durum. Set epPolice, perKullanici, perSifre, Dosya and kontrol before
 * calling Transfer.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using ExcelDataReader;
using TBLibrary;

namespace TransferLibrary
{
    /// <summary>
    /// Holds the settings, counters and state of one transfer. In the shown code the counters and
    /// havuzPoliceleri are only ever added to, so a second Transfer on the same instance continues
    /// from the first run's values.
    /// </summary>
    public class tQuickHayat
    {
        #region Props

        public bool SanalPos = false;

        /// <summary>
        /// Progress counter. Transfer, excelOku and the completion handler each advance it once per
        /// stage or row, and nothing here resets it.
        /// </summary>
        public tbar.BarDurum barDurum = new tbar.BarDurum();

        /// <summary>
        /// Last status text from Durum.Log. Transfer sets it at the start, after reading and on
        /// failure, and the completion handler sets it when the service call fails.
        /// </summary>
        public string log = string.Empty;

        /// <summary>
        /// Keys already stored. A data row whose PoliceNo and ZeyilNo strings both match an entry
        /// exactly is counted in IsKayitli instead of being built.
        /// </summary>
        public List<ServicePolice.HavuzKontrol> kontrol = new List<ServicePolice.HavuzKontrol>();

        public string kullaniciAdi = string.Empty;
        public string sifre = string.Empty;
        public string proxy = string.Empty;
        public bool isProxy = false;
        public string link = string.Empty;
        public string link2 = string.Empty;

        /// <summary>
        /// Filled by excelOku. The same list object is sent by HavuzaGonder and returned by
        /// Transfer.
        /// </summary>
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
        /// <summary>
        /// Path of the Excel file that Transfer passes to excelOku.
        /// </summary>
        public string Dosya = string.Empty;
        string geciciMetin3 = string.Empty;
        public string Folder = string.Empty;
        public bool isFolder = false;
        public bool isDisAcente = false;
        string servisAdresi = "https://hayatsigorta.acentem.com.tr/acenteWebServisi.asmx";
        /// <summary>
        /// perKullanici and perSifre go with every service call made here: the pool insert and each
        /// log record.
        /// </summary>
        public string perKullanici = string.Empty;
        public string perSifre = string.Empty;
        /// <summary>
        /// IsOkunan is set once per read to the sheet's row count minus 2. IsTransfer counts the
        /// rows built into havuzPoliceleri.
        /// </summary>
        public int IsOkunan = 0;
        public int IsTransfer = 0;
        public int Limit = 0;
        public TimeSpan Fark = new TimeSpan();
        /// <summary>
        /// Used only to parse Kur, so the rate is read in the en-US number format. NetPrim,
        /// BrutPrim and Komisyon are parsed with the current culture instead.
        /// </summary>
        System.Globalization.CultureInfo kultur = new System.Globalization.CultureInfo("en-US");
        public string SirketAdi = string.Empty;
        /// <summary>
        /// Each completion callback adds to this, so the total grows across runs on the same
        /// instance.
        /// </summary>
        public int IsKaydedilen = 0;

        public string cappaTxt = string.Empty;
        /// <summary>
        /// Address given to every PoliceServiceClient created here, together with the
        /// BasicHttpBinding_PoliceService configuration name.
        /// </summary>
        public EndpointAddress epPolice;

        /// <summary>
        /// Copied into each log record that LogYaz sends.
        /// </summary>
        public int PerID = 0;

        /// <summary>
        /// IsKayitli counts rows skipped because kontrol already holds their key. IsHatali counts
        /// rows whose processing threw, the header row included.
        /// </summary>
        public int IsKayitli = 0;
        public int IsHatali = 0;
        public bool isKosullu = false;
        string geciciMetin4 = string.Empty;
        string geciciMetin5 = string.Empty;
        /// <summary>
        /// Agency number used when a row has no agency column or its agency cell is empty.
        /// </summary>
        public string acentekodu = string.Empty;
        #endregion Props

        #region Methods

        /// <summary>
        /// Runs one import: reads Dosya, starts sending any new policies, and returns
        /// havuzPoliceleri. The send is asynchronous, so the list can be returned before the
        /// service has answered, and IsKaydedilen is updated later by HavuzEkleTamamlandi. A
        /// failure while reading is logged here and not rethrown, and the returned list then holds
        /// the rows added before the failure.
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

                // When no new rows were built, nothing is sent. The "nothing to pool" note is
                // logged only if the sheet had more than two rows: a 3-row sheet gives IsOkunan 1
                // and logs it, while a 2-row sheet gives 0 and logs nothing more.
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
                // Uses the same status, Durum.Log(5), as the completion handler's failure path,
                // and sends that text as the log description.
                log = Durum.Log(5);
                barDurum.Durum++;
                LogYaz(log, "Excel okuma hatası");
            }

            return havuzPoliceleri;
        }

        /// <summary>
        /// Creates a client and starts the pool insert with havuzPoliceleri, then returns at once.
        /// The result arrives in HavuzEkleTamamlandi through the Completed event, which is why the
        /// handler is attached before the call starts.
        /// </summary>
        void HavuzaGonder()
        {
            // This message reports IsTransfer, the number of rows built, not the number saved; the
            // saved count is logged by the completion handler.
            LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinden " + IsTransfer.ToString() + " adet poliçe okundu.", string.Empty);

            ServicePolice.PoliceServiceClient client = new ServicePolice.PoliceServiceClient("BasicHttpBinding_PoliceService", this.epPolice);

            client.HavuzEkleSPCompleted += new EventHandler<ServicePolice.HavuzEkleSPCompletedEventArgs>(HavuzEkleTamamlandi);
            client.HavuzEkleSPAsync(perKullanici, perSifre, havuzPoliceleri);
        }

        /// <summary>
        /// Counts the entries whose Result is exactly the saved-policy text. It looks for
        /// already-saved entries only when none were saved. So the results [saved, saved, already
        /// saved] add 2 to IsKaydedilen and advance the bar once, and the already-saved entry is
        /// not logged. Results with any other text are neither counted nor logged.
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
                        // Uses += so totals from earlier callbacks on this instance are kept.
                        this.IsKaydedilen += list.Where(p => p.Result == "Police Kaydedildi").Count();
                        barDurum.Durum++;
                        LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinden " + IsKaydedilen.ToString() + " adet poliçe transfer edildi.", string.Empty);
                    }
                    else if (list.Where(p => p.Result == "Police Daha once kaydedilmiş.").Count() > 0)
                    {
                        LogYaz(IsOkunan.ToString() + " Adet poliçe içerisinden " + list.Where(p => p.Result == "Police Daha once kaydedilmiş.").Count().ToString() + " adet poliçe daha önce transfer edildi.", "Excel okuma hatası");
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
        /// Sends one log record with the table name OzelPolice, tagged with SirketAdi, PerID and
        /// the local time. Each call makes a new client, and the async call has no completion
        /// handler, so the caller goes on at once and the outcome of the write is not checked.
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
                // Opens the file read-only. The stream stays open until every row has been read
                // and is disposed when the using block ends.
                using (var stream = System.IO.File.Open(dosyaYolu, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    System.IO.FileInfo dosyaBilgisi = new System.IO.FileInfo(dosyaYolu);

                    ExcelDataReader.IExcelDataReader excelReader;
                    // Only .xls and .xlsx pass, in any letter case. Any other extension throws,
                    // and the exception reaches Transfer's catch.
                    if (dosyaBilgisi.Extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
                        excelReader = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(stream);

                    else if (dosyaBilgisi.Extension.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                        excelReader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream);
                    else
                        throw new Exception("Excel dosyalarına izin verilmiyor.");

                    // The rows are read through the reader that CreateReader makes on the same
                    // stream. The extension branch above only decides whether the method goes on.
                    excelReader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream);
                    int satir = 0;

                    // Example: a 12-row sheet gives IsOkunan 10. A sheet of 0 or 1 rows gives a
                    // negative value, which Transfer's IsOkunan > 0 check treats as nothing read.
                    IsOkunan = excelReader.RowCount - 2;
                    barDurum.Durum++;

                    // Holds the column index of each recognised header, filled from row 0. The
                    // checks below treat a negative index as a column that is not in the sheet.
                    PoliceBaslik baslik = new PoliceBaslik();

                    // satir counts rows alongside Read, so Rows[satir] in the data set is the row
                    // just read. It advances even when a row fails, which keeps the two in step.
                    while (excelReader.Read())
                    {
                        try
                        {
                            // Cells come from the first sheet's data table, where empty cells are
                            // DBNull and print as an empty string.
                            var hucreler = excelReader.AsDataSet().Tables[0].Rows[satir].ItemArray;

                            // Each header is trimmed and must match a case exactly, Turkish
                            // letters included; unknown headers are ignored. Acente Kodu and
                            // Acenteler both set AcenteNo, so the one further right wins. Poliçe
                            // No and PoliceNo share PoliceNo the same way.
                            if (satir == 0)
                            {
                                for (int i = 0; i < excelReader.AsDataSet().Tables[0].Columns.Count; i++)
                                {
                                    if (hucreler[i] != null)
                                    {
                                        string baslikMetni = hucreler[i].ToString().Trim();
                                        switch (baslikMetni)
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
                                // Declared with the same property names and types as the value
                                // assigned below, so both are one anonymous type and the
                                // reassignment compiles.
                                var anahtar = new
                                {
                                    PoliceNo = default(string),
                                    ZeyilNo = default(string),
                                };

                                bool kayitli = false;
                                ServicePolice.PoliceSurrogate yeniPolice = new ServicePolice.PoliceSurrogate();

                                // A row whose first cell is empty is skipped without being counted
                                // anywhere, whatever its other cells hold. The test looks at
                                // column 0, not at the PoliceNo column.
                                if (hucreler[0].ToString() != string.Empty)
                                {
                                    anahtar = new
                                    {
                                        PoliceNo = hucreler[baslik.PoliceNo].ToString(),
                                        ZeyilNo = hucreler[baslik.ZeyilNo].ToString(),
                                    };

                                    // Only kontrol is checked, so two rows with the same PoliceNo
                                    // and ZeyilNo in one file are both added. The comparison is
                                    // exact string equality, so "12" and "12 " count as different
                                    // keys.
                                    kayitli = kontrol.Exists(k => k.PoliceNo == anahtar.PoliceNo && k.ZeyilNo == anahtar.ZeyilNo);
                                    if (kayitli == false)
                                    {
                                        // The company name and code are fixed for every row. The
                                        // same code is what ZeyilTipi.Zeyil receives further down.
                                        yeniPolice.SirketAdi = "Hayat";
                                        yeniPolice.SirketKodu = "193";
                                        yeniPolice.Plaka = string.Empty;

                                        yeniPolice.PoliceNo = anahtar.PoliceNo;
                                        yeniPolice.ZeyilNo = anahtar.ZeyilNo;
                                        yeniPolice.YenilemeNo = "0";


                                        if (baslik.AcenteNo > -1)
                                        {
                                            yeniPolice.AcenteNo = hucreler[baslik.AcenteNo].ToString();
                                        }
                                        if (baslik.TanzimTarihi > -1)
                                        {
                                            // Slashes become dots and the text is parsed with the
                                            // current culture, so 05/03/2020 is parsed as
                                            // 05.03.2020. A cell that does not parse throws, and
                                            // the whole row is counted in IsHatali.
                                            yeniPolice.TanzimTarihi = DateTime.Parse(hucreler[baslik.TanzimTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.BaslangicTarihi > -1)
                                        {
                                            yeniPolice.BaslangicTarihi = DateTime.Parse(hucreler[baslik.BaslangicTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.BitisTarihi > -1)
                                        {
                                            yeniPolice.BitisTarihi = DateTime.Parse(hucreler[baslik.BitisTarihi].ToString().Replace('/', '.'));
                                        }
                                        if (baslik.SigortaliUnvan > -1)
                                        {
                                            yeniPolice.SigortaliUnvan = hucreler[baslik.SigortaliUnvan].ToString();
                                        }
                                        // TCVergiNo is set only from a non-empty cell, so an empty
                                        // cell leaves it as the new object had it. The null checks
                                        // below then decide how the title is split.
                                        if (baslik.TCKimlikNo > -1 && hucreler[baslik.TCKimlikNo].ToString() != string.Empty)
                                        {
                                            yeniPolice.TCVergiNo = hucreler[baslik.TCKimlikNo].ToString();
                                        }

                                        if (baslik.SigortaEttirenUnvan > -1)
                                        {
                                            yeniPolice.SigortaEttirenAdi = hucreler[baslik.SigortaEttirenUnvan].ToString();
                                        }
                                        if (baslik.SigortaEttirenTCKimlikNo > -1 && hucreler[baslik.SigortaEttirenTCKimlikNo].ToString() != string.Empty)
                                        {
                                            yeniPolice.SigortaEttirenTCVergi = hucreler[baslik.SigortaEttirenTCKimlikNo].ToString();
                                        }
                                        if (baslik.UrunKodu > -1)
                                        {
                                            yeniPolice.UrunKodu = hucreler[baslik.UrunKodu].ToString();
                                        }
                                        if (baslik.UrunAdi > -1)
                                        {
                                            yeniPolice.UrunAdi = hucreler[baslik.UrunAdi].ToString();
                                        }

                                        if (baslik.NetPrim > -1)
                                        {
                                            // decimal.Parse has no empty check here, so an empty
                                            // Net Prim or Brüt Prim cell fails the row. An empty
                                            // Komisyon cell is skipped instead.
                                            yeniPolice.NetPrim = decimal.Parse(hucreler[baslik.NetPrim].ToString());
                                        }

                                        if (baslik.BrutPrim > -1)
                                        {
                                            yeniPolice.BrutPrim = decimal.Parse(hucreler[baslik.BrutPrim].ToString());
                                        }

                                        if ((baslik.Komisyon > -1 && hucreler[baslik.Komisyon].ToString() != string.Empty))
                                        {
                                            yeniPolice.Komisyon = Convert.ToDecimal(hucreler[baslik.Komisyon].ToString());
                                        }
                                        if (baslik.SigortaliDogumTarihi > -1)
                                        {
                                            yeniPolice.SigortaliDogumTarihi = hucreler[baslik.SigortaliDogumTarihi].ToString();
                                        }

                                        if (baslik.DovizTipi > -1)
                                        {
                                            yeniPolice.DovizTipi = hucreler[baslik.DovizTipi].ToString();
                                        }
                                        // An empty or missing currency becomes TL, which selects
                                        // the copy branch of the conversion below.
                                        if (String.IsNullOrEmpty(yeniPolice.DovizTipi))
                                        {
                                            yeniPolice.DovizTipi = "TL";
                                        }

                                        // Any failure here is ignored and leaves Kur unchanged;
                                        // this includes a sheet with no Kur column. A zero rate
                                        // then becomes 1, so a foreign-currency row with no rate
                                        // converts 1:1.
                                        try
                                        {
                                            yeniPolice.Kur = float.Parse(hucreler[baslik.Kur].ToString(), kultur);
                                        }
                                        catch
                                        {
                                        }

                                        if (yeniPolice.Kur == 0)
                                        {
                                            yeniPolice.Kur = 1;
                                        }
                                        // Month and year follow TanzimTarihi, so they depend on
                                        // the Tarih Düzenlenme column being present and parsed.
                                        yeniPolice.Ay = yeniPolice.TanzimTarihi.Month;
                                        yeniPolice.Yil = yeniPolice.TanzimTarihi.Year;
                                        yeniPolice.SirketID = 0;

                                        if (String.IsNullOrEmpty(yeniPolice.AcenteNo))
                                        {
                                            yeniPolice.AcenteNo = acentekodu;
                                        }

                                        try
                                        {
                                            // TL amounts are copied as they are; other currencies
                                            // are multiplied by Kur in decimal and rounded to 2
                                            // places, for example 123.45 × 30.5 = 3765.225, which
                                            // becomes 3765.22.
                                            if (yeniPolice.DovizTipi == "TL")
                                            {
                                                yeniPolice.NetPrimTL = yeniPolice.NetPrim;
                                                yeniPolice.BrutPrimTL = yeniPolice.BrutPrim;
                                                yeniPolice.KomisyonTL = yeniPolice.Komisyon;
                                                yeniPolice.GiderVergisiTL = yeniPolice.GiderVergisi;
                                            }
                                            else
                                            {
                                                yeniPolice.NetPrimTL = Math.Round(yeniPolice.NetPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.BrutPrimTL = Math.Round(yeniPolice.BrutPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.KomisyonTL = Math.Round(yeniPolice.Komisyon * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.GiderVergisiTL = Math.Round(yeniPolice.GiderVergisi * (decimal)yeniPolice.Kur, 2);
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // An 11-character number counts as TCKIMLIK, and the title
                                        // is split into name and surname. Any other non-empty
                                        // number counts as VERGI: the surname is emptied and
                                        // SigortaliAdi is not set in that branch.
                                        if (yeniPolice.TCVergiNo != string.Empty && yeniPolice.TCVergiNo != null)
                                        {
                                            if (yeniPolice.TCVergiNo.Length == 11)
                                            {
                                                string tamAd = yeniPolice.SigortaliUnvan;

                                                // A title with no space, or none, keeps the whole
                                                // title as the name and an empty surname.
                                                if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                                // The surname is the text after the last space and
                                                // the name is the text before it, so "A B C" gives
                                                // name "A B" and surname "C". A null title becomes "
                                                // ", which gives an empty name and an empty surname.
                                                yeniPolice.SigortaliSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                                yeniPolice.SigortaliAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                                yeniPolice.SKimlikTipi = (int)SKimlikTipi.TCKIMLIK;
                                            }
                                            else
                                            {
                                                yeniPolice.SigortaliSoyadi = string.Empty;
                                                yeniPolice.SKimlikTipi = (int)SKimlikTipi.VERGI;
                                            }
                                        }
                                        // When there is no number at all, the title is still
                                        // split, but no identity type is set here.
                                        if (yeniPolice.TCVergiNo == null)
                                        {
                                            string tamAd = yeniPolice.SigortaliUnvan;
                                            if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                            yeniPolice.SigortaliSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                            yeniPolice.SigortaliAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                        }

                                        if (yeniPolice.SigortaEttirenTCVergi != string.Empty && yeniPolice.SigortaEttirenTCVergi != null)
                                        {
                                            if (yeniPolice.SigortaEttirenTCVergi.Length == 11)
                                            {
                                                string tamAd = yeniPolice.SigortaEttirenAdi;
                                                if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                                yeniPolice.SigortaEttirenSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                                // SigortaEttirenAdi is overwritten with the part
                                                // before the last space, so that field no longer
                                                // holds the full title.
                                                yeniPolice.SigortaEttirenAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                                yeniPolice.SEKimlikTipi = (int)SKimlikTipi.TCKIMLIK;
                                            }
                                            else
                                            {
                                                yeniPolice.SigortaEttirenSoyadi = string.Empty;
                                                yeniPolice.SEKimlikTipi = (int)SKimlikTipi.VERGI;
                                            }
                                        }
                                        if (yeniPolice.SigortaEttirenTCVergi == null)
                                        {
                                            string tamAd = yeniPolice.SigortaEttirenAdi;
                                            if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                            yeniPolice.SigortaEttirenSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                            yeniPolice.SigortaEttirenAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                        }

                                        // When the two numbers are equal, both unset included, the
                                        // insured's birth-date text is parsed into DogumTarihi. A
                                        // blank or unparsable value is ignored and leaves
                                        // DogumTarihi unset.
                                        if (yeniPolice.TCVergiNo == yeniPolice.SigortaEttirenTCVergi)
                                        {
                                            try
                                            {
                                                yeniPolice.DogumTarihi = DateTime.Parse(yeniPolice.SigortaliDogumTarihi);
                                            }
                                            catch
                                            {
                                            }

                                        }

                                        try
                                        { 
                                            // The product code is looked up in Branslar.branslar
                                            // by exact BransKodu. Without a match, BransNo becomes
                                            // 19 and Brans is left unset. Any exception in the
                                            // lookup is ignored.
                                            Branslar.Brans brans = Branslar.branslar.Find(B => B.BransKodu == yeniPolice.UrunKodu);
                                            if (brans != null)
                                            {
                                                yeniPolice.Brans = brans.BransAdi;
                                                yeniPolice.BransNo = brans.BransNo;
                                            }
                                            else
                                            {
                                                yeniPolice.BransNo = 19;
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // The test is > 0, so a status column found at index 0 is
                                        // treated as missing. With the column, only the exact text
                                        // YENİ ÜRETİM marks the row active. Without it, a positive
                                        // BrutPrim does, so a zero or negative premium gives an
                                        // inactive row.
                                        if (baslik.isAktif > 0)
                                        {
                                            yeniPolice.isAktif = hucreler[baslik.isAktif].ToString() == "YENİ ÜRETİM";
                                        }
                                        else
                                        {
                                            yeniPolice.isAktif = yeniPolice.BrutPrim > 0;
                                        }

                                        try
                                        {
                                            // ZeyilKodu defaults to "0". If ZeyilAdi has text, it
                                            // is looked up together with the company code. The
                                            // first returned item replaces the code, and when
                                            // baslik.isAktif is 0 the second item, parsed as a
                                            // bool, replaces isAktif. Any failure here is ignored.
                                            if (String.IsNullOrEmpty(yeniPolice.ZeyilKodu))
                                            {
                                                yeniPolice.ZeyilKodu = "0";
                                            }
                                            if (!String.IsNullOrEmpty(yeniPolice.ZeyilAdi))
                                            {
                                                object[] zeyil = ZeyilTipi.Zeyil(yeniPolice.ZeyilAdi.Trim(), yeniPolice.SirketKodu);
                                                if (zeyil[0] != null)
                                                {
                                                    yeniPolice.ZeyilKodu = zeyil[0] == null ? "0" : zeyil[0].ToString();
                                                    if (baslik.isAktif == 0 && zeyil[1] != null)
                                                    {
                                                        yeniPolice.isAktif = bool.Parse(zeyil[1].ToString());
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // No header in the switch above sets YabanciKimlikNo, so
                                        // this branch depends only on the value PoliceBaslik
                                        // starts with. When the branch runs and neither number is
                                        // set, the same value fills both numbers and both identity
                                        // types.
                                        if (baslik.YabanciKimlikNo > 0)
                                        {
                                            if (yeniPolice.TCVergiNo == null && yeniPolice.SigortaEttirenTCVergi == null)
                                            {
                                                yeniPolice.TCVergiNo = hucreler[baslik.YabanciKimlikNo].ToString();
                                                yeniPolice.SigortaEttirenTCVergi = yeniPolice.TCVergiNo;
                                                yeniPolice.SKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                                yeniPolice.SEKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                            }
                                        }

                                        // A non-zero BrutPrim, negative ones included, gives one
                                        // company installment for the whole premium, dated
                                        // TanzimTarihi, with nothing paid. A zero premium gives an
                                        // empty installment list.
                                        yeniPolice.Taksit = new List<ServicePolice.TaksitlerSurregate>();
                                        if (yeniPolice.BrutPrim != 0)
                                        {
                                            ServicePolice.TaksitlerSurregate taksit = new ServicePolice.TaksitlerSurregate();
                                            taksit.TaksitNo = 1;
                                            taksit.Tarih = yeniPolice.TanzimTarihi;
                                            taksit.Tutar = yeniPolice.BrutPrim;
                                            taksit.OdenenTutar = 0;
                                            taksit.SanalPos = yeniPolice.SanalPos;
                                            taksit.isSirket = true;

                                            yeniPolice.Taksit.Add(taksit);
                                        }
                                        // The Add comes after every step in the row that can
                                        // throw, so a failing row does not reach havuzPoliceleri.
                                        havuzPoliceleri.Add(yeniPolice);


                                        IsTransfer++;
                                        barDurum.Durum++;
                                    }
                                    else if (kayitli == true)
                                    {
                                        IsKayitli++;
                                    }
                                    // This step runs for every non-empty row. A newly built row
                                    // therefore moves the bar twice, and a row skipped by kontrol
                                    // moves it once.
                                    barDurum.Durum++;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A failed row is counted but not logged, and the loop goes on to the
                            // next row.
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
                // Rows added before the failure stay in havuzPoliceleri, and Transfer returns
                // them.
                throw;
            }
        }

        /// <summary>
        /// Turns "yyyy-MM-dd..." into "dd.MM.yyyy" and pads single-digit parts, so "2020-3-5T..."
        /// becomes "05.03.2020"; a string shorter than 10 characters throws.
        /// </summary>
        public string TarihFormatDuzenle(string str, char op = '-')
        {
            // Takes the first 10 characters and splits them on op, 'T' and space. With op '/',
            // "2021/12/31 00:00" becomes "2021/12/31" and returns "31.12.2021". Text that yields
            // fewer than three parts, such as "20211231xx", throws when s[2] is read.
            string[] s = str.Substring(0, 10).Split(op, 'T', ' ');
            if (s[2].Length == 1) s[2] = "0" + s[2];
            if (s[1].Length == 1) s[1] = "0" + s[1];
            return s[2] + '.' + s[1] + '.' + s[0];
        }
        #endregion Methods
    }
}
