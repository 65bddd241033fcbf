/*
 * Builds policy records from a spreadsheet, or from a JSON table with the same column headings,
 * and sends the new ones to the policy web service. Transfer drives a run: excelOku fills
 * aktarimListesi from the file named in Dosya, HavuzaGonder sends that list without waiting, and
 * HavuzEkleTamamlandi counts the records the service accepted once the call returns. Both readers
 * first map heading texts to column positions in a PoliceBaslik. Each later row then becomes
 * either a new policy or an extra instalment of the policy read just before it. Rows whose key is
 * already in kontrol are skipped. Progress and results go out through LogYaz, the public counters
 * and barDurum.Durum, which all methods share, while CerezEkle keeps a separate small cookie list.
 */
namespace TransferLibrary
{
    using System;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using System.ServiceModel;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Globalization;
    using ServicePolice;
    using ExcelDataReader;
    using System.Data;
    using TBLibrary;


    /// <summary>
    /// Holds the settings a caller fills in before Transfer or jsonOku: service endpoint and
    /// credentials, default agency number, file path and the keys already registered. It also holds
    /// the counters and lists a run fills. One instance carries its state across calls, because the
    /// counters and aktarimListesi are only ever added to. A second run on the same instance
    /// therefore adds its numbers and records to those of the first.
    /// </summary>
    public class tEmaa
    {
        /// <summary>
        /// Progress counter shared by every method. Most steps add 1 to its Durum, including
        /// several steps for each policy row read. The value therefore grows with the number of
        /// rows rather than running up to a fixed total, and any display built on it has to allow
        /// for that.
        /// </summary>
        public tbar.BarDurum barDurum = new tbar.BarDurum();
        /// <summary>
        /// Default virtual-POS flag. In excelOku it is applied only to policies whose own row left
        /// the flag false. In jsonOku it turns the flag on for every row whenever it is true. The
        /// instalment records copy whatever flag their policy ends up with.
        /// </summary>
        public bool SanalPos;
        public bool dur;
        public bool isProxy;
        public int SirketSifre;
        public bool isFolder;
        /// <summary>
        /// Copied unchanged onto DisAcente of every policy that either reader adds to
        /// aktarimListesi.
        /// </summary>
        public bool isDisAcente;
        /// <summary>
        /// Count of policy rows read. excelOku counts a row only when the insured-name heading was
        /// found and that cell is not blank. jsonOku counts every policy row, whether it is
        /// registered or not. Transfer uses it to decide whether to log that nothing was left to
        /// send.
        /// </summary>
        public int IsOkunan;
        /// <summary>
        /// Count of policies added to aktarimListesi during reading. Rows matched in kontrol, and
        /// rows that threw before being added, are not counted here.
        /// </summary>
        public int IsTransfer;
        public int Limit;
        public TimeSpan Fark;
        /// <summary>
        /// Count of records the service returned as active. It grows only in HavuzEkleTamamlandi,
        /// which runs after the asynchronous send finishes, so it may not yet include the current
        /// run when Transfer returns.
        /// </summary>
        public int IsKaydedilen;
        /// <summary>
        /// Endpoint address used with the binding configuration named
        /// BasicHttpBinding_IPoliceService. Every service client this class creates uses it, both
        /// the client that sends policies and the one made for each log entry.
        /// </summary>
        public EndpointAddress epPolice;
        /// <summary>
        /// Keys of policies that are already registered. A row whose policy, endorsement and
        /// renewal numbers all equal one entry's is counted in IsKayitli instead of being
        /// transferred. The comparison is ordinal string equality, so 01 and 1 count as different
        /// numbers.
        /// </summary>
        public List<HavuzKontrol> kontrol = new List<HavuzKontrol>();
        /// <summary>
        /// Stored as PerID on every log record that LogYaz sends.
        /// </summary>
        public int PerID;
        /// <summary>
        /// Count of rows skipped because their three-part key was already in kontrol.
        /// </summary>
        public int IsKayitli;
        public int IsHatali;
        public bool isKosullu;

        /// <summary>
        /// Policies gathered by excelOku or jsonOku. Instalment-only rows are attached to entries
        /// found here by key. Transfer returns this same list, and HavuzaGonder sends it whole,
        /// including entries left from earlier runs on this instance.
        /// </summary>
        List<PoliceSurrogate> aktarimListesi = new List<PoliceSurrogate>();
        /// <summary>
        /// Last status text taken from Durum.Log. Transfer and the completion handler overwrite it,
        /// and on failure it is also sent as the log description.
        /// </summary>
        public string log = string.Empty;
        public string kullaniciAdi = string.Empty;
        public string sifre = string.Empty;
        public string proxy = string.Empty;
        public string link = string.Empty;
        public string link2 = string.Empty;
        string yardimciMetin1 = string.Empty;
        string yardimciMetin2 = string.Empty;
        public string baslangicTarihi = string.Empty;
        public string bitisTarihi = string.Empty;
        public string Dosya = string.Empty;
        string yardimciMetin3 = string.Empty;
        public string Folder = string.Empty;
        string kodMetni = "#EMAALLATR";
        /// <summary>
        /// Credentials passed with every service call, both when sending policies and when adding
        /// log entries.
        /// </summary>
        public string perKullanici = string.Empty;
        public string perSifre = string.Empty;
        /// <summary>
        /// Sent as FormAdi on every log record, next to the fixed table name, so log entries can be
        /// grouped by this value.
        /// </summary>
        public string SirketAdi = string.Empty;
        public string cappaTxt = string.Empty;
        string yardimciMetin4 = string.Empty;
        string geciciDosya = string.Empty;
        /// <summary>
        /// Agency number excelOku uses when the sheet has no Acente No heading. jsonOku has no such
        /// fallback and leaves AcenteNo unset in that case.
        /// </summary>
        public string acentekodu = string.Empty;
        CultureInfo kultur = new CultureInfo("tr-TR");
        public List<PoliceSurrogate> police = new List<PoliceSurrogate>();
        public List<PoliceEklerSurregate> ekler = new List<PoliceEklerSurregate>();
        /// <summary>
        /// Cookies collected by CerezEkle. A new name is added only while fewer than 8 cookies are
        /// held, but names already present are always updated.
        /// </summary>
        public List<CookieBilgisi> kukiler = new List<CookieBilgisi>();
        PoliceSurrogate seciliPolice = new PoliceSurrogate();

        /// <summary>
        /// Merges cookies from header-style text into kukiler. The text is split on commas, and any
        /// part that begins with a space is passed over, so the continuation of a value that itself
        /// holds a comma followed by a space is dropped. In each remaining part, the name runs up
        /// to the first '=' and the value runs up to the first ';'. For example, SID=abc; path=/
        /// gives the name SID and the value abc. Path and domain are always set to '/' and alanAdi,
        /// whatever the part said.
        /// </summary>
        private void CerezEkle(string cerezler, string alanAdi)
        {
            try
            {
                // The try wraps the whole loop. A part that throws, such as an empty part or one
                // without '=' or ';', therefore ends processing of every part after it. Cookies
                // merged before that point stay in kukiler.
                foreach (string cerez in cerezler.Split(','))
                {
                    if (cerez.Substring(0, 1) != " ")
                    {

                        CookieBilgisi mevcutCerez;
                        int esitlikIndeksi = cerez.IndexOf("=");
                        int noktaliVirgulIndeksi = cerez.IndexOf(";");

                        CookieBilgisi yeniCerez = new CookieBilgisi();
                        yeniCerez.Name = cerez.Substring(0, esitlikIndeksi);
                        yeniCerez.Value = cerez.Substring(esitlikIndeksi + 1, noktaliVirgulIndeksi - esitlikIndeksi - 1);
                        // Names are matched case-sensitively, and the first match is updated in
                        // place. An existing cookie keeps its old expiry and has its value
                        // replaced, even by an empty value.
                        mevcutCerez = kukiler.Where(kuki => kuki.Name == yeniCerez.Name).FirstOrDefault();
                        if (mevcutCerez != null)
                        {
                            mevcutCerez.Path = "/";
                            mevcutCerez.Value = yeniCerez.Value;
                            mevcutCerez.Domain = alanAdi;
                        }
                        else
                        {
                            // A new cookie needs a non-empty value and a free slot. With 8 cookies
                            // already held it is dropped without notice. Its expiry is one year
                            // from the local clock.
                            if (yeniCerez.Value != string.Empty & kukiler.Count < 8)
                            {
                                yeniCerez.Path = "/";
                                yeniCerez.Domain = alanAdi;
                                yeniCerez.Expires = DateTime.Now.AddYears(1);
                                kukiler.Add(yeniCerez);
                            }
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Runs one import from the file named in Dosya. It reads the sheet into aktarimListesi,
        /// starts sending the list with HavuzaGonder when it holds any entries, and returns the
        /// list at once. The service's answer arrives later through HavuzEkleTamamlandi. With an
        /// empty Dosya nothing is read, and only entries already in the list from earlier runs
        /// would be sent.
        /// </summary>
        public List<PoliceSurrogate> Transfer()
        {
            // The start message is logged before the file is opened, so a run that fails on open
            // still leaves its start in the log.
            log = Durum.Log(0);
            barDurum.Durum += 1;
            LogYaz("Dosya taranmaya başlıyor", string.Empty);

            // excelOku rethrows whatever escapes its row loop, such as a missing or unreadable
            // file. Such failures land in the catch below and are logged with the error status, so
            // they do not reach the caller, who still gets the list back.
            try
            {
                if (Dosya != string.Empty)
                {
                    excelOku(Dosya);
                }
                log = Durum.Log(10);
                barDurum.Durum += 1;

                // Two cases send nothing. When rows were read but every one was registered or
                // lacked a policy number, a message with the read count is logged. When nothing
                // was read at all, not even that message is written.
                if (aktarimListesi.Count > 0)
                {
                    HavuzaGonder();
                }
                else
                {
                    if (IsOkunan > 0)
                    {
                        LogYaz(IsOkunan + " adet poliçe bilgisi okunmuştur. Aktarılacak veri bulunamadı.", string.Empty);
                    }
                }
            }
            catch
            {
                log = Durum.Log(5);
                barDurum.Durum += 1;
                LogYaz(log, "Bilinmeyen bir hata oluştu");
            }
            return aktarimListesi;
        }



        /// <summary>
        /// Starts the send of aktarimListesi and returns without waiting. It first logs the
        /// counters as they stand: with 12 rows read and 9 found suitable, the message carries 12
        /// and 9. The completion handler is attached before the call starts, so it is in place when
        /// the result comes back. A new client is created for each send.
        /// </summary>
        private void HavuzaGonder()
        {

            LogYaz(IsOkunan + " adet poliçe okunmuştur. " + IsTransfer + " adet transfere uygun bulunmuştur. Transfer başlatılıyor...", string.Empty);

            PoliceServiceClient servis = new PoliceServiceClient("BasicHttpBinding_IPoliceService", epPolice);
            servis.HavuzEkleSPCompleted += HavuzEkleTamamlandi;
            servis.HavuzEkleSPAsync(perKullanici, perSifre, aktarimListesi);
        }
        /// <summary>
        /// Counts the records the service returned with isAktif set and adds them to IsKaydedilen.
        /// If none are active, it logs how many were rejected instead. e.Result throws when the
        /// call failed or was cancelled; the catch then sets log to the error status and logs it.
        /// </summary>
        private void HavuzEkleTamamlandi(object sender, HavuzEkleSPCompletedEventArgs e)
        {
            try
            {
                // An empty result list leaves both the counters and the log untouched.
                List<PoliceSurrogate> sonuc = e.Result;
                if (sonuc.Count() > 0)
                {

                    // Rejected records are reported only when none was accepted. With 5 returned
                    // and 3 active, IsKaydedilen grows by 3 and the other 2 go unmentioned. With 5
                    // returned and none active, the message counts all 5 as unsuitable.
                    if (sonuc.Where(p => p.isAktif == true).Count() > 0)
                    {
                        IsKaydedilen += sonuc.Where(p => p.isAktif == true).Count();
                        barDurum.Durum += 1;
                        LogYaz(IsOkunan + " adet poliçe okunmuştur. " + IsKaydedilen + " adedi transfer sırasına alınmıştır.", string.Empty);
                    }
                    else if (sonuc.Where(p => p.isAktif != true).Count() > 0)
                    {
                        LogYaz(IsOkunan + " adet poliçe okunmuştur. " + sonuc.Where(p => p.isAktif != true).Count() + " adedi transfer sırasında transfere uygun bulunmamıştır.", "Bilinmeyen bir hata oluştu");

                    }

                }
            }

            catch
            {
                log = Durum.Log(5);
                barDurum.Durum += 1;
                LogYaz(log, "Bilinmeyen bir hata oluştu");
            }
        }
        /// <summary>
        /// Sends one transfer-type log entry through a new service client and does not wait for the
        /// result, so a failed log call goes unnoticed here. aciklama carries the message. tanim
        /// carries a short label, which is empty for ordinary progress and holds an error text on
        /// failure. The table name is fixed and the form name comes from SirketAdi, so entries from
        /// this class can be picked out by those two fields.
        /// </summary>
        private void LogYaz(string aciklama, string tanim)
        {
            PoliceLogSurregate logKaydi = new PoliceLogSurregate();
            logKaydi.TabloAdi = "Emaa";
            logKaydi.FormAdi = SirketAdi;
            logKaydi.IslemTarihi = DateTime.Now;
            logKaydi.LogIslemTipiNo = PoliceLogIslemTipi.Transfer;
            logKaydi.LogAciklama = aciklama;
            logKaydi.LogTanim = tanim;
            logKaydi.PerID = PerID;

            PoliceServiceClient servis = new PoliceServiceClient("BasicHttpBinding_IPoliceService", epPolice);
            servis.PoliceLogEkleAsync(perKullanici, perSifre, logKaydi);
        }



        /// <summary>
        /// Parses the sheet row by row. Row 1 of the first table holds the headings, and they are
        /// mapped to column indexes in a PoliceBaslik. Later rows either start a policy, when they
        /// have a policy number, or add an instalment to the policy last started, when they have
        /// only an instalment amount. A failed row is skipped; any other exception ends the read
        /// and goes on to Transfer, which logs it.
        /// </summary>
        public void excelOku(string dosyaYolu)
        {
            try
            {
                // The file is read fully into memory so ExcelDataReader works on a seekable copy,
                // and the file is closed right after.
                FileStream dosyaAkisi = new FileStream(dosyaYolu, FileMode.Open, FileAccess.Read);
                BinaryReader okuyucu = new BinaryReader(dosyaAkisi);

                int dosyaBoyu = (int)new FileInfo(dosyaYolu).Length;
                MemoryStream bellek = new MemoryStream(okuyucu.ReadBytes(dosyaBoyu));
                okuyucu.Close();

                // Names ending in .xls, in any letter case, go to the binary-format reader. Every
                // other name goes to the reader that works out the format from the content. For
                // example, report.XLS is read as binary, while report.xlsx is detected.
                IExcelDataReader excelOkuyucu = dosyaYolu.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? ExcelReaderFactory.CreateBinaryReader(bellek) : ExcelReaderFactory.CreateReader(bellek);

                // Index into the rows of the first table. It starts at 1 and advances once per
                // Read call, so Read only paces the loop while the cell values come from the
                // DataSet. Row 0 of the table is never looked at.
                int satirNo = 1;

                // These keep the key of the last policy row from one pass to the next, so an
                // instalment-only row further down can find its policy in aktarimListesi. All of
                // one policy's rows must therefore follow its policy row, with no other policy row
                // in between.
                string policeNo = string.Empty;
                string zeyilNo = string.Empty;
                string yenilemeNo = string.Empty;

                // Filled once from the heading row and used for every later row. A heading that
                // does not match a case exactly, including letter case, spacing and Turkish
                // letters, leaves its position at whatever PoliceBaslik starts with. The row code
                // below reads most optional fields only when their position is above 0.
                PoliceBaslik baslik = new PoliceBaslik();
                while (excelOkuyucu.Read())
                {
                    PoliceSurrogate yeniPolice = new PoliceSurrogate();

                    // The sheet is turned into a DataSet on each pass, and only row satirNo of its
                    // first table is used. Cells that are empty in the sheet arrive as DBNull,
                    // whose ToString gives an empty string, so the empty-string tests below treat
                    // blank cells as missing.
                    object[] satir = excelOkuyucu.AsDataSet().Tables[0].Rows[satirNo].ItemArray;
                    try
                    {
                        // Heading matching is a plain switch on the cell text, so each heading
                        // must match character for character. If the same heading appears in two
                        // columns, the later column wins because k rises from left to right.
                        if (satirNo == 1)
                        {
                            // k walks the column positions of the heading row. A null cell is
                            // passed over, and a heading text that matches no case is ignored
                            // without notice.
                            for (int k = 0; k <= excelOkuyucu.FieldCount; k++)
                            {
                                if (satir[k] != null)
                                {
                                    string alanAdi = satir[k].ToString();
                                    switch (alanAdi)
                                    {
                                        case "Acente No":
                                            baslik.AcenteNo = k;
                                            break;
                                        case "Poliçe No":
                                            baslik.PoliceNo = k;
                                            break;
                                        case "Zeyil No":
                                            baslik.ZeyilNo = k;
                                            break;
                                        case "Yenileme No":
                                            baslik.YenilemeNo = k;
                                            break;
                                        case "Poliçe Tanzim Tarihi":
                                            baslik.TanzimTarihi = k;
                                            break;
                                        case "Poliçe Başlangıç Tarihi":
                                            baslik.BaslangicTarihi = k;
                                            break;
                                        case "Poliçe Bitiş Tarihi":
                                            baslik.BitisTarihi = k;
                                            break;
                                        case "Döviz Tipi":
                                            baslik.DovizTipi = k;
                                            break;
                                        case "Kur":
                                            baslik.Kur = k;
                                            break;
                                        case "Gider Vergisi":
                                            baslik.GiderVergisi = k;
                                            break;
                                        case "Güvence Hesap Payı":
                                            baslik.GuvenceHesapPayi = k;
                                            break;
                                        case "Trafik Geliştirme Fonu":
                                            baslik.TrafikGelistirmeFonu = k;
                                            break;
                                        case "YSV":
                                            baslik.YSV = k;
                                            break;
                                        case "Net Prim Tutarı":
                                            baslik.NetPrim = k;
                                            break;
                                        case "Brüt Prim Tutarı":
                                            baslik.BrutPrim = k;
                                            break;
                                        case "Komisyon Tutarı":
                                            baslik.Komisyon = k;
                                            break;
                                        case "Bedel Plaka":
                                            baslik.Plaka = k;
                                            break;
                                        case "Bedel Rizik Adres":
                                            baslik.RizikoAdres = k;
                                            break;
                                        case "Bedel Yabancı Kimlik No":
                                            baslik.YabanciKimlikNo = k;
                                            break;
                                        case "Taksit Tarihi":
                                            baslik.TaksitTarihi = k;
                                            break;
                                        case "Taksit Tutarı":
                                            baslik.TaksitTutari = k;
                                            break;
                                        case "Poliçe Ürünü":
                                            baslik.UrunAdi = k;
                                            break;
                                        case "Sigorta Ettiren Ürün Kodu":
                                            baslik.UrunKodu = k;
                                            break;
                                        case "Sigorta Ettiren Adresi":
                                            baslik.SigortaEttirenAdresi = k;
                                            break;
                                        case "Sigorta Ettiren Doğum Tarihi":
                                            baslik.DogumTarihi = k;
                                            break;
                                        case "Sigorta Ettiren E-Posta":
                                            baslik.SigortaEttirenEPosta = k;
                                            break;
                                        case "Sigorta Ettiren T.C. Kimlik No":
                                            baslik.SigortaEttirenTCKimlikNo = k;
                                            break;
                                        case "Sigorta Ettiren Vergi No":
                                            baslik.SigortaEttirenVergiNo = k;
                                            break;
                                        case "Sigorta Ettiren Il Adi":
                                            baslik.SigortaEttirenIlAdi = k;
                                            break;
                                        case "Sigorta Ettiren Ilce Adi":
                                            baslik.SigortaEttirenIlceAdi = k;
                                            break;
                                        case "Sigorta Ettiren Adı Soyadı / Unvan":
                                            baslik.SigortaEttirenAdi = k;
                                            break;
                                        case "Sigortalı Adresi":
                                            baslik.SigortaliAdres = k;
                                            break;
                                        case "Sigortalı Doğum Tarihi":
                                            baslik.SigortaliDogumTarihi = k;
                                            break;
                                        case "Sigortalı E-Posta":
                                            baslik.SigortaliEPosta = k;
                                            break;
                                        case "Sigortalı İl Adı":
                                            baslik.SigortaliIlAdi = k;
                                            break;
                                        case "Sigortalı İlçe Adı":
                                            baslik.SigortaliIlceAdi = k;
                                            break;
                                        case "Sigortalı T.C. Kimlik No":
                                            baslik.TCKimlikNo = k;
                                            break;
                                        case "Sigortalı Vergi No":
                                            baslik.VergiNo = k;
                                            break;
                                        case "Sigortalı Adı Soyadı / Unvan":
                                            baslik.SigortaliAdi = k;
                                            break;
                                        case "Dain-i Murtehin":
                                            baslik.DainMurtehin = k;
                                            break;
                                        case "Sanal Pos":
                                            baslik.SanalPos = k;
                                            break;
                                        case "Önceki Sigorta Şirketi Kodu":
                                            baslik.OncekiSirketKodu = k;
                                            break;
                                        case "Önceki Acente Kodu":
                                            baslik.OncekiAcenteKodu = k;
                                            break;
                                        case "Önceki Poliçe Numarası":
                                            baslik.OncekiPoliceNo = k;
                                            break;
                                        case "Önceki Yenileme No":
                                            baslik.OncekiYenilemeNo = k;
                                            break;
                                        case "Araç Model Yılı":
                                            baslik.AracModelYili = k;
                                            break;
                                        case "Araç Markası":
                                            baslik.AracMarkasi = k;
                                            break;
                                        case "Marka Kodu":
                                            baslik.MarkaKodu = k;
                                            break;
                                        case "Tip Kodu":
                                            baslik.TipKodu = k;
                                            break;
                                        case "Tescil Belge Seri No":
                                            baslik.TescilBelge = k;
                                            break;
                                        case "Araç Kullanım Tarzı":
                                            baslik.AracKullanimTarzi = k;
                                            break;
                                        case "Marka / Tip":
                                            baslik.AracMarkaTipi = k;
                                            break;
                                        case "Motor No":
                                            baslik.AracMotorNo = k;
                                            break;
                                        case "Şasi No":
                                            baslik.AracSasiNo = k;
                                            break;
                                        case "Tescil Tarihi":
                                            baslik.TrafikTescilTarihi = k;
                                            break;
                                        case "Trafikten Çıkış Tarihi":
                                            baslik.AracTrafikCikis = k;
                                            break;
                                        case "Koltuk Sayısı":
                                            baslik.AracYolcuSayisi = k;
                                            break;
                                        case "Zeyil Adı":
                                            baslik.ZeyilAdi = k;
                                            break;
                                        case "DASK Poliçe No":
                                            baslik.DaskPoliceNo = k;
                                            break;
                                    }

                                }

                            }
                        }
                        else
                        {
                            if (satir[1] != null)
                            {
                                bool kayitli = false;
                                // Whether a row starts a policy or only adds an instalment depends
                                // on this text test. A blank policy-number cell gives an empty
                                // string, which sends the row to the instalment branch further
                                // down.
                                if (satir[baslik.PoliceNo].ToString() != string.Empty)
                                {
                                    // Progress and the read count both depend on the insured-name
                                    // heading. Without that heading, neither IsOkunan nor this
                                    // progress step moves. A row with a blank name still moves
                                    // progress but is not counted as read.
                                    if (baslik.SigortaliAdi > 0)
                                    {
                                        try
                                        {
                                            if (string.IsNullOrEmpty(satir[baslik.SigortaliAdi].ToString()) == false)
                                            {
                                                IsOkunan += 1;
                                            }
                                            barDurum.Durum += 1;
                                        }
                                        catch { }
                                    }

                                    // The key is stored before the kontrol check, so it is also
                                    // set when the policy is already registered. Instalment rows
                                    // that follow such a policy then find no entry in
                                    // aktarimListesi and are passed over.
                                    policeNo = satir[baslik.PoliceNo].ToString();
                                    zeyilNo = satir[baslik.ZeyilNo].ToString();
                                    yenilemeNo = satir[baslik.YenilemeNo].ToString();

                                    // All three numbers must match as text, so the same policy
                                    // number with a different endorsement or renewal number counts
                                    // as a new policy.
                                    kayitli = kontrol.Exists(hk => hk.PoliceNo == policeNo && hk.ZeyilNo == zeyilNo && hk.YenilemeNo == yenilemeNo);
                                    if (kayitli == false && policeNo != string.Empty)
                                    {
                                        // The company name and company code are fixed for every
                                        // record this reader builds. Plaka starts as an empty
                                        // string, so a sheet without a plate column sends an empty
                                        // plate rather than none.
                                        yeniPolice.SirketAdi = "Emaa Sigorta";

                                        yeniPolice.SirketKodu = "Emaa";
                                        yeniPolice.Plaka = string.Empty;
                                        // The agency number comes from the sheet whenever it has
                                        // an Acente No heading, even when that cell is blank. Only
                                        // a missing heading falls back to acentekodu.
                                        if (baslik.AcenteNo > 0)
                                        {
                                            yeniPolice.AcenteNo = satir[baslik.AcenteNo].ToString();
                                        }
                                        else
                                        {
                                            yeniPolice.AcenteNo = acentekodu;
                                        }

                                        yeniPolice.PoliceNo = policeNo;
                                        yeniPolice.ZeyilNo = zeyilNo;
                                        yeniPolice.YenilemeNo = yenilemeNo;
                                        // Dates are cleaned before parsing: a midnight time is
                                        // removed and slashes become dots, so dd/MM/yyyy 00:00:00
                                        // becomes dd.MM.yyyy followed by a space. DateTime.Parse
                                        // then reads that text under the current culture. A cell
                                        // that does not parse throws here and drops the whole row.
                                        if (baslik.TanzimTarihi > 0)
                                            yeniPolice.TanzimTarihi = DateTime.Parse(satir[baslik.TanzimTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        if (baslik.BaslangicTarihi > 0)
                                            yeniPolice.BaslangicTarihi = DateTime.Parse(satir[baslik.BaslangicTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        if (baslik.BitisTarihi > 0)
                                            yeniPolice.BitisTarihi = DateTime.Parse(satir[baslik.BitisTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        if (baslik.SigortaliAdi > 0)
                                            yeniPolice.SigortaliAdi = satir[baslik.SigortaliAdi].ToString();
                                        if (baslik.SigortaliAdres > 0)
                                            yeniPolice.SigortaliAdres = satir[baslik.SigortaliAdres].ToString();
                                        // When both the tax number and the identity number are
                                        // filled, the identity number is set second and is the one
                                        // kept in TCVergiNo. A blank cell never overwrites a
                                        // number set earlier.
                                        if (baslik.VergiNo > 0 && satir[baslik.VergiNo].ToString() != string.Empty)
                                            yeniPolice.TCVergiNo = satir[baslik.VergiNo].ToString();
                                        if (baslik.TCKimlikNo > 0 && satir[baslik.TCKimlikNo].ToString() != string.Empty)
                                            yeniPolice.TCVergiNo = satir[baslik.TCKimlikNo].ToString();
                                        if (baslik.SigortaEttirenAdi > 0)
                                            yeniPolice.SigortaEttirenAdi = satir[baslik.SigortaEttirenAdi].ToString();
                                        if (baslik.SigortaEttirenAdresi > 0)
                                            yeniPolice.SigortaEttirenAdresi = satir[baslik.SigortaEttirenAdresi].ToString();
                                        // The same rule applies to the policyholder: the identity
                                        // number replaces the tax number when both are filled.
                                        if (baslik.SigortaEttirenVergiNo > 0 && satir[baslik.SigortaEttirenVergiNo].ToString() != string.Empty)
                                            yeniPolice.SigortaEttirenTCVergi = satir[baslik.SigortaEttirenVergiNo].ToString();
                                        if (baslik.SigortaEttirenTCKimlikNo > 0 && satir[baslik.SigortaEttirenTCKimlikNo].ToString() != string.Empty)
                                            yeniPolice.SigortaEttirenTCVergi = satir[baslik.SigortaEttirenTCKimlikNo].ToString();
                                        if (baslik.SigortaEttirenEPosta > 0)
                                            yeniPolice.SigortaEttirenEPosta = satir[baslik.SigortaEttirenEPosta].ToString();
                                        if (baslik.RizikoAdres > 0)
                                            yeniPolice.RizikoAdres = satir[baslik.RizikoAdres].ToString();
                                        if (baslik.UrunKodu > 0)
                                            yeniPolice.UrunKodu = satir[baslik.UrunKodu].ToString();
                                        if (baslik.UrunAdi > 0)
                                            yeniPolice.UrunAdi = satir[baslik.UrunAdi].ToString();
                                        // Spaces are removed here so that the prefix check further
                                        // down sees the leading digits at the very start. For
                                        // example, 6 ABC 123 becomes 6ABC123.
                                        if (baslik.Plaka > 0)
                                            yeniPolice.Plaka = satir[baslik.Plaka].ToString().Replace(" ", string.Empty);
                                        // Amounts have dots swapped for commas before
                                        // decimal.Parse, which then follows the current culture.
                                        // Where the comma is the decimal separator, 1234.56
                                        // becomes 1234,56 and reads as 1234.56. The two premiums
                                        // have no blank test, so a blank cell under a found
                                        // heading throws and drops the row.
                                        if (baslik.NetPrim > 0)
                                            yeniPolice.NetPrim = decimal.Parse(satir[baslik.NetPrim].ToString().Replace('.', ','));
                                        if (baslik.BrutPrim > 0)
                                            yeniPolice.BrutPrim = decimal.Parse(satir[baslik.BrutPrim].ToString().Replace('.', ','));
                                        // The cell is read only when its column was found. Empty
                                        // cells leave the amount at its default.
                                        if ((baslik.Komisyon > 0) && satir[baslik.Komisyon].ToString() != string.Empty)
                                            yeniPolice.Komisyon = decimal.Parse(satir[baslik.Komisyon].ToString().Replace('.', ','));
                                        if ((baslik.GiderVergisi > 0) && satir[baslik.GiderVergisi].ToString() != string.Empty)
                                            yeniPolice.GiderVergisi = decimal.Parse(satir[baslik.GiderVergisi].ToString().Replace('.', ','));
                                        if ((baslik.GuvenceHesapPayi > 0) && satir[baslik.GuvenceHesapPayi].ToString() != string.Empty)
                                            yeniPolice.GuvenceHesapPayi = decimal.Parse(satir[baslik.GuvenceHesapPayi].ToString().Replace('.', ','));
                                        if ((baslik.TrafikGelistirmeFonu > 0) && satir[baslik.TrafikGelistirmeFonu].ToString() != string.Empty)
                                            yeniPolice.TrafikGelistirmeFonu = decimal.Parse(satir[baslik.TrafikGelistirmeFonu].ToString().Replace('.', ','));
                                        if ((baslik.YSV > 0) && satir[baslik.YSV].ToString() != string.Empty)
                                            yeniPolice.YSV = decimal.Parse(satir[baslik.YSV].ToString().Replace('.', ','));
                                        // Trimmed because the TL test further down compares the
                                        // whole text, so TL with a trailing space must become TL
                                        // to be copied without conversion.
                                        if (baslik.DovizTipi > 0)
                                            yeniPolice.DovizTipi = satir[baslik.DovizTipi].ToString().Trim();
                                        // Any failure to read or parse the rate sets it to 1, and
                                        // a blank cell counts as a failure. Otherwise the same
                                        // dot-to-comma swap applies: 30.5 becomes 30,5 and, under
                                        // a comma-decimal culture, reads as 30.5.
                                        string val = string.Empty;
                                        try
                                        {
                                            val = satir[baslik.Kur].ToString();
                                            yeniPolice.Kur = float.Parse(val.Replace('.', ','));
                                        }
                                        catch
                                        {
                                            yeniPolice.Kur = 1f;
                                        }
                                        // Only the exact text Evet turns the virtual-POS flag on.
                                        // Any other value leaves it false here, and the
                                        // class-level SanalPos may still switch it on further
                                        // down.
                                        if (baslik.SanalPos > 0 && satir[baslik.SanalPos].ToString() == "Evet")
                                            yeniPolice.SanalPos = true;
                                        if (baslik.AracMarkasi > 0)
                                            yeniPolice.AracMarkasi = satir[baslik.AracMarkasi].ToString();
                                        // The vehicle code is the brand code followed by the type
                                        // code. For example, brand 123 and type 456 give 123456,
                                        // which the vehicle record later splits back after the
                                        // third character.
                                        if (baslik.MarkaKodu > 0)
                                            yeniPolice.AracKodu = satir[baslik.MarkaKodu].ToString();
                                        if (baslik.TipKodu > 0)
                                            yeniPolice.AracKodu += satir[baslik.TipKodu].ToString();
                                        if (baslik.AracMotorNo > 0)
                                            yeniPolice.AracMotorNo = satir[baslik.AracMotorNo].ToString();
                                        if (baslik.AracSasiNo > 0)
                                            yeniPolice.AracSasiNo = satir[baslik.AracSasiNo].ToString();
                                        if (baslik.AracMarkaTipi > 0)
                                            yeniPolice.AracMarkaTipi = satir[baslik.AracMarkaTipi].ToString();
                                        if (baslik.AracModelYili > 0)
                                            yeniPolice.AracModelYili = satir[baslik.AracModelYili].ToString();
                                        if (baslik.TescilBelge > 0)
                                            yeniPolice.TescilBelge = satir[baslik.TescilBelge].ToString();
                                        if (baslik.AracKullanimTarzi > 0)
                                            yeniPolice.AracKullanimTarzi = satir[baslik.AracKullanimTarzi].ToString();
                                        if (baslik.AracYolcuSayisi > 0)
                                            yeniPolice.AracYolcuSayisi = satir[baslik.AracYolcuSayisi].ToString();
                                        // These two dates are kept as text in the same dot form.
                                        // They are parsed exactly as dd.MM.yyyy only when the
                                        // vehicle record is built, and any other form stops that
                                        // step.
                                        if (baslik.TrafikTescilTarihi > 0)
                                            yeniPolice.TrafikTescilTarihi = satir[baslik.TrafikTescilTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                        if (baslik.AracTrafikCikis > 0)
                                            yeniPolice.AracTrafikCikis = satir[baslik.AracTrafikCikis].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                        // ZeyilKod copies ZeyilKodu only at this point. The
                                        // endorsement lookup further down may replace ZeyilKodu,
                                        // but it leaves ZeyilKod as it was here.
                                        if (baslik.ZeyilKodu > 0)
                                        {
                                            yeniPolice.ZeyilKodu = satir[baslik.ZeyilKodu].ToString();
                                            yeniPolice.ZeyilKod = yeniPolice.ZeyilKodu;
                                        }
                                        if (baslik.ZeyilAdi > 0)
                                            yeniPolice.ZeyilAdi = satir[baslik.ZeyilAdi].ToString();
                                        if (baslik.DaskPoliceNo > 0)
                                            yeniPolice.DaskPoliceNo = satir[baslik.DaskPoliceNo].ToString();
                                        if (baslik.OncekiAcenteKodu > 0)
                                            yeniPolice.OncekiAcenteKodu = satir[baslik.OncekiAcenteKodu].ToString();
                                        if (baslik.OncekiPoliceNo > 0)
                                            yeniPolice.OncekiPoliceNo = satir[baslik.OncekiPoliceNo].ToString();
                                        if (baslik.OncekiSirketKodu > 0)
                                            yeniPolice.OncekiSirketKodu = satir[baslik.OncekiSirketKodu].ToString();
                                        if (baslik.OncekiYenilemeNo > 0)
                                            yeniPolice.OncekiYenilemeNo = satir[baslik.OncekiYenilemeNo].ToString();
                                        if (baslik.DainMurtehin > 0)
                                            yeniPolice.DainiMurtehin = satir[baslik.DainMurtehin].ToString();
                                        try
                                        {
                                            if (baslik.SigortaliDogumTarihi > 0)
                                                yeniPolice.SigortaliDogumTarihi = satir[baslik.SigortaliDogumTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                        }
                                        catch { }
                                        // A row that did not mark the flag takes the class
                                        // default, so the default can only add the flag and never
                                        // clears one the row set.
                                        if (yeniPolice.SanalPos == false)
                                        {
                                            yeniPolice.SanalPos = SanalPos;
                                        }
                                        // The plate, registration and vehicle steps run only for
                                        // rows with a plate, so policies without a plate carry no
                                        // Arac record.
                                        if (string.IsNullOrEmpty(yeniPolice.Plaka) == false)
                                        {
                                            // The first two characters decide the prefix. With
                                            // exactly one digit among them, a zero is added in
                                            // front, so 6ABC123 becomes 06ABC123. With two digits,
                                            // as in 06ABC123, the plate stays unchanged. A plate
                                            // shorter than two characters throws and is kept as
                                            // read.
                                            try
                                            {
                                                String rakamlar = string.Empty;
                                                String ilkIki = yeniPolice.Plaka.Substring(0, 2);
                                                for (int i = 0; i < ilkIki.Length; i++)
                                                {
                                                    if (char.IsDigit(ilkIki[i]))
                                                        rakamlar += ilkIki[i];
                                                }
                                                if (rakamlar.Length == 1)
                                                {
                                                    yeniPolice.Plaka = "0" + yeniPolice.Plaka;
                                                }
                                                else if (rakamlar.Length == 3)
                                                {
                                                    yeniPolice.Plaka = yeniPolice.Plaka.Substring(1);
                                                }
                                            }
                                            catch { }

                                            // The registration text is sorted by kind of character
                                            // after its spaces are removed. Letters go to
                                            // tescilKod and digits go to tescilNo, each kept in
                                            // order, so AB 123456 gives AB and 123456. All other
                                            // characters are dropped.
                                            if (string.IsNullOrEmpty(yeniPolice.TescilBelge) == false)
                                            {
                                                foreach (char harf in yeniPolice.TescilBelge.Replace(" ", string.Empty).ToCharArray())
                                                {
                                                    if (char.IsLetter(harf))
                                                        yeniPolice.tescilKod += harf;
                                                    if (char.IsDigit(harf))
                                                        yeniPolice.tescilNo += harf;
                                                }
                                            }
                                            // The vehicle record copies values the policy already
                                            // holds. A failure inside this block, such as a date
                                            // not in dd.MM.yyyy form, stops filling the record at
                                            // that point. The partly filled record still stays on
                                            // the policy, because it is attached first.
                                            try
                                            {
                                                yeniPolice.Arac = new AracSurregate();
                                                yeniPolice.Arac.AracKodu = yeniPolice.AracKodu;
                                                yeniPolice.Arac.KimlikNo = yeniPolice.TCVergiNo;
                                                yeniPolice.Arac.KisiSayisi = yeniPolice.AracYolcuSayisi;
                                                yeniPolice.Arac.KullanimSekli = string.Empty;
                                                yeniPolice.Arac.KullanimTarzi = yeniPolice.AracKullanimTarzi;
                                                yeniPolice.Arac.Marka = yeniPolice.AracMarkasi;
                                                yeniPolice.Arac.MarkaTip = yeniPolice.AracMarkaTipi;
                                                yeniPolice.Arac.ModelYili = yeniPolice.AracModelYili;
                                                yeniPolice.Arac.MotorNo = yeniPolice.AracMotorNo;
                                                yeniPolice.Arac.Plaka = yeniPolice.Plaka;
                                                // SigortaliAdi still holds the whole name or title
                                                // here; it is split further down.
                                                yeniPolice.Arac.RuhsatSahibi = yeniPolice.SigortaliAdi;
                                                yeniPolice.Arac.SasiNo = yeniPolice.AracSasiNo;
                                                yeniPolice.Arac.TescilKod = yeniPolice.tescilKod;
                                                yeniPolice.Arac.TescilNo = yeniPolice.tescilNo;
                                                yeniPolice.Arac.Renk = string.Empty;
                                                yeniPolice.Arac.ImalatDurumu = string.Empty;
                                                yeniPolice.Arac.SilindirHacmi = string.Empty;
                                                yeniPolice.Arac.MotorGucu = string.Empty;
                                                // Only codes longer than five characters are split:
                                                // the first three characters become the brand code
                                                // and the rest become the type code. So 123456 gives
                                                // 123 and 456, while a five-character code leaves
                                                // both unset.
                                                if (yeniPolice.AracKodu != null && yeniPolice.AracKodu.Length > 5)
                                                {
                                                    yeniPolice.Arac.MarkaKodu = yeniPolice.AracKodu.Substring(0, 3);
                                                    yeniPolice.Arac.TipKodu = yeniPolice.AracKodu.Substring(3);
                                                }

                                                if (!string.IsNullOrEmpty(yeniPolice.TrafikTescilTarihi))
                                                {
                                                    yeniPolice.Arac.TescilTarihi = DateTime.ParseExact(yeniPolice.TrafikTescilTarihi, "dd.MM.yyyy", null);
                                                }
                                                // Without an exit date, the vehicle's exit date is
                                                // set to the last day of its model year, so model
                                                // year Y gives 31.12.Y. A blank or non-numeric model
                                                // year makes that parse throw, and the exit date
                                                // stays unset.
                                                if (!string.IsNullOrEmpty(yeniPolice.AracTrafikCikis))
                                                {
                                                    yeniPolice.Arac.TrafikCikisTarihi = DateTime.ParseExact(yeniPolice.AracTrafikCikis, "dd.MM.yyyy", null);
                                                }
                                                else
                                                {
                                                    yeniPolice.Arac.TrafikCikisTarihi = DateTime.ParseExact("31.12." + yeniPolice.AracModelYili, "dd.MM.yyyy", null);
                                                }
                                            }
                                            catch { }
                                        }

                                        yeniPolice.Ay = yeniPolice.TanzimTarihi.Month;
                                        yeniPolice.Yil = yeniPolice.TanzimTarihi.Year;
                                        yeniPolice.SirketID = 0;
                                        try
                                        {
                                            // A missing or zero rate is treated as 1 before any
                                            // conversion, so an unknown rate leaves foreign
                                            // amounts at face value in the TL fields.
                                            if (yeniPolice.Kur == null || yeniPolice.Kur == 0)
                                            {
                                                yeniPolice.Kur = 1f;
                                            }
                                            // Only the exact text TL copies the amounts unchanged.
                                            // Every other value, a blank one included, multiplies
                                            // each amount by the rate. Math.Round rounds a
                                            // midpoint to the even digit, so 100.555 at rate 1
                                            // becomes 100.56 and 0.125 becomes 0.12.
                                            if (yeniPolice.DovizTipi == "TL")
                                            {
                                                yeniPolice.NetPrimTL = yeniPolice.NetPrim;
                                                yeniPolice.BrutPrimTL = yeniPolice.BrutPrim;
                                                yeniPolice.KomisyonTL = yeniPolice.Komisyon;
                                                yeniPolice.GiderVergisiTL = yeniPolice.GiderVergisi;
                                                yeniPolice.YSVTL = yeniPolice.YSV;
                                                yeniPolice.TrafikGelistirmeFonuTL = yeniPolice.TrafikGelistirmeFonu;
                                                yeniPolice.GuvenceHesapPayiTL = yeniPolice.GuvenceHesapPayi;

                                            }
                                            else
                                            {
                                                // The multiplication is done in decimal and rounded
                                                // to 2 places. For example 1234.56 × 30.5 = 37654.08.
                                                yeniPolice.NetPrimTL = Math.Round(yeniPolice.NetPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.BrutPrimTL = Math.Round(yeniPolice.BrutPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.KomisyonTL = Math.Round(yeniPolice.Komisyon * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.GiderVergisiTL = Math.Round(yeniPolice.GiderVergisi * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.YSVTL = Math.Round(yeniPolice.YSV * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.TrafikGelistirmeFonuTL = Math.Round(yeniPolice.TrafikGelistirmeFonu * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.GuvenceHesapPayiTL = Math.Round(yeniPolice.GuvenceHesapPayi * (decimal)yeniPolice.Kur, 2);
                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                            // An 11-character number is taken as a personal
                                            // identity number, and the name is split at its last
                                            // space: A B C gives A B as given names and C as
                                            // surname. Any other non-empty number is taken as a
                                            // tax number, in which case the whole name stays as
                                            // given and the surname is empty.
                                            if (yeniPolice.TCVergiNo != string.Empty && yeniPolice.TCVergiNo != null)
                                            {
                                                // A name with no space keeps the whole name and an
                                                // empty surname.
                                                if (yeniPolice.TCVergiNo.Length == 11)
                                                {
                                                    string tamAd = yeniPolice.SigortaliAdi;
                                                    if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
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
                                            // With no number at all, the name is split the same
                                            // way, but no identity type is set.
                                            if (yeniPolice.TCVergiNo == null)
                                            {
                                                string tamAd = yeniPolice.SigortaliAdi;
                                                if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                                yeniPolice.SigortaliSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                                yeniPolice.SigortaliAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                            }
                                            // The title joins the trimmed parts with one space. A
                                            // tax-number record therefore ends with a trailing
                                            // space, for example X Ltd becomes X Ltd followed by a
                                            // space.
                                            yeniPolice.SigortaliUnvan = yeniPolice.SigortaliAdi.Trim() + " " + yeniPolice.SigortaliSoyadi.Trim();
                                            // A policyholder without a name or number takes the
                                            // insured's title and number, so by default the two
                                            // parties are the same. The policyholder's name is
                                            // then split again by the same length rule, which sets
                                            // SEKimlikTipi. A joined A B C with an 11-character
                                            // number gives A B and C once more.
                                            if (string.IsNullOrEmpty(yeniPolice.SigortaEttirenAdi))
                                                yeniPolice.SigortaEttirenAdi = yeniPolice.SigortaliUnvan;
                                            if (string.IsNullOrEmpty(yeniPolice.SigortaEttirenTCVergi))
                                                yeniPolice.SigortaEttirenTCVergi = yeniPolice.TCVergiNo;
                                            if (yeniPolice.SigortaEttirenTCVergi != string.Empty && yeniPolice.SigortaEttirenTCVergi != null)
                                            {
                                                if (yeniPolice.SigortaEttirenTCVergi.Length == 11)
                                                {
                                                    string tamAd = yeniPolice.SigortaEttirenAdi;
                                                    if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                                    yeniPolice.SigortaEttirenSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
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
                                            yeniPolice.SigortaEttirenUnvan = yeniPolice.SigortaEttirenAdi.Trim() + " " + yeniPolice.SigortaEttirenSoyadi.Trim();
                                        }
                                        catch { }

                                        try
                                        {
                                            // The branch comes from the first entry of
                                            // Branslar.branslar whose ZeyilKodKullanir contains
                                            // the endorsement code. With no match, BransNo is set
                                            // to 19 and Brans stays as it was. A lookup that
                                            // throws leaves both unchanged.
                                            Branslar.Brans brans = Branslar.branslar.Find(b => b.ZeyilKodKullanir.Contains(yeniPolice.ZeyilKodu));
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
                                        catch { }
                                        // The active flag first follows the sign of the gross
                                        // premium, so a negative premium starts inactive. When an
                                        // activity heading is mapped, its cell decides instead,
                                        // and a blank cell means active.
                                        yeniPolice.isAktif = yeniPolice.BrutPrim >= 0;
                                        if (baslik.isAktif > 0) { yeniPolice.isAktif = string.IsNullOrEmpty(satir[baslik.isAktif].ToString()); }
                                        try
                                        {
                                            // A missing endorsement code becomes 0 at this point.
                                            // ZeyilKod, copied earlier, keeps its own value.
                                            if (string.IsNullOrEmpty(yeniPolice.ZeyilKodu))
                                            {
                                                yeniPolice.ZeyilKodu = "0";
                                            }
                                            // The trimmed endorsement name is looked up in
                                            // ZeyilTipi with the fixed company code. When the
                                            // first returned entry is set, it replaces ZeyilKodu.
                                            // When there is also no activity heading, the second
                                            // entry, parsed as a boolean, replaces the flag set
                                            // above. A second entry that is neither true nor false
                                            // throws, which keeps the earlier flag but not the
                                            // earlier code.
                                            if (string.IsNullOrEmpty(yeniPolice.ZeyilAdi) == false)
                                            {
                                                string[] zeyilBilgisi = ZeyilTipi.Zeyil(yeniPolice.ZeyilAdi.Trim(), "Emaa");
                                                if (zeyilBilgisi[0] != null)
                                                {
                                                    yeniPolice.ZeyilKodu = zeyilBilgisi[0] == null ? "0000" : zeyilBilgisi[0].ToString();
                                                    if (baslik.isAktif < 1 && zeyilBilgisi[1] != null)
                                                    {
                                                        yeniPolice.isAktif = bool.Parse(zeyilBilgisi[1].ToString());
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // The foreign identity number is used only when
                                            // neither party has a number. Since the policyholder's
                                            // number defaulted to the insured's above, in practice
                                            // this happens when the insured's number is null. Both
                                            // parties then get the foreign number and the foreign
                                            // identity type.
                                            if (baslik.YabanciKimlikNo > 0 && yeniPolice.TCVergiNo == null & yeniPolice.SigortaEttirenTCVergi == null)
                                            {
                                                yeniPolice.TCVergiNo = satir[baslik.YabanciKimlikNo].ToString();
                                                yeniPolice.SigortaEttirenTCVergi = yeniPolice.TCVergiNo;
                                                yeniPolice.SKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                                yeniPolice.SEKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                            }
                                        }
                                        catch { }
                                        // Every new policy gets a fresh instalment list, which is
                                        // first filled from its own row when that row holds an
                                        // amount.
                                        yeniPolice.Taksit = new List<TaksitlerSurregate>();
                                        try
                                        {
                                            // The row's own instalment is number 1. Its amount
                                            // takes the sign of a negative gross premium: a
                                            // premium of -500 and an amount of 250 give -250,
                                            // while an amount that is already negative is kept. A
                                            // blank date cell gives an empty string that fails to
                                            // convert, which drops this instalment but not the
                                            // policy.
                                            if (string.IsNullOrEmpty(satir[baslik.TaksitTutari].ToString()) == false)
                                            {
                                                TaksitlerSurregate taksit = new TaksitlerSurregate();
                                                taksit.TaksitNo = 1;
                                                if (satir[baslik.TaksitTarihi] != null)
                                                {
                                                    taksit.Tarih = Convert.ToDateTime(satir[baslik.TaksitTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                                }
                                                if (satir[baslik.TaksitTutari] != null)
                                                {
                                                    taksit.Tutar = decimal.Parse(satir[baslik.TaksitTutari].ToString().Replace('.', ','));
                                                }
                                                if (yeniPolice.BrutPrim < 0 & taksit.Tutar > 0)
                                                {
                                                    taksit.Tutar *= -1;
                                                }
                                                taksit.OdenenTutar = 0;
                                                // The instalment copies the policy's final
                                                // virtual-POS flag, after the class default has been
                                                // applied. Its paid amount starts at 0.
                                                taksit.SanalPos = yeniPolice.SanalPos;
                                                taksit.isSirket = true;
                                                yeniPolice.Taksit.Add(taksit);
                                            }
                                        }
                                        catch { }
                                        // The record is added and counted only at this point, so a
                                        // row that threw before here adds nothing. Progress moves
                                        // once here and once more below for each new policy.
                                        yeniPolice.DisAcente = isDisAcente;
                                        aktarimListesi.Add(yeniPolice);
                                        IsTransfer += 1;
                                        barDurum.Durum += 1;
                                    }
                                    else if (kayitli == true)
                                    {
                                        IsKayitli += 1;
                                    }
                                    barDurum.Durum += 1;
                                }
                                else if (!string.IsNullOrEmpty(satir[baslik.TaksitTutari].ToString()))
                                {
                                    try
                                    {
                                        yeniPolice = aktarimListesi.Where(p => p.PoliceNo == policeNo && p.ZeyilNo == zeyilNo && p.YenilemeNo == yenilemeNo).FirstOrDefault();
                                        if (yeniPolice.Taksit == null)
                                        {
                                            yeniPolice.Taksit = new List<TaksitlerSurregate>();
                                        }
                                        TaksitlerSurregate yeniTaksit = new TaksitlerSurregate();
                                        // Numbering continues from the list's size. A policy whose
                                        // own row already had an instalment therefore gets 2, 3
                                        // and so on from the rows that follow.
                                        yeniTaksit.TaksitNo = yeniPolice.Taksit.Count + 1;
                                        if (satir[baslik.TaksitTarihi] != null)
                                        {
                                            yeniTaksit.Tarih = Convert.ToDateTime(satir[baslik.TaksitTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        }
                                        if (satir[baslik.TaksitTutari] != null)
                                        {
                                            yeniTaksit.Tutar = decimal.Parse(satir[baslik.TaksitTutari].ToString().Replace('.', ','));
                                        }

                                        // The same sign rule applies here, using the gross premium
                                        // of the policy that was found.
                                        if (yeniPolice.BrutPrim < 0 & yeniTaksit.Tutar > 0)
                                        {
                                            yeniTaksit.Tutar *= -1;
                                        }
                                        yeniTaksit.OdenenTutar = 0;
                                        yeniTaksit.SanalPos = yeniPolice.SanalPos;
                                        yeniTaksit.isSirket = true;
                                        yeniPolice.Taksit.Add(yeniTaksit);
                                    }
                                    catch { }
                                }

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The loop ends once satirNo reaches RowCount. A sheet with only the heading
                    // row therefore produces nothing.
                    satirNo++;
                    if (excelOkuyucu.RowCount <= satirNo)
                    {
                        break;
                    }
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Reads the same columns from JSON text into aktarimListesi. The text is first rewritten
        /// so that the rows sit under the key data. A first pass then maps headings to positions,
        /// and a second pass builds policies and instalments much as excelOku does. Unlike
        /// excelOku, it has no acentekodu fallback, looks endorsements up by code rather than name,
        /// and sets virtual POS whenever that key is present. Any failure in the rewrite or the
        /// parse ends the method silently with nothing added.
        /// </summary>
        public void jsonOku(string json)
        {

            try
            {
                PoliceBaslik baslik = new PoliceBaslik();

                // The text is cut from just after the last closing brace before the first "data":{
                // up to 24 characters past the point where that key starts. Every copy of the cut
                // text is then replaced by the bare word data, since string.Replace replaces all
                // occurrences.
                int veriBaslangici = json.IndexOf("\"data\":{");
                int oncekiKapanis = json.LastIndexOf("}", veriBaslangici) + 1;

                string filterData = json.Substring(oncekiKapanis, veriBaslangici - oncekiKapanis + 24);
                json = json.Replace(filterData, "data");

                string paths = "data";

                if (json.IndexOf("data") == -1)
                    json = "{[" + json + "]}";
                // JObject.Parse needs the rewritten text to be a single JSON object. Otherwise it
                // throws, and the outer catch ends the method without any log entry.
                JObject jsonNesnesi = JObject.Parse(json);

                // k is the position of each child under data. It advances only after a child's
                // text was split without error, so a child whose text has no colon does not take
                // up a position.
                int k = 0;



                // Each child's heading is its text between the first and second colons, with
                // quotes and closing braces removed and the result trimmed. A child whose heading
                // matches no case still advances k, so each position equals the child's place
                // among the children that split.
                foreach (JToken baslikAlani in jsonNesnesi[paths])
                {
                    try
                    {
                        string alanAdi = baslikAlani.ToString().Split(':')[1].Replace("\"", string.Empty).Replace("}", string.Empty).Replace("}", string.Empty).Trim();

                        // Besides the spreadsheet headings, this switch maps Zeyil Kod and the
                        // long renewal-question heading, which sets baslik.isAktif. The
                        // spreadsheet reader has neither heading, so only JSON input can supply
                        // them.
                        switch (alanAdi)
                        {
                            
                            case "Poliçe Ürünü":
                                baslik.UrunAdi = k;
                                break;
                            case "Sigorta Ettiren Ürün Kodu":
                                baslik.UrunKodu = k;
                                break;
                            case "Acente No":
                                baslik.AcenteNo = k;
                                break;
                            case "Poliçe No":
                                baslik.PoliceNo = k;
                                break;
                            case "Zeyil No":
                                baslik.ZeyilNo = k;
                                break;
                            case "Yenileme No":
                                baslik.YenilemeNo = k;
                                break;
                            case "Zeyil Adı":
                                baslik.ZeyilAdi = k;
                                break;
                            case "Zeyil Kod":
                                baslik.ZeyilKodu = k;
                                break;
                            case "Poliçe Yenileme Mi? (Zeyil No Aynı Olmalı ve Yanlış İse Boş Gönderilmelidir.)":
                                baslik.isAktif = k;
                                break;
                            case "Poliçe Tanzim Tarihi":
                                baslik.TanzimTarihi = k;
                                break;
                            case "Poliçe Başlangıç Tarihi":
                                baslik.BaslangicTarihi = k;
                                break;
                            case "Poliçe Bitiş Tarihi":
                                baslik.BitisTarihi = k;
                                break;
                            case "Döviz Tipi":
                                baslik.DovizTipi = k;
                                break;
                            case "Kur":
                                baslik.Kur = k;
                                break;
                            case "Gider Vergisi":
                                baslik.GiderVergisi = k;
                                break;
                            case "Güvence Hesap Payı":
                                baslik.GuvenceHesapPayi = k;
                                break;
                            case "Trafik Geliştirme Fonu":
                                baslik.TrafikGelistirmeFonu = k;
                                break;
                            case "YSV":
                                baslik.YSV = k;
                                break;
                            case "Net Prim Tutarı":
                                baslik.NetPrim = k;
                                break;
                            case "Brüt Prim Tutarı":
                                baslik.BrutPrim = k;
                                break;
                            case "Komisyon Tutarı":
                                baslik.Komisyon = k;
                                break;
                            case "Bedel Plaka":
                                baslik.Plaka = k;
                                break;
                            case "Bedel Rizik Adres":
                                baslik.RizikoAdres = k;
                                break;
                            case "Bedel Yabancı Kimlik No":
                                baslik.YabanciKimlikNo = k;
                                break;
                            case "Taksit Tarihi":
                                baslik.TaksitTarihi = k;
                                break;
                            case "Taksit Tutarı":
                                baslik.TaksitTutari = k;
                                break;
                            case "Sigortalı Adı Soyadı / Unvan":
                                baslik.SigortaliAdi = k;
                                break;
                            case "Dain-i Murtehin":
                                baslik.DainMurtehin = k;
                                break;
                            case "Sanal Pos":
                                baslik.SanalPos = k;
                                break;
                            case "Önceki Sigorta Şirketi Kodu":
                                baslik.OncekiSirketKodu = k;
                                break;
                            case "Önceki Acente Kodu":
                                baslik.OncekiAcenteKodu = k;
                                break;
                            case "Önceki Poliçe Numarası":
                                baslik.OncekiPoliceNo = k;
                                break;
                            case "Önceki Yenileme No":
                                baslik.OncekiYenilemeNo = k;
                                break;
                            case "Araç Model Yılı":
                                baslik.AracModelYili = k;
                                break;
                            case "Araç Markası":
                                baslik.AracMarkasi = k;
                                break;
                            case "Marka Kodu":
                                baslik.MarkaKodu = k;
                                break;
                            case "Tip Kodu":
                                baslik.TipKodu = k;
                                break;
                            case "Tescil Belge Seri No":
                                baslik.TescilBelge = k;
                                break;
                            case "Araç Kullanım Tarzı":
                                baslik.AracKullanimTarzi = k;
                                break;
                            case "Marka / Tip":
                                baslik.AracMarkaTipi = k;
                                break;
                            case "Motor No":
                                baslik.AracMotorNo = k;
                                break;
                            case "Şasi No":
                                baslik.AracSasiNo = k;
                                break;
                            case "Tescil Tarihi":
                                baslik.TrafikTescilTarihi = k;
                                break;
                            case "Trafikten Çıkış Tarihi":
                                baslik.AracTrafikCikis = k;
                                break;
                            case "Koltuk Sayısı":
                                baslik.AracYolcuSayisi = k;
                                break;
                            case "Sigorta Ettiren Adresi":
                                baslik.SigortaEttirenAdresi = k;
                                break;
                            case "Sigorta Ettiren Doğum Tarihi":
                                baslik.DogumTarihi = k;
                                break;
                            case "Sigorta Ettiren E-Posta":
                                baslik.SigortaEttirenEPosta = k;
                                break;
                            case "Sigorta Ettiren T.C. Kimlik No":
                                baslik.SigortaEttirenTCKimlikNo = k;
                                break;
                            case "Sigorta Ettiren Vergi No":
                                baslik.SigortaEttirenVergiNo = k;
                                break;
                            case "Sigorta Ettiren Il Adi":
                                baslik.SigortaEttirenIlAdi = k;
                                break;
                            case "Sigorta Ettiren Ilce Adi":
                                baslik.SigortaEttirenIlceAdi = k;
                                break;
                            case "Sigorta Ettiren Adı Soyadı / Unvan":
                                baslik.SigortaEttirenAdi = k;
                                break;
                            case "Sigortalı Adresi":
                                baslik.SigortaliAdres = k;
                                break;
                            case "Sigortalı Doğum Tarihi":
                                baslik.SigortaliDogumTarihi = k;
                                break;
                            case "Sigortalı E-Posta":
                                baslik.SigortaliEPosta = k;
                                break;
                            case "Sigortalı İl Adı":
                                baslik.SigortaliIlAdi = k;
                                break;
                            case "Sigortalı İlçe Adı":
                                baslik.SigortaliIlceAdi = k;
                                break;
                            case "Sigortalı T.C. Kimlik No":
                                baslik.TCKimlikNo = k;
                                break;
                            case "Sigortalı Vergi No":
                                baslik.VergiNo = k;
                                break;
                            case "DASK Poliçe No":
                                baslik.DaskPoliceNo = k;
                                break;
                        }
                        k++;
                    }
                    catch { }
                }


                string policeNo = string.Empty;
                string zeyilNo = string.Empty;
                string yenilemeNo = string.Empty;

                // The second pass walks the same children. Only children with more than one entry
                // are treated as rows, and each row runs inside its own try, so a failure drops
                // that row alone.
                foreach (JToken satir in jsonNesnesi[paths])
                {

                    if (satir.Count() > 1)
                    {
                        try
                        {
                            PoliceSurrogate yeniPolice = new PoliceSurrogate();
                            bool kayitli = false;
                            // A row must have a data key. Any row whose data value differs from
                            // the heading text Poliçe No is built as a policy, even when its
                            // policy number is blank. Only rows whose data value equals that
                            // heading reach the instalment branch.
                            if (AlanVar(satir, "data") == true)
                            {
                                if ((string)satir["data"] != "Poliçe No")
                                {
                                    // Cells are read by the key data. followed by the column
                                    // position, so a heading at position 5 is read from data.5. A
                                    // row missing the policy, endorsement or renewal key throws
                                    // here and is dropped.
                                    policeNo = satir["data." + baslik.PoliceNo].ToString();
                                    zeyilNo = satir["data." + baslik.ZeyilNo].ToString();
                                    yenilemeNo = satir["data." + baslik.YenilemeNo].ToString();
                                    kayitli = kontrol.Exists(hk => hk.PoliceNo == policeNo && hk.ZeyilNo == zeyilNo && hk.YenilemeNo == yenilemeNo);
                                    if (kayitli == false)
                                    {
                                        yeniPolice.SirketAdi = "Emaa Sigorta";

                                        yeniPolice.SirketKodu = "Emaa";
                                        yeniPolice.Plaka = string.Empty;
                                        yeniPolice.PoliceNo = policeNo;
                                        yeniPolice.ZeyilNo = zeyilNo;
                                        yeniPolice.YenilemeNo = yenilemeNo;
                                        // Each field below is read only when its key exists and
                                        // its heading was found at a position above 0. The key
                                        // test comes first, so a missing key just leaves the field
                                        // unset.
                                        if (satir["data." + baslik.AcenteNo] != null)
                                        {
                                            if (baslik.AcenteNo > 0)
                                            {
                                                yeniPolice.AcenteNo = satir["data." + baslik.AcenteNo].ToString();
                                            }
                                        }
                                        if (satir["data." + baslik.TanzimTarihi] != null)
                                        {
                                            if (baslik.TanzimTarihi > 0)
                                                yeniPolice.TanzimTarihi = DateTime.Parse(satir["data." + baslik.TanzimTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        }
                                        if (satir["data." + baslik.BaslangicTarihi] != null)
                                        {
                                            if (baslik.BaslangicTarihi > 0)
                                                yeniPolice.BaslangicTarihi = DateTime.Parse(satir["data." + baslik.BaslangicTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        }
                                        if (satir["data." + baslik.BitisTarihi] != null)
                                        {
                                            if (baslik.BitisTarihi > 0)
                                                yeniPolice.BitisTarihi = DateTime.Parse(satir["data." + baslik.BitisTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                        }
                                        if (satir["data." + baslik.SigortaliAdi] != null)
                                        {
                                            if (baslik.SigortaliAdi > 0)
                                                yeniPolice.SigortaliAdi = satir["data." + baslik.SigortaliAdi].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaliAdres] != null)
                                        {
                                            if (baslik.SigortaliAdres > 0)
                                                yeniPolice.SigortaliAdres = satir["data." + baslik.SigortaliAdres].ToString();
                                        }
                                        if (satir["data." + baslik.VergiNo] != null)
                                        {
                                            if (baslik.VergiNo > 0)
                                                yeniPolice.TCVergiNo = satir["data." + baslik.VergiNo].ToString();
                                        }
                                        // There is no blank test here. When both number keys are
                                        // present, the identity number wins even if its value is
                                        // empty, and then neither name-split branch below runs for
                                        // the insured.
                                        if (satir["data." + baslik.TCKimlikNo] != null)
                                        {
                                            if (baslik.TCKimlikNo > 0)
                                                yeniPolice.TCVergiNo = satir["data." + baslik.TCKimlikNo].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaEttirenAdi] != null)
                                        {
                                            if (baslik.SigortaEttirenAdi > 0)
                                                yeniPolice.SigortaEttirenAdi = satir["data." + baslik.SigortaEttirenAdi].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaEttirenAdresi] != null)
                                        {
                                            if (baslik.SigortaEttirenAdresi > 0)
                                                yeniPolice.SigortaEttirenAdresi = satir["data." + baslik.SigortaEttirenAdresi].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaEttirenVergiNo] != null)
                                        {
                                            if (baslik.SigortaEttirenVergiNo > 0)
                                                yeniPolice.SigortaEttirenTCVergi = satir["data." + baslik.SigortaEttirenVergiNo].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaEttirenTCKimlikNo] != null)
                                        {
                                            if (baslik.SigortaEttirenTCKimlikNo > 0)
                                                yeniPolice.SigortaEttirenTCVergi = satir["data." + baslik.SigortaEttirenTCKimlikNo].ToString();
                                        }
                                        if (satir["data." + baslik.SigortaEttirenEPosta] != null)
                                        {
                                            if (baslik.SigortaEttirenEPosta > 0)
                                                yeniPolice.SigortaEttirenEPosta = satir["data." + baslik.SigortaEttirenEPosta].ToString();
                                        }
                                        if (satir["data." + baslik.RizikoAdres] != null)
                                        {
                                            if (baslik.RizikoAdres > 0)
                                                yeniPolice.RizikoAdres = satir["data." + baslik.RizikoAdres].ToString();
                                        }
                                        if (satir["data." + baslik.UrunKodu] != null)
                                        {
                                            if (baslik.UrunKodu > 0)
                                                yeniPolice.UrunKodu = satir["data." + baslik.UrunKodu].ToString();
                                        }
                                        if (satir["data." + baslik.UrunAdi] != null)
                                        {
                                            if (baslik.UrunAdi > 0)
                                                yeniPolice.UrunAdi = satir["data." + baslik.UrunAdi].ToString();
                                        }
                                        if (satir["data." + baslik.Plaka] != null)
                                        {
                                            if (baslik.Plaka > 0)
                                                yeniPolice.Plaka = satir["data." + baslik.Plaka].ToString().Replace(" ", string.Empty);
                                        }
                                        // Amounts use the same dot-to-comma rule as excelOku. A
                                        // key that is present but holds a blank value throws and
                                        // drops the whole row.
                                        if (satir["data." + baslik.NetPrim] != null)
                                        {
                                            if (baslik.NetPrim > 0)
                                                yeniPolice.NetPrim = decimal.Parse(satir["data." + baslik.NetPrim].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.BrutPrim] != null)
                                        {
                                            if (baslik.BrutPrim > 0)
                                                yeniPolice.BrutPrim = decimal.Parse(satir["data." + baslik.BrutPrim].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.Komisyon] != null)
                                        {
                                            if (baslik.Komisyon > 0)
                                                yeniPolice.Komisyon = decimal.Parse(satir["data." + baslik.Komisyon].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.GiderVergisi] != null)
                                        {
                                            if (baslik.GiderVergisi > 0)
                                                yeniPolice.GiderVergisi = decimal.Parse(satir["data." + baslik.GiderVergisi].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.GuvenceHesapPayi] != null)
                                        {
                                            if (baslik.GuvenceHesapPayi > 0)
                                                yeniPolice.GuvenceHesapPayi = decimal.Parse(satir["data." + baslik.GuvenceHesapPayi].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.TrafikGelistirmeFonu] != null)
                                        {
                                            if (baslik.TrafikGelistirmeFonu > 0)
                                                yeniPolice.TrafikGelistirmeFonu = decimal.Parse(satir["data." + baslik.TrafikGelistirmeFonu].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.YSV] != null)
                                        {
                                            if (baslik.YSV > 0)
                                                yeniPolice.YSV = decimal.Parse(satir["data." + baslik.YSV].ToString().Replace('.', ','));
                                        }
                                        if (satir["data." + baslik.DovizTipi] != null)
                                        {
                                            if (baslik.DovizTipi > 0)
                                                yeniPolice.DovizTipi = satir["data." + baslik.DovizTipi].ToString().Trim();
                                        }
                                        // A missing rate key, or a value that does not parse,
                                        // gives a rate of 1.
                                        string val = string.Empty;
                                        try
                                        {
                                            if (satir["data." + baslik.Kur] != null)
                                            {
                                                val = satir["data." + baslik.Kur].ToString();
                                                yeniPolice.Kur = float.Parse(val.Replace('.', ','));
                                            }
                                            else
                                                yeniPolice.Kur = 1f;
                                        }
                                        catch
                                        {
                                            yeniPolice.Kur = 1f;
                                        }
                                        // Because && binds tighter than ||, the flag is set either
                                        // when the heading was found and its key is present,
                                        // whatever the value, or whenever the class default is on.
                                        // Any text in that column therefore turns the flag on.
                                        if (baslik.SanalPos > 0 && AlanVar(satir, "data." + baslik.SanalPos) || SanalPos)
                                            yeniPolice.SanalPos = true;
                                        if (satir["data." + baslik.AracMarkasi] != null)
                                        {
                                            if (baslik.AracMarkasi > 0)
                                                yeniPolice.AracMarkasi = satir["data." + baslik.AracMarkasi].ToString();
                                        }
                                        if (satir["data." + baslik.MarkaKodu] != null)
                                        {
                                            if (baslik.MarkaKodu > 0)
                                                yeniPolice.AracKodu = satir["data." + baslik.MarkaKodu].ToString();
                                        }
                                        // As in excelOku, the vehicle code is the brand code
                                        // followed by the type code. When only the type key is
                                        // present, the code is the type code alone.
                                        if (satir["data." + baslik.TipKodu] != null)
                                        {
                                            if (baslik.TipKodu > 0)
                                                yeniPolice.AracKodu = yeniPolice.AracKodu + satir["data." + baslik.TipKodu].ToString();
                                        }
                                        if (satir["data." + baslik.AracMotorNo] != null)
                                        {
                                            if (baslik.AracMotorNo > 0)
                                                yeniPolice.AracMotorNo = satir["data." + baslik.AracMotorNo].ToString();
                                        }
                                        if (satir["data." + baslik.AracSasiNo] != null)
                                        {
                                            if (baslik.AracSasiNo > 0)
                                                yeniPolice.AracSasiNo = satir["data." + baslik.AracSasiNo].ToString();
                                        }
                                        if (satir["data." + baslik.AracMarkaTipi] != null)
                                        {
                                            if (baslik.AracMarkaTipi > 0)
                                                yeniPolice.AracMarkaTipi = satir["data." + baslik.AracMarkaTipi].ToString();
                                        }
                                        if (satir["data." + baslik.AracModelYili] != null)
                                        {
                                            if (baslik.AracModelYili > 0)
                                                yeniPolice.AracModelYili = satir["data." + baslik.AracModelYili].ToString();
                                        }
                                        if (satir["data." + baslik.TescilBelge] != null)
                                        {
                                            if (baslik.TescilBelge > 0)
                                                yeniPolice.TescilBelge = satir["data." + baslik.TescilBelge].ToString();
                                        }
                                        if (satir["data." + baslik.AracKullanimTarzi] != null)
                                        {
                                            if (baslik.AracKullanimTarzi > 0)
                                                yeniPolice.AracKullanimTarzi = satir["data." + baslik.AracKullanimTarzi].ToString();
                                        }
                                        if (satir["data." + baslik.AracYolcuSayisi] != null)
                                        {
                                            if (baslik.AracYolcuSayisi > 0)
                                                yeniPolice.AracYolcuSayisi = satir["data." + baslik.AracYolcuSayisi].ToString();
                                        }
                                        if (satir["data." + baslik.TrafikTescilTarihi] != null)
                                        {
                                            if (baslik.TrafikTescilTarihi > 0)
                                                yeniPolice.TrafikTescilTarihi = satir["data." + baslik.TrafikTescilTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                        }
                                        if (satir["data." + baslik.AracTrafikCikis] != null)
                                        {
                                            if (baslik.AracTrafikCikis > 0)
                                                yeniPolice.AracTrafikCikis = satir["data." + baslik.AracTrafikCikis].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                        }
                                        if (satir["data." + baslik.ZeyilKodu] != null)
                                        {
                                            if (baslik.ZeyilKodu > 0)
                                                yeniPolice.ZeyilKodu = satir["data." + baslik.ZeyilKodu].ToString();
                                        }
                                        if (satir["data." + baslik.ZeyilAdi] != null)
                                        {
                                            if (baslik.ZeyilAdi > 0)
                                                yeniPolice.ZeyilAdi = satir["data." + baslik.ZeyilAdi].ToString();
                                        }
                                        if (satir["data." + baslik.DaskPoliceNo] != null)
                                        {
                                            if (baslik.DaskPoliceNo > 0)
                                                yeniPolice.DaskPoliceNo = satir["data." + baslik.DaskPoliceNo].ToString();
                                        }
                                        if (satir["data." + baslik.OncekiAcenteKodu] != null)
                                        {
                                            if (baslik.OncekiAcenteKodu > 0)
                                                yeniPolice.OncekiAcenteKodu = satir["data." + baslik.OncekiAcenteKodu].ToString();
                                        }
                                        if (satir["data." + baslik.OncekiPoliceNo] != null)
                                        {
                                            if (baslik.OncekiPoliceNo > 0)
                                                yeniPolice.OncekiPoliceNo = satir["data." + baslik.OncekiPoliceNo].ToString();
                                        }
                                        if (satir["data." + baslik.OncekiSirketKodu] != null)
                                        {
                                            if (baslik.OncekiSirketKodu > 0)
                                                yeniPolice.OncekiSirketKodu = satir["data." + baslik.OncekiSirketKodu].ToString();
                                        }
                                        if (satir["data." + baslik.OncekiYenilemeNo] != null)
                                        {
                                            if (baslik.OncekiYenilemeNo > 0)
                                                yeniPolice.OncekiYenilemeNo = satir["data." + baslik.OncekiYenilemeNo].ToString();
                                        }
                                        if (satir["data." + baslik.DainMurtehin] != null)
                                        {
                                            if (baslik.DainMurtehin > 0)
                                                yeniPolice.DainiMurtehin = satir["data." + baslik.DainMurtehin].ToString();
                                        }
                                        try
                                        {
                                            if (satir["data." + baslik.SigortaliDogumTarihi] != null)
                                            {
                                                if (baslik.SigortaliDogumTarihi > 0)
                                                    yeniPolice.SigortaliDogumTarihi = satir["data." + baslik.SigortaliDogumTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.');
                                            }
                                        }
                                        catch { }
                                        // Plate and registration handling repeats excelOku: a
                                        // one-digit prefix gets a leading zero, and the
                                        // registration text is split into its letters and its
                                        // digits.
                                        if (string.IsNullOrEmpty(yeniPolice.Plaka) == false)
                                        {
                                            try
                                            {
                                                String rakamlar = string.Empty;
                                                String ilkIki = yeniPolice.Plaka.Substring(0, 2);
                                                for (int i = 0; i < ilkIki.Length; i++)
                                                {
                                                    if (char.IsDigit(ilkIki[i]))
                                                        rakamlar += ilkIki[i];
                                                }
                                                if (rakamlar.Length == 1)
                                                {
                                                    yeniPolice.Plaka = "0" + yeniPolice.Plaka;
                                                }
                                                else if (rakamlar.Length == 3)
                                                {
                                                    yeniPolice.Plaka = yeniPolice.Plaka.Substring(1);
                                                }
                                            }
                                            catch { }

                                            if (string.IsNullOrEmpty(yeniPolice.TescilBelge) == false)
                                            {
                                                foreach (char harf in yeniPolice.TescilBelge.Replace(" ", string.Empty).ToCharArray())
                                                {
                                                    if (char.IsLetter(harf))
                                                        yeniPolice.tescilKod += harf;
                                                    if (char.IsDigit(harf))
                                                        yeniPolice.tescilNo += harf;
                                                }
                                            }
                                            try
                                            {
                                                yeniPolice.Arac = new AracSurregate();
                                                yeniPolice.Arac.AracKodu = yeniPolice.AracKodu;
                                                yeniPolice.Arac.KimlikNo = yeniPolice.TCVergiNo;
                                                yeniPolice.Arac.KisiSayisi = yeniPolice.AracYolcuSayisi;
                                                yeniPolice.Arac.KullanimSekli = string.Empty;
                                                yeniPolice.Arac.KullanimTarzi = yeniPolice.AracKullanimTarzi;
                                                yeniPolice.Arac.Marka = yeniPolice.AracMarkasi;
                                                yeniPolice.Arac.MarkaTip = yeniPolice.AracMarkaTipi;
                                                yeniPolice.Arac.ModelYili = yeniPolice.AracModelYili;
                                                yeniPolice.Arac.MotorNo = yeniPolice.AracMotorNo;
                                                yeniPolice.Arac.Plaka = yeniPolice.Plaka;
                                                yeniPolice.Arac.RuhsatSahibi = yeniPolice.SigortaliUnvan;
                                                yeniPolice.Arac.SasiNo = yeniPolice.AracSasiNo;
                                                yeniPolice.Arac.TescilKod = yeniPolice.tescilKod;
                                                yeniPolice.Arac.TescilNo = yeniPolice.tescilNo;
                                                yeniPolice.Arac.Renk = string.Empty;
                                                yeniPolice.Arac.ImalatDurumu = string.Empty;
                                                yeniPolice.Arac.SilindirHacmi = string.Empty;
                                                yeniPolice.Arac.MotorGucu = string.Empty;
                                                // Codes longer than five characters are split after
                                                // the third character into brand and type codes, as
                                                // in excelOku.
                                                if (yeniPolice.AracKodu.Length > 5)
                                                {
                                                    yeniPolice.Arac.MarkaKodu = yeniPolice.AracKodu.Substring(0, 3);
                                                    yeniPolice.Arac.TipKodu = yeniPolice.AracKodu.Substring(3);
                                                }

                                                if (!string.IsNullOrEmpty(yeniPolice.TrafikTescilTarihi))
                                                {
                                                    yeniPolice.Arac.TescilTarihi = DateTime.ParseExact(yeniPolice.TrafikTescilTarihi, "dd.MM.yyyy", null);
                                                }
                                                if (!string.IsNullOrEmpty(yeniPolice.AracTrafikCikis))
                                                {
                                                    yeniPolice.Arac.TrafikCikisTarihi = DateTime.ParseExact(yeniPolice.AracTrafikCikis, "dd.MM.yyyy", null);
                                                }
                                                else
                                                {
                                                    yeniPolice.Arac.TrafikCikisTarihi = DateTime.ParseExact("31.12." + yeniPolice.AracModelYili, "dd.MM.yyyy", null);
                                                }
                                            }
                                            catch { }
                                        }

                                        yeniPolice.Ay = yeniPolice.TanzimTarihi.Month;
                                        yeniPolice.Yil = yeniPolice.TanzimTarihi.Year;
                                        yeniPolice.SirketID = 0;
                                        try
                                        {
                                            // Rate and currency handling follows excelOku: a
                                            // missing or zero rate counts as 1. Every currency
                                            // text other than exactly TL is multiplied by the rate
                                            // and rounded to 2 places.
                                            if (yeniPolice.Kur == null || yeniPolice.Kur == 0)
                                            {
                                                yeniPolice.Kur = 1f;
                                            }
                                            if (yeniPolice.DovizTipi == "TL")
                                            {
                                                yeniPolice.NetPrimTL = yeniPolice.NetPrim;
                                                yeniPolice.BrutPrimTL = yeniPolice.BrutPrim;
                                                yeniPolice.KomisyonTL = yeniPolice.Komisyon;
                                                yeniPolice.GiderVergisiTL = yeniPolice.GiderVergisi;
                                                yeniPolice.YSVTL = yeniPolice.YSV;
                                                yeniPolice.TrafikGelistirmeFonuTL = yeniPolice.TrafikGelistirmeFonu;
                                                yeniPolice.GuvenceHesapPayiTL = yeniPolice.GuvenceHesapPayi;

                                            }
                                            else
                                            {
                                                yeniPolice.NetPrimTL = Math.Round(yeniPolice.NetPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.BrutPrimTL = Math.Round(yeniPolice.BrutPrim * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.KomisyonTL = Math.Round(yeniPolice.Komisyon * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.GiderVergisiTL = Math.Round(yeniPolice.GiderVergisi * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.YSVTL = Math.Round(yeniPolice.YSV * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.TrafikGelistirmeFonuTL = Math.Round(yeniPolice.TrafikGelistirmeFonu * (decimal)yeniPolice.Kur, 2);
                                                yeniPolice.GuvenceHesapPayiTL = Math.Round(yeniPolice.GuvenceHesapPayi * (decimal)yeniPolice.Kur, 2);
                                            }
                                        }
                                        catch { }

                                        // The name split here is not wrapped in a try. A name with
                                        // no space keeps the whole name and an empty surname.
                                        if (yeniPolice.TCVergiNo != string.Empty && yeniPolice.TCVergiNo != null)
                                        {
                                            if (yeniPolice.TCVergiNo.Length == 11)
                                            {
                                                string tamAd = yeniPolice.SigortaliAdi;
                                                if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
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
                                        if (yeniPolice.TCVergiNo == null)
                                        {
                                            string tamAd = yeniPolice.SigortaliAdi;
                                            if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                            yeniPolice.SigortaliSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
                                            yeniPolice.SigortaliAdi = tamAd.Substring(0, tamAd.LastIndexOf(' '));
                                        }
                                        // The parts are joined without trimming, so any extra
                                        // spaces around them stay in the title. A tax-number
                                        // record still ends with one trailing space.
                                        yeniPolice.SigortaliUnvan = yeniPolice.SigortaliAdi + " " + yeniPolice.SigortaliSoyadi;
                                        // Unlike excelOku, an empty policyholder is not filled
                                        // from the insured. The split works only on whatever the
                                        // row itself supplied.
                                        if (yeniPolice.SigortaEttirenTCVergi != string.Empty && yeniPolice.SigortaEttirenTCVergi != null)
                                        {
                                            if (yeniPolice.SigortaEttirenTCVergi.Length == 11)
                                            {
                                                string tamAd = yeniPolice.SigortaEttirenAdi;
                                                if (tamAd == null || tamAd.IndexOf(' ') < 0) tamAd += " ";
                                                yeniPolice.SigortaEttirenSoyadi = tamAd.Substring(tamAd.LastIndexOf(' '), tamAd.Length - tamAd.LastIndexOf(' ')).Trim();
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
                                        yeniPolice.SigortaEttirenUnvan = yeniPolice.SigortaEttirenAdi + " " + yeniPolice.SigortaEttirenSoyadi;

                                        try
                                        {
                                            Branslar.Brans brans = Branslar.branslar.Find(b => b.ZeyilKodKullanir.Contains(yeniPolice.ZeyilKodu));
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
                                        catch { }
                                        // Unlike excelOku, no activity cell is read here. The flag
                                        // starts from the premium sign and can change only through
                                        // the endorsement lookup, and only when the
                                        // renewal-question heading's position is 0.
                                        yeniPolice.isAktif = yeniPolice.BrutPrim >= 0;
                                        try
                                        {
                                            if (string.IsNullOrEmpty(yeniPolice.ZeyilKodu))
                                            {
                                                yeniPolice.ZeyilKodu = "0";
                                            }
                                            // Here the lookup key is the endorsement code, not its
                                            // name. Because an empty code was set to 0 just above,
                                            // the lookup runs for every row that gets this far.
                                            if (string.IsNullOrEmpty(yeniPolice.ZeyilKodu) == false)
                                            {
                                                string[] zeyilBilgisi = ZeyilTipi.Zeyil(yeniPolice.ZeyilKodu.Trim(), "Emaa");
                                                if (zeyilBilgisi[0] != null)
                                                {
                                                    yeniPolice.ZeyilKodu = zeyilBilgisi[0] == null ? "0000" : zeyilBilgisi[0].ToString();
                                                    if (baslik.isAktif == 0 && zeyilBilgisi[1] != null)
                                                    {
                                                        yeniPolice.isAktif = bool.Parse(zeyilBilgisi[1].ToString());
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        // This step sits outside any inner try. When neither party
                                        // has a number, the foreign-number key is read directly,
                                        // so a row without that key is dropped at this point.
                                        if (baslik.YabanciKimlikNo > 0 && yeniPolice.TCVergiNo == null & yeniPolice.SigortaEttirenTCVergi == null)
                                        {
                                            yeniPolice.TCVergiNo = satir["data." + baslik.YabanciKimlikNo].ToString();
                                            yeniPolice.SigortaEttirenTCVergi = yeniPolice.TCVergiNo;
                                            yeniPolice.SKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                            yeniPolice.SEKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
                                        }
                                        yeniPolice.Taksit = new List<TaksitlerSurregate>();
                                        try
                                        {
                                            // The row's own instalment needs only the amount key,
                                            // and its date is set when the date key is present. A
                                            // blank amount or date throws and leaves the policy
                                            // without an instalment, while the policy itself is
                                            // still added.
                                            if (AlanVar(satir, "data." + baslik.TaksitTutari) == true)
                                            {
                                                TaksitlerSurregate taksit = new TaksitlerSurregate();
                                                taksit.TaksitNo = 1;
                                                if (AlanVar(satir, "data." + baslik.TaksitTarihi) == true)
                                                {
                                                    taksit.Tarih = Convert.ToDateTime(satir["data." + baslik.TaksitTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                                }
                                                if (AlanVar(satir, "data." + baslik.TaksitTutari) == true)
                                                {
                                                    taksit.Tutar = decimal.Parse(satir["data." + baslik.TaksitTutari].ToString().Replace('.', ','));
                                                }
                                                if (yeniPolice.BrutPrim < 0 & taksit.Tutar > 0)
                                                {
                                                    taksit.Tutar *= -1;
                                                }
                                                taksit.OdenenTutar = 0;
                                                taksit.SanalPos = yeniPolice.SanalPos;
                                                taksit.isSirket = true;
                                                yeniPolice.Taksit.Add(taksit);
                                            }
                                        }
                                        catch { }
                                        // The record is added even when earlier guarded steps
                                        // failed, since each of those failures was caught on its
                                        // own.
                                        yeniPolice.DisAcente = isDisAcente;
                                        aktarimListesi.Add(yeniPolice);
                                        IsTransfer += 1;
                                        barDurum.Durum += 1;
                                    }
                                    else if (kayitli == true)
                                    {
                                        IsKayitli += 1;
                                        barDurum.Durum += 1;
                                    }
                                    // Every policy row counts as read, registered or not, and
                                    // moves progress once more.
                                    IsOkunan += 1;
                                    barDurum.Durum += 1;
                                }
                                else
                                {
                                    // An instalment row needs a policy read earlier in this call,
                                    // plus both the date key and the amount key. A blank value in
                                    // either throws and drops only that instalment.
                                    if (policeNo != string.Empty && kayitli == false && AlanVar(satir, "data." + baslik.TaksitTarihi) == true && AlanVar(satir, "data." + baslik.TaksitTutari) == true)
                                    {
                                        try
                                        {
                                            // The instalment goes to the first entry with the last
                                            // policy row's key, and its number continues from that
                                            // entry's list. When that policy was registered, no
                                            // entry is found and the row is passed over.
                                            yeniPolice = aktarimListesi.Where(p => p.PoliceNo == policeNo && p.ZeyilNo == zeyilNo && p.YenilemeNo == yenilemeNo).FirstOrDefault();
                                            if (yeniPolice.Taksit == null)
                                            {
                                                yeniPolice.Taksit = new List<TaksitlerSurregate>();
                                            }
                                            TaksitlerSurregate yeniTaksit = new TaksitlerSurregate();
                                            yeniTaksit.TaksitNo = yeniPolice.Taksit.Count + 1;
                                            if (satir["data." + baslik.TaksitTarihi] != null)
                                            {
                                                yeniTaksit.Tarih = Convert.ToDateTime(satir["data." + baslik.TaksitTarihi].ToString().Replace("00:00:00", string.Empty).Replace('/', '.'));
                                            }
                                            if (satir["data." + baslik.TaksitTutari] != null)
                                            {
                                                yeniTaksit.Tutar = decimal.Parse(satir["data." + baslik.TaksitTutari].ToString().Replace('.', ','));
                                            }

                                            if (yeniPolice.BrutPrim < 0 & yeniTaksit.Tutar > 0)
                                            {
                                                yeniTaksit.Tutar *= -1;
                                            }
                                            yeniTaksit.OdenenTutar = 0;
                                            yeniTaksit.SanalPos = yeniPolice.SanalPos;
                                            yeniTaksit.isSirket = true;
                                            yeniPolice.Taksit.Add(yeniTaksit);
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }


                if (File.Exists(geciciDosya))
                {
                    File.Delete(geciciDosya);
                }

            }
            catch { }
        }

        /// <summary>
        /// Reports whether token has a value under anahtar. A null token or a null key gives false.
        /// The key is used as one property name, not as a path, so data.5 names a single property.
        /// A JSON null counts as present, because Json.NET returns a null-typed JValue for it
        /// rather than null.
        /// </summary>
        bool AlanVar(JToken token, string anahtar)
        {
            if (token != null)
                if (anahtar != null)
                    if (token[anahtar] != null)
                    {
                        return true;
                    }
            return false;
        }

        /// <summary>
        /// Rewrites a date that starts with the year into day/month/year form, with a two-digit day
        /// and month. Only the first ten characters are used, split at op, 'T' and space. For
        /// example, 2000-3-5T1 splits into 2000, 3, 5 and 1 and returns 05/03/2000. A text shorter
        /// than ten characters, or one that gives fewer than three parts, throws.
        /// </summary>
        public string TarihFormatDuzenle(String str, char op = '-')
        {
            string[] c = new string[3];
            c = str.Substring(0, 10).Split(op, 'T', ' ');
            if (c[2].Length == 1)
            {
                c[2] = "0" + c[2];
            }
            if (c[1].Length == 1)
            {
                c[1] = "0" + c[1];
            }
            return c[2] + "/" + c[1] + "/" + c[0];
        }



    }

}
