using ExcelDataReader;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TBLibrary;

namespace TransferLibrary
{
	public partial class tQuick
	{
        /// <summary>
        /// Maps the export's column headings to PoliceBaslik indexes, then builds one
        /// PoliceSurrogate per policy row and adds it to pmu. Column indexes start at 1, and 0
        /// means the heading was not found. Any exception outside the per-row handler ends the
        /// whole import quietly.
        /// </summary>
        public void jsonOku(string json)//jsona çevrilmiş excel dosyasındaki kolon sırası ile bizim kolon sıramız aynı olmadığı için mapping işlemini yapıyoruz
        {
			try
			{
				tQuick.pq by = new tQuick.pq();
				PoliceBaslik policeBaslik = new PoliceBaslik();
				// Finds a marker in the raw text and cuts from the delimiter before it up to 24
				// characters past the marker's start. That span is swapped for the key used as the
				// row-key column. The slice length depends on that 24, so it must match the marker
				// text.
				int num1 = json.IndexOf(bl.bdj(-1330794362));
				// LastIndexOf searches backwards from the marker, and the +1 makes the cut start
				// just after the delimiter. If no delimiter is found, the cut starts at 0.
				int startIndex = json.LastIndexOf(bl.bdj(-1330705525), num1) + 1;
				string json1 = json.Substring(startIndex, num1 - startIndex + 24);
				json = json.Replace(json1, bl.bdj(-1330794343));
				string rootKey = bl.bdj(-1330794325);
				// Wraps the text in a root object only when the root key is not already present,
				// so JObject.Parse always finds the rows under rootKey.
				if (json.IndexOf(bl.bdj(-1330794325)) == -1)
					json = bl.bdj(-1330794308) + json + bl.bdj(-1330863782);
				// First pass over the rows. It only locates the heading row and reads column
				// positions from it; no policy is built here.
				foreach (JToken jtoken1 in (System.Collections.Generic.IEnumerable<JToken>)JObject.Parse(json)[rootKey])
				{
					// The heading row is the one whose key column holds the same text as the
					// policy-number heading. Rows with a single token are skipped in both passes.
					if (jtoken1.Count<JToken>() > 1 && jtoken1[(object)bl.bdj(-1330794343)] != null && ((object)jtoken1[(object)bl.bdj(-1330794343)]).ToString() == bl.bdj(-1330770398))
					{
						// Cells are addressed as prefix plus a 1-based column number, so the loop
						// runs from 1 to the token count inclusive. Numbers with no cell are
						// skipped.
						for (int index = 1; index <= jtoken1.Count<JToken>(); ++index)
						{
							if (jtoken1[(object)(bl.bdj(-1330794457) + index.ToString())] != null)
							{
								string str = ((object)jtoken1[(object)(bl.bdj(-1330794457) + index.ToString())]).ToString();
								// The switch first selects on a hash of the heading and then
								// compares the exact text, so two headings with the same hash
								// cannot be confused. A heading with no case leaves its field at
								// 0, and every later read checks for 0 before using it.
								switch (gb.elj(str))
								{
									case 56933536:
										if (str == bl.bdj(-1330792995))
										{
											policeBaslik.NetPrim = index;
											continue;
										}
										continue;
									case 348905482:
										if (str == bl.bdj(-1330793849))
										{
											policeBaslik.VergiNo = index;
											continue;
										}
										continue;
									case 363146002:
										if (str == bl.bdj(-1330793804))
										{
											policeBaslik.DainMurtehin = index;
											continue;
										}
										continue;
									case 450120161:
										if (str == bl.bdj(-1330793015))
										{
											policeBaslik.YSV = index;
											continue;
										}
										continue;
									case 495330673:
										if (str == bl.bdj(-1330793189))
										{
											policeBaslik.RizikoAdres = index;
											continue;
										}
										continue;
									case 505222321:
										if (str == bl.bdj(-1330793447))
										{
											policeBaslik.SigortaEttirenTCKimlikNo = index;
											continue;
										}
										continue;
									case 512621580:
										if (str == bl.bdj(-1330792968))
										{
											policeBaslik.Komisyon = index;
											continue;
										}
										continue;
									case 582506337:
										if (str == bl.bdj(-1330794174))
										{
											policeBaslik.DaskPoliceNo = index;
											continue;
										}
										continue;
									case 610554083:
										if (str == bl.bdj(-1330792844))
										{
											policeBaslik.ZeyilAdi = index;
											continue;
										}
										continue;
									case 753071687:
										if (str == bl.bdj(-1330793765))
										{
											policeBaslik.SanalPos = index;
											continue;
										}
										continue;
									case 922768903:
										if (str == bl.bdj(-1330793652))
										{
											policeBaslik.SigortaliIlceAdi = index;
											continue;
										}
										continue;
									case 976473014:
										if (str == bl.bdj(-1330793140))
										{
											policeBaslik.TaksitTarihi = index;
											continue;
										}
										continue;
									case 995310855:
										if (str == bl.bdj(-1330792872))
										{
											policeBaslik.BitisTarihi = index;
											continue;
										}
										continue;
									case 1028004000:
										if (str == bl.bdj(-1330793584))
										{
											policeBaslik.SigortaEttirenIlceAdi = index;
											continue;
										}
										continue;
									case 1046749386:
										if (str == bl.bdj(-1330793631))
										{
											policeBaslik.TCKimlikNo = index;
											continue;
										}
										continue;
									case 1080176824:
										if (str == bl.bdj(-1330794077))
										{
											policeBaslik.MarkaKodu = index;
											continue;
										}
										continue;
									case 1156580996:
										if (str == bl.bdj(-1330793306))
										{
											policeBaslik.SigortaEttirenAdresi = index;
											continue;
										}
										continue;
									case 1157013029:
										if (str == bl.bdj(-1330794288))
										{
											policeBaslik.ZeyilKodu = index;
											continue;
										}
										continue;
									case 1519385901:
										if (str == bl.bdj(-1330793240))
										{
											policeBaslik.SigortaEttirenEPosta = index;
											continue;
										}
										continue;
									case 1522172378:
										if (str == bl.bdj(-1330793873))
										{
											policeBaslik.OncekiYenilemeNo = index;
											continue;
										}
										continue;
									case 1602278113:
										if (str == bl.bdj(-1330700037))
										{
											policeBaslik.ZeyilNo = index;
											continue;
										}
										continue;
									case 1741424630:
										if (str == bl.bdj(-1330793988))
										{
											policeBaslik.AracKullanimTarzi = index;
											continue;
										}
										continue;
									case 1780058712:
										if (str == bl.bdj(-1330863211))
										{
											policeBaslik.UrunKodu = index;
											continue;
										}
										continue;
									case 1814938313:
										if (str == bl.bdj(-1330793398))
										{
											policeBaslik.SigortaEttirenVergiNo = index;
											continue;
										}
										continue;
									case 1822235567:
										if (str == bl.bdj(-1330793673))
										{
											policeBaslik.SigortaliIlAdi = index;
											continue;
										}
										continue;
									case 1838389345:
										if (str == bl.bdj(-1330793058))
										{
											policeBaslik.Kur = index;
											continue;
										}
										continue;
									case 1866980415:
										if (str == bl.bdj(-1330794064))
										{
											policeBaslik.TipKodu = index;
											continue;
										}
										continue;
									case 1932660536:
										if (str == bl.bdj(-1330793043))
										{
											policeBaslik.GiderVergisi = index;
											continue;
										}
										continue;
									case 1994541843:
										if (str == bl.bdj(-1330793518))
										{
											policeBaslik.SigortaliAdres = index;
											continue;
										}
										continue;
									case 2013955187:
										if (str == bl.bdj(-1330792982))
										{
											policeBaslik.BrutPrim = index;
											continue;
										}
										continue;
									case 2128240083:
										if (str == bl.bdj(-1330794094))
										{
											policeBaslik.AracModelYili = index;
											continue;
										}
										continue;
									case 2200613235:
										if (str == bl.bdj(-1330863910))
										{
											policeBaslik.AracMarkasi = index;
											continue;
										}
										continue;
									case 2249411648:
										if (str == bl.bdj(-1330793547))
										{
											policeBaslik.SigortaEttirenAdi = index;
											continue;
										}
										continue;
									case 2254331789:
										if (str == bl.bdj(-1330792889))
										{
											policeBaslik.BaslangicTarihi = index;
											continue;
										}
										continue;
									case 2278437997:
										if (str == bl.bdj(-1330793341))
										{
											policeBaslik.UrunAdi = index;
											continue;
										}
										continue;
									case 2340085041:
										if (str == bl.bdj(-1330792933))
										{
											policeBaslik.AcenteNo = index;
											continue;
										}
										continue;
									case 2510324433:
										if (str == bl.bdj(-1330703211))
										{
											policeBaslik.TrafikTescilTarihi = index;
											continue;
										}
										continue;
									case 2557772411:
										if (str == bl.bdj(-1330793738))
										{
											policeBaslik.OncekiSirketKodu = index;
											continue;
										}
										continue;
									case 2570655642:
										if (str == bl.bdj(-1330770364))
										{
											policeBaslik.YenilemeNo = index;
											continue;
										}
										continue;
									case 2671639922:
										if (str == bl.bdj(-1330793916))
										{
											policeBaslik.OncekiPoliceNo = index;
											continue;
										}
										continue;
									case 2944900192:
										if (str == bl.bdj(-1330793349))
										{
											policeBaslik.SigortaEttirenIlAdi = index;
											continue;
										}
										continue;
									case 3144075338:
										if (str == bl.bdj(-1330793086))
										{
											policeBaslik.DovizTipi = index;
											continue;
										}
										continue;
									case 3159084965:
										if (str == bl.bdj(-1330702966))
										{
											policeBaslik.AracMotorNo = index;
											continue;
										}
										continue;
									case 3179753795:
										if (str == bl.bdj(-1330700261))
										{
											policeBaslik.SigortaliAdi = index;
											continue;
										}
										continue;
									case 3231711865:
										if (str == bl.bdj(-1330793163))
										{
											policeBaslik.YabanciKimlikNo = index;
											continue;
										}
										continue;
									case 3337723042:
										if (str == bl.bdj(-1330793114))
										{
											policeBaslik.TaksitTutari = index;
											continue;
										}
										continue;
									case 3523302359:
										if (str == bl.bdj(-1330794196))
										{
											policeBaslik.AracYolcuSayisi = index;
											continue;
										}
										continue;
									case 3563674416:
										if (str == bl.bdj(-1330793207))
										{
											policeBaslik.Plaka = index;
											continue;
										}
										continue;
									case 3722151979:
										if (str == bl.bdj(-1330792917))
										{
											policeBaslik.TanzimTarihi = index;
											continue;
										}
										continue;
									case 3818533173:
										if (str == bl.bdj(-1330793955))
										{
											policeBaslik.OncekiAcenteKodu = index;
											continue;
										}
										continue;
									case 3840845188:
										if (str == bl.bdj(-1330703077))
										{
											policeBaslik.AracTrafikCikis = index;
											continue;
										}
										continue;
									case 3883537304:
										if (str == bl.bdj(-1330793039))
										{
											policeBaslik.GuvenceHesapPayi = index;
											continue;
										}
										continue;
									case 3981006817:
										if (str == bl.bdj(-1330793273))
										{
											policeBaslik.DogumTarihi = index;
											continue;
										}
										continue;
									case 4057044251:
										if (str == bl.bdj(-1330794213))
										{
											policeBaslik.AracMarkaTipi = index;
											continue;
										}
										continue;
									case 4131042150:
										if (str == bl.bdj(-1330793709))
										{
											policeBaslik.SigortaliEPosta = index;
											continue;
										}
										continue;
									case 4132623594:
										if (str == bl.bdj(-1330793490))
										{
											policeBaslik.SigortaliDogumTarihi = index;
											continue;
										}
										continue;
									case 4141836370:
										if (str == bl.bdj(-1330770398))
										{
											// PoliceNo uses the same text that identifies the
											// heading row at the top of this loop.
											policeBaslik.PoliceNo = index;
											continue;
										}
										continue;
									case 4154636756:
										if (str == bl.bdj(-1330793020))
										{
											policeBaslik.TrafikGelistirmeFonu = index;
											continue;
										}
										continue;
									case 4199992790:
										if (str == bl.bdj(-1330794035))
										{
											policeBaslik.TescilBelge = index;
											continue;
										}
										continue;
									case 4254300801:
										if (str == bl.bdj(-1330794262))
										{
											policeBaslik.isAktif = index;
											continue;
										}
										continue;
									case 4276335030:
										if (str == bl.bdj(-1330702947))
										{
											policeBaslik.AracSasiNo = index;
											continue;
										}
										continue;
								}
							}
						}
					}
				}
				by.pod = string.Empty;
				by.poe = string.Empty;
				by.pof = string.Empty;
				// Second pass: parses the text again and walks the same rows, now using the
				// indexes collected above.
				foreach (JToken jtoken1 in (System.Collections.Generic.IEnumerable<JToken>)JObject.Parse(json)[bl.bdj(-1330794325)])
				{
					// Single-token rows are skipped, matching the first pass.
					if (jtoken1.Count<JToken>() > 1)
					{
						// A failure inside one row is caught here. That row is dropped, and the
						// rows after it are still read.
						try
						{
                            // This local is named like the class. Inside the loop, tQuick.poj and
                            // tQuick.pok refer to this per-row object.
                            tQuick.pr tQuick = new tQuick.pr();
							bool exists = false;
							tQuick.poj = new ServicePolice.PoliceSurrogate();
							// Rows without a key cell are ignored completely and are not counted
							// in IsOkunan.
							if (pne(jtoken1, bl.bdj(-1330794343)))
							{
								// Any row whose key cell differs from the heading text is treated
								// as a policy row. The key fields are stored in by, so they carry
								// over to later rows that reach the instalment branch.
								if ((string)jtoken1[(object)bl.bdj(-1330794343)] != bl.bdj(-1330770398))
								{
									by.pod = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.PoliceNo.ToString())]).ToString();
									by.poe = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.ZeyilNo.ToString())]).ToString();
									by.pof = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.YenilemeNo.ToString())]).ToString();
									// by.pog is created once and reused for the rest of the run.
									// by.poi reads by.pod, by.poe and by.pof, so those fields must
									// be set before this call.
									exists = kontrol.Exists(by.pog ?? (by.pog = new System.Predicate<ServicePolice.HavuzKontrol>(by.poi)));
									if (!exists)
									{
										// Company name and code are fixed for this importer,
										// whatever the row contains.
										tQuick.poj.SirketAdi = bl.bdj(-1330771863);
										tQuick.poj.SirketKodu = bl.bdj(-1330766608);
										// Plaka starts empty, so the plate and vehicle block below
										// runs only when a plate column supplies a value.
										tQuick.poj.Plaka = string.Empty;
										tQuick.poj.PoliceNo = by.pod;
										tQuick.poj.ZeyilNo = by.poe;
										tQuick.poj.YenilemeNo = by.pof;
										if (policeBaslik.AcenteNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AcenteNo.ToString()))
											tQuick.poj.AcenteNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AcenteNo.ToString())]).ToString();
										// The date text has one substring removed and '/' replaced
										// by '.', then DateTime.Parse reads it with the current
										// culture. For example, "15/03/2023" becomes "15.03.2023".
										// An unparsable date throws and drops the row.
										if (policeBaslik.TanzimTarihi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TanzimTarihi.ToString()))
											tQuick.poj.TanzimTarihi = DateTime.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TanzimTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.BaslangicTarihi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.BaslangicTarihi.ToString()))
											tQuick.poj.BaslangicTarihi = DateTime.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.BaslangicTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.BitisTarihi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.BitisTarihi.ToString()))
											tQuick.poj.BitisTarihi = DateTime.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.BitisTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.SigortaliAdi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaliAdi.ToString()))
											tQuick.poj.SigortaliAdi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaliAdi.ToString())]).ToString();
										if (policeBaslik.SigortaliAdres > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaliAdres.ToString()))
											tQuick.poj.SigortaliAdres = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaliAdres.ToString())]).ToString();
										if (policeBaslik.VergiNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.VergiNo.ToString()))
											tQuick.poj.TCVergiNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.VergiNo.ToString())]).ToString();
										// When both columns are present, the TC identity number
										// overwrites the tax number, because it is assigned
										// second.
										if (policeBaslik.TCKimlikNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TCKimlikNo.ToString()))
											tQuick.poj.TCVergiNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TCKimlikNo.ToString())]).ToString();
										if (policeBaslik.SigortaEttirenAdi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdi.ToString()))
											tQuick.poj.SigortaEttirenAdi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdi.ToString())]).ToString();
										if (policeBaslik.SigortaEttirenAdresi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdresi.ToString()))
											tQuick.poj.SigortaEttirenAdresi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdresi.ToString())]).ToString();
										if (policeBaslik.SigortaEttirenVergiNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenVergiNo.ToString()))
											tQuick.poj.SigortaEttirenTCVergi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaEttirenVergiNo.ToString())]).ToString();
										// Same order as above: the TC identity number of the
										// policy holder wins over the tax number.
										if (policeBaslik.SigortaEttirenTCKimlikNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenTCKimlikNo.ToString()))
											tQuick.poj.SigortaEttirenTCVergi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaEttirenTCKimlikNo.ToString())]).ToString();
										if (policeBaslik.SigortaEttirenEPosta > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenEPosta.ToString()))
											tQuick.poj.SigortaEttirenEPosta = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaEttirenEPosta.ToString())]).ToString();
										if (policeBaslik.RizikoAdres > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.RizikoAdres.ToString()))
											tQuick.poj.RizikoAdres = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.RizikoAdres.ToString())]).ToString();
										if (policeBaslik.UrunKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.UrunKodu.ToString()))
											tQuick.poj.UrunKodu = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.UrunKodu.ToString())]).ToString();
										if (policeBaslik.UrunAdi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.UrunAdi.ToString()))
											tQuick.poj.UrunAdi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.UrunAdi.ToString())]).ToString();
										if (policeBaslik.Plaka > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.Plaka.ToString()))
											tQuick.poj.Plaka = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.Plaka.ToString())]).ToString().Replace(bl.bdj(-1330770033), string.Empty);
										// The '.' is turned into ',' before decimal.Parse with the
										// current culture, so "1234.50" parses as 1234,50. This
										// relies on a culture that uses ',' as the decimal
										// separator.
										if (policeBaslik.NetPrim > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.NetPrim.ToString()))
											tQuick.poj.NetPrim = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.NetPrim.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.BrutPrim > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.BrutPrim.ToString()))
											tQuick.poj.BrutPrim = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.BrutPrim.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.Komisyon > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.Komisyon.ToString()))
											tQuick.poj.Komisyon = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.Komisyon.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.GiderVergisi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.GiderVergisi.ToString()))
											tQuick.poj.GiderVergisi = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.GiderVergisi.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.GuvenceHesapPayi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.GuvenceHesapPayi.ToString()))
											tQuick.poj.GuvenceHesapPayi = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.GuvenceHesapPayi.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.TrafikGelistirmeFonu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TrafikGelistirmeFonu.ToString()))
											tQuick.poj.TrafikGelistirmeFonu = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TrafikGelistirmeFonu.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.YSV > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.YSV.ToString()))
											tQuick.poj.YSV = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.YSV.ToString())]).ToString().Replace('.', ','));
										if (policeBaslik.DovizTipi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.DovizTipi.ToString()))
											tQuick.poj.DovizTipi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.DovizTipi.ToString())]).ToString().Trim();
										// Kur is read without the index check. If the column is
										// missing, the cell "prefix0" is absent and ToString
										// throws, so the catch sets the rate to 1.
										string s = string.Empty;
										try
										{
											s = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.Kur.ToString())]).ToString();
											tQuick.poj.Kur = float.Parse(s.Replace('.', ','));
										}
										catch
										{
											tQuick.poj.Kur = 1f;
										}
										// A flag on the instance can force SanalPos to true for
										// every row, even when the column is absent.
										if (policeBaslik.SanalPos > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SanalPos.ToString()) || SanalPos)
											tQuick.poj.SanalPos = true;
										if (policeBaslik.AracMarkasi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracMarkasi.ToString()))
											tQuick.poj.AracMarkasi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracMarkasi.ToString())]).ToString();
										if (policeBaslik.MarkaKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.MarkaKodu.ToString()))
											tQuick.poj.AracKodu = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.MarkaKodu.ToString())]).ToString();
										// The type code is appended to the brand code. For
										// example, brand "123" and type "456" give AracKodu
										// "123456", which is split again further down.
										if (policeBaslik.TipKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TipKodu.ToString()))
											tQuick.poj.AracKodu += ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TipKodu.ToString())]).ToString();
										if (policeBaslik.AracMotorNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracMotorNo.ToString()))
											tQuick.poj.AracMotorNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracMotorNo.ToString())]).ToString();
										if (policeBaslik.AracSasiNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracSasiNo.ToString()))
											tQuick.poj.AracSasiNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracSasiNo.ToString())]).ToString();
										if (policeBaslik.AracMarkaTipi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracMarkaTipi.ToString()))
											tQuick.poj.AracMarkaTipi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracMarkaTipi.ToString())]).ToString();
										if (policeBaslik.AracModelYili > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracModelYili.ToString()))
											tQuick.poj.AracModelYili = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracModelYili.ToString())]).ToString();
										if (policeBaslik.TescilBelge > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TescilBelge.ToString()))
											tQuick.poj.TescilBelge = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TescilBelge.ToString())]).ToString();
										if (policeBaslik.AracKullanimTarzi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracKullanimTarzi.ToString()))
											tQuick.poj.AracKullanimTarzi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracKullanimTarzi.ToString())]).ToString();
										if (policeBaslik.AracYolcuSayisi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracYolcuSayisi.ToString()))
											tQuick.poj.AracYolcuSayisi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracYolcuSayisi.ToString())]).ToString();
										if (policeBaslik.TrafikTescilTarihi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TrafikTescilTarihi.ToString()))
											tQuick.poj.TrafikTescilTarihi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TrafikTescilTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										if (policeBaslik.AracTrafikCikis > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.AracTrafikCikis.ToString()))
											tQuick.poj.AracTrafikCikis = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.AracTrafikCikis.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										if (policeBaslik.ZeyilKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.ZeyilKodu.ToString()))
											tQuick.poj.ZeyilKodu = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.ZeyilKodu.ToString())]).ToString();
										if (policeBaslik.ZeyilAdi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.ZeyilAdi.ToString()))
											tQuick.poj.ZeyilAdi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.ZeyilAdi.ToString())]).ToString();
										if (policeBaslik.DaskPoliceNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.DaskPoliceNo.ToString()))
											tQuick.poj.DaskPoliceNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.DaskPoliceNo.ToString())]).ToString();
										if (policeBaslik.OncekiAcenteKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.OncekiAcenteKodu.ToString()))
											tQuick.poj.OncekiAcenteKodu = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.OncekiAcenteKodu.ToString())]).ToString();
										if (policeBaslik.OncekiPoliceNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.OncekiPoliceNo.ToString()))
											tQuick.poj.OncekiPoliceNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.OncekiPoliceNo.ToString())]).ToString();
										if (policeBaslik.OncekiSirketKodu > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.OncekiSirketKodu.ToString()))
											tQuick.poj.OncekiSirketKodu = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.OncekiSirketKodu.ToString())]).ToString();
										if (policeBaslik.OncekiYenilemeNo > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.OncekiYenilemeNo.ToString()))
											tQuick.poj.OncekiYenilemeNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.OncekiYenilemeNo.ToString())]).ToString();
										if (policeBaslik.DainMurtehin > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.DainMurtehin.ToString()))
											tQuick.poj.DainiMurtehin = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.DainMurtehin.ToString())]).ToString();
										try
										{
											// The birth date is kept as text, and a failure here
											// is ignored instead of dropping the row.
											if (policeBaslik.SigortaliDogumTarihi > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.SigortaliDogumTarihi.ToString()))
												tQuick.poj.SigortaliDogumTarihi = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.SigortaliDogumTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										}
										catch
										{
										}
										// Plate clean-up and the vehicle object are built only
										// when a plate value was read.
										if (!string.IsNullOrEmpty(tQuick.poj.Plaka))
										{
											try
											{
												// Counts the digits among the plate's first two
												// characters. With a single digit, a fixed prefix is
												// put in front of the plate. A plate shorter than 2
												// characters throws here, and that error is ignored.
												string str1 = string.Empty;
												
												string str2 = tQuick.poj.Plaka;
												
												int startIndex1 = 0;
												
												int length1 = 2;
												
												string str3 = 
                                                
                                                str2.Substring(startIndex1, length1);
												foreach (char c in str3)
												{
													if (char.IsDigit(c))
														str1 += c.ToString();
												}
												if (str1.Length == 1)
													tQuick.poj.Plaka = bl.bdj(-1330773919) + tQuick.poj.Plaka;
												else if (str1.Length == 3)
													tQuick.poj.Plaka = tQuick.poj.Plaka.Substring(1);
											}
											catch
											{
											}
											if (!string.IsNullOrEmpty(tQuick.poj.TescilBelge))
											{
												// Letters of the registration document go to
												// tescilKod and digits go to tescilNo. For example,
												// "AB123456" gives "AB" and "123456". Other
												// characters are dropped.
												foreach (char ch in tQuick.poj.TescilBelge.Replace(bl.bdj(-1330770033), string.Empty).ToCharArray())
												{
													if (char.IsLetter(ch))
														tQuick.poj.tescilKod += ch.ToString();
													if (char.IsDigit(ch))
														tQuick.poj.tescilNo += ch.ToString();
												}
											}
											try
											{
												// Arac is created before any of its fields are
												// filled. If a later step throws, the vehicle stays
												// attached with only the fields set so far.
												tQuick.poj.Arac = new ServicePolice.AracSurregate();
												tQuick.poj.Arac.AracKodu = tQuick.poj.AracKodu;
												tQuick.poj.Arac.KimlikNo = tQuick.poj.TCVergiNo;
												tQuick.poj.Arac.KisiSayisi = tQuick.poj.AracYolcuSayisi;
												tQuick.poj.Arac.KullanimSekli = string.Empty;
												tQuick.poj.Arac.KullanimTarzi = tQuick.poj.AracKullanimTarzi;
												tQuick.poj.Arac.Marka = tQuick.poj.AracMarkasi;
												tQuick.poj.Arac.MarkaTip = tQuick.poj.AracMarkaTipi;
												tQuick.poj.Arac.ModelYili = tQuick.poj.AracModelYili;
												tQuick.poj.Arac.MotorNo = tQuick.poj.AracMotorNo;
												tQuick.poj.Arac.Plaka = tQuick.poj.Plaka;
												// SigortaliAdi still holds the whole name or title
												// here; it is split further down.
												tQuick.poj.Arac.RuhsatSahibi = tQuick.poj.SigortaliAdi;
												tQuick.poj.Arac.SasiNo = tQuick.poj.AracSasiNo;
												tQuick.poj.Arac.TescilKod = tQuick.poj.tescilKod;
												tQuick.poj.Arac.TescilNo = tQuick.poj.tescilNo;
												tQuick.poj.Arac.Renk = string.Empty;
												tQuick.poj.Arac.ImalatDurumu = string.Empty;
												tQuick.poj.Arac.SilindirHacmi = string.Empty;
												tQuick.poj.Arac.MotorGucu = string.Empty;
												// Only codes longer than 5 characters are split. The
												// first 3 characters become MarkaKodu and the rest
												// becomes TipKodu, so "123456" gives "123" and
												// "456".
												if (tQuick.poj.AracKodu != null && tQuick.poj.AracKodu.Length > 5)
												{
													tQuick.poj.Arac.MarkaKodu = tQuick.poj.AracKodu.Substring(0, 3);
													tQuick.poj.Arac.TipKodu = tQuick.poj.AracKodu.Substring(3);
												}
												// Registration and first-traffic dates use an exact
												// format, so they must match that pattern after the
												// '/'-to-'.' replacement above.
												if (!string.IsNullOrEmpty(tQuick.poj.TrafikTescilTarihi))
													tQuick.poj.Arac.TescilTarihi = DateTime.ParseExact(tQuick.poj.TrafikTescilTarihi, bl.bdj(-1330701285), (System.IFormatProvider)null);
												if (!string.IsNullOrEmpty(tQuick.poj.AracTrafikCikis))
													tQuick.poj.Arac.TrafikCikisTarihi = DateTime.ParseExact(tQuick.poj.AracTrafikCikis, bl.bdj(-1330701285), (System.IFormatProvider)null);
												else
													tQuick.poj.Arac.TrafikCikisTarihi = DateTime.ParseExact(bl.bdj(-1330794123) + tQuick.poj.AracModelYili, bl.bdj(-1330701285), (System.IFormatProvider)null);
											}
											catch
											{
											}
										}
										// Month and year come from TanzimTarihi. Without that
										// column they come from DateTime's default value.
										tQuick.poj.Ay = tQuick.poj.TanzimTarihi.Month;
										tQuick.poj.Yil = tQuick.poj.TanzimTarihi.Year;
										tQuick.poj.SirketID = 0;
										try
										{
											// A zero rate is replaced by 1, so conversion never
											// wipes the amounts to 0.
											if (tQuick.poj.Kur == 0.0f |
                                                (tQuick.poj.Kur == 0.0f ? 1 : 0) != 0)
												tQuick.poj.Kur = 1f;
											// When the currency code equals the local code,
											// amounts are copied unchanged and the rate is
											// ignored.
											if (tQuick.poj.DovizTipi == bl.bdj(-1330770025))
											{
												tQuick.poj.NetPrimTL = tQuick.poj.NetPrim;
												tQuick.poj.BrutPrimTL = tQuick.poj.BrutPrim;
												tQuick.poj.KomisyonTL = tQuick.poj.Komisyon;
												tQuick.poj.GiderVergisiTL = tQuick.poj.GiderVergisi;
												tQuick.poj.YSVTL = tQuick.poj.YSV;
												tQuick.poj.TrafikGelistirmeFonuTL = tQuick.poj.TrafikGelistirmeFonu;
												tQuick.poj.GuvenceHesapPayiTL = tQuick.poj.GuvenceHesapPayi;
											}
											else
											{
												// Conversion multiplies in decimal and rounds to 2
												// places. For example, 100.00 × 30.5 gives 3050.00.
												tQuick.poj.NetPrimTL = System.Math.Round(tQuick.poj.NetPrim * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.BrutPrimTL = System.Math.Round(tQuick.poj.BrutPrim * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.KomisyonTL = System.Math.Round(tQuick.poj.Komisyon * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.GiderVergisiTL = System.Math.Round(tQuick.poj.GiderVergisi * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.YSVTL = System.Math.Round(tQuick.poj.YSV * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.TrafikGelistirmeFonuTL = System.Math.Round(tQuick.poj.TrafikGelistirmeFonu * (decimal)tQuick.poj.Kur, 2);
												tQuick.poj.GuvenceHesapPayiTL = System.Math.Round(tQuick.poj.GuvenceHesapPayi * (decimal)tQuick.poj.Kur, 2);
											}
										}
										catch
										{
										}
										// An 11-character identity number is treated as a person.
										// The last word of the name becomes the surname and the
										// type is 0. Any other length gives type 1 and an empty
										// surname.
										if (tQuick.poj.TCVergiNo != string.Empty && tQuick.poj.TCVergiNo != null)
										{
											if (tQuick.poj.TCVergiNo.Length == 11)
											{
												string sigortaliAdi = tQuick.poj.SigortaliAdi;
                                                // A name with no space keeps the whole name and an
                                                // empty surname. For example, "Ali Veli Kaya" gives
                                                // "Ali Veli" and "Kaya".
                                                if (sigortaliAdi == null || sigortaliAdi.IndexOf(' ') < 0) sigortaliAdi += " ";
                                                int startIndex1 = sigortaliAdi.LastIndexOf(' ');
                                                int length1 = sigortaliAdi.Length - sigortaliAdi.LastIndexOf(' ');
												string str1 = sigortaliAdi.Substring(startIndex1, length1).Trim();
												tQuick.poj.SigortaliSoyadi = str1;
												string str2 = sigortaliAdi.Substring(0, sigortaliAdi.LastIndexOf(' '));
												tQuick.poj.SigortaliAdi = str2;
												tQuick.poj.SKimlikTipi = (byte)0;
											}
											else
											{
												tQuick.poj.SigortaliSoyadi = string.Empty;
												tQuick.poj.SKimlikTipi = (byte)1;
											}
										}
										// With no identity number, the name is still split on its
										// last space, but the identity type is left unchanged.
										if (tQuick.poj.TCVergiNo == null)
										{
											string sigortaliAdi = tQuick.poj.SigortaliAdi;
											if (sigortaliAdi == null || sigortaliAdi.IndexOf(' ') < 0) sigortaliAdi += " ";
											string str1 = sigortaliAdi.Substring(sigortaliAdi.LastIndexOf(' '), sigortaliAdi.Length - sigortaliAdi.LastIndexOf(' ')).Trim();
											tQuick.poj.SigortaliSoyadi = str1;
											string str2 = sigortaliAdi.Substring(0, sigortaliAdi.LastIndexOf(' '));
											tQuick.poj.SigortaliAdi = str2;
										}
										// The title is rebuilt from name and surname joined by a
										// fixed separator. An empty identity number skips both
										// blocks above, so the title gets an empty surname.
										tQuick.poj.SigortaliUnvan = tQuick.poj.SigortaliAdi + bl.bdj(-1330770033) + tQuick.poj.SigortaliSoyadi;
										// The policy holder follows the same rules as the insured:
										// length 11 means a person whose name is split, otherwise
										// type 1.
										if (tQuick.poj.SigortaEttirenTCVergi != string.Empty && tQuick.poj.SigortaEttirenTCVergi != null)
										{
											if (tQuick.poj.SigortaEttirenTCVergi.Length == 11)
											{
												string sigortaEttirenAdi = tQuick.poj.SigortaEttirenAdi;
												if (sigortaEttirenAdi == null || sigortaEttirenAdi.IndexOf(' ') < 0) sigortaEttirenAdi += " ";
                                                int startIndex1 = sigortaEttirenAdi.LastIndexOf(' ');
                                                int length1 = sigortaEttirenAdi.Length - sigortaEttirenAdi.LastIndexOf(' ');
												string str1 = sigortaEttirenAdi.Substring(startIndex1, length1).Trim();
												tQuick.poj.SigortaEttirenSoyadi = str1;
												string str2 = sigortaEttirenAdi.Substring(0, sigortaEttirenAdi.LastIndexOf(' '));
												tQuick.poj.SigortaEttirenAdi = str2;
												tQuick.poj.SEKimlikTipi = (byte)0;
											}
											else
											{
												tQuick.poj.SigortaEttirenSoyadi = string.Empty;
												tQuick.poj.SEKimlikTipi = (byte)1;
											}
										}
										if (tQuick.poj.SigortaEttirenTCVergi == null)
										{
											string sigortaEttirenAdi = tQuick.poj.SigortaEttirenAdi;
											if (sigortaEttirenAdi == null || sigortaEttirenAdi.IndexOf(' ') < 0) sigortaEttirenAdi += " ";
											string str1 = sigortaEttirenAdi.Substring(sigortaEttirenAdi.LastIndexOf(' '), sigortaEttirenAdi.Length - sigortaEttirenAdi.LastIndexOf(' ')).Trim();
											tQuick.poj.SigortaEttirenSoyadi = str1;
											string str2 = sigortaEttirenAdi.Substring(0, sigortaEttirenAdi.LastIndexOf(' '));
											tQuick.poj.SigortaEttirenAdi = str2;
										}
										tQuick.poj.SigortaEttirenUnvan = tQuick.poj.SigortaEttirenAdi + bl.bdj(-1330770033) + tQuick.poj.SigortaEttirenSoyadi;
										try
										{
											// Looks the branch up through pok. If nothing is
											// found, BransNo is set to 19 and Brans stays unset.
											Branslar.Brans brans = Branslar.branslar.Find(new System.Predicate<Branslar.Brans>(tQuick.pok));
											if (brans != null)
											{
												tQuick.poj.Brans = brans.BransAdi;
												tQuick.poj.BransNo = brans.BransNo;
											}
											else
												tQuick.poj.BransNo = 19;
										}
										catch
										{
										}
										// By default a policy is active when its gross premium is
										// 0 or more. If an active-flag column exists, an empty
										// cell there means active instead.
										tQuick.poj.isAktif = tQuick.poj.BrutPrim >= 0M;
										if (policeBaslik.isAktif > 0 && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.isAktif.ToString()))
											tQuick.poj.isAktif = string.IsNullOrEmpty(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.isAktif.ToString())]).ToString());
										try
										{
											// An empty endorsement code is given a fixed default
											// before the lookup, so ZeyilTipi.Zeyil always
											// receives a code.
											if (string.IsNullOrEmpty(tQuick.poj.ZeyilKodu))
												tQuick.poj.ZeyilKodu = bl.bdj(-1330773919);
											if (!string.IsNullOrEmpty(tQuick.poj.ZeyilKodu))
											{
												string[] strArray = ZeyilTipi.Zeyil(tQuick.poj.ZeyilKodu.Trim(), bl.bdj(-1330766608));
												if (strArray[0] != null)
												{
													tQuick.poj.ZeyilKodu = strArray[0] == null ? bl.bdj(-1330710898) : strArray[0].ToString();
													// The lookup's active flag is used only when the
													// export has no active-flag column, so that column
													// always takes precedence.
													if (policeBaslik.isAktif == 0 && strArray[1] != null)
														tQuick.poj.isAktif = bool.Parse(strArray[1].ToString());
												}
											}
										}
										catch
										{
										}
										// A foreign identity number is used only when neither
										// party has an identity number. Both parties then get it
										// with identity type 2.
										if (policeBaslik.YabanciKimlikNo > 0 && tQuick.poj.TCVergiNo == null
                                            & tQuick.poj.SigortaEttirenTCVergi == null && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.YabanciKimlikNo.ToString()))
										{
											tQuick.poj.TCVergiNo = ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.YabanciKimlikNo.ToString())]).ToString();
											tQuick.poj.SigortaEttirenTCVergi = tQuick.poj.TCVergiNo;
											tQuick.poj.SKimlikTipi = (byte)2;
											tQuick.poj.SEKimlikTipi = (byte)2;
										}
										// The list is created fresh for every new policy, and the
										// first instalment row gets number 1.
										tQuick.poj.Taksit = new System.Collections.Generic.List<ServicePolice.TaksitlerSurregate>();
										try
										{
											if (pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
											{
												ServicePolice.TaksitlerSurregate taksitlerSurregate2 = new ServicePolice.TaksitlerSurregate();
												taksitlerSurregate2.TaksitNo = 1;
												if (pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()))
													taksitlerSurregate2.Tarih = System.Convert.ToDateTime(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
												if (pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
													taksitlerSurregate2.Tutar = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString())]).ToString().Replace('.', ','));
												// When the gross premium is negative, a positive
												// instalment is negated. For example, a gross
												// premium of -500 with an instalment of 250 stores
												// -250.
												if (tQuick.poj.BrutPrim < 0M & taksitlerSurregate2.Tutar > 0M)
													taksitlerSurregate2.Tutar *= -1M;
												taksitlerSurregate2.OdenenTutar = 0M;
												taksitlerSurregate2.SanalPos = tQuick.poj.SanalPos;
												taksitlerSurregate2.isSirket = true;
												tQuick.poj.Taksit.Add(taksitlerSurregate2);
											}
										}
										catch
										{
										}
										// The policy goes into pmu before the counters change, so
										// the instalment branch below can find it there by key.
										tQuick.poj.DisAcente = isDisAcente;
										pmu.Add(tQuick.poj);
										// New policies count in IsTransfer, already pooled ones in
										// IsKayitli, and every policy row also in IsOkunan. The
										// bar therefore advances by 2 for each policy row.
										IsTransfer++;
										tbar.BarDurum durum = barDurum;
                                        int num = durum.Durum;
                                        durum.Durum = num + 1;
									}
									else if (exists)
									{
										IsKayitli++;
										tbar.BarDurum durum = barDurum;
                                        int num = durum.Durum;
                                        durum.Durum = num + 1;
									}
									IsOkunan++;
									tbar.BarDurum barDurum1 = barDurum;
                                    int num2 = barDurum1.Durum;
                                    barDurum1.Durum = num2 + 1;
								}
								else if (by.pod != string.Empty && !exists && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()) && pne(jtoken1, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
								{
									try
									{
										// Adds an instalment to the policy already in pmu whose
										// key matches by. by still holds the key from the last
										// policy row. If no match is found, FirstOrDefault returns
										// null and the next line throws, which is caught and skips
										// the instalment.
										tQuick.poj = pmu.Where<ServicePolice.PoliceSurrogate>
                                            (by.poh ?? (by.poh = new System.Func<ServicePolice.PoliceSurrogate, bool>
                                                (by.poi))).FirstOrDefault<ServicePolice.PoliceSurrogate>();
										if (tQuick.poj.Taksit == null)
											tQuick.poj.Taksit = new System.Collections.Generic.List<ServicePolice.TaksitlerSurregate>();
										ServicePolice.TaksitlerSurregate taksitlerSurregate1 = new ServicePolice.TaksitlerSurregate();
										// Instalment numbers continue from the current count, so
										// the rows for one policy are numbered 2, 3 and so on
										// after the first.
										taksitlerSurregate1.TaksitNo = tQuick.poj.Taksit.Count + 1;
										if ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString())] != null)
											taksitlerSurregate1.Tarih = System.Convert.ToDateTime(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString())]).ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if ((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString())] != null)
											taksitlerSurregate1.Tutar = decimal.Parse(((object)jtoken1[(object)(bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString())]).ToString().Replace('.', ','));
										if (tQuick.poj.BrutPrim < 0M & taksitlerSurregate1.Tutar > 0M)
											taksitlerSurregate1.Tutar *= -1M;
										taksitlerSurregate1.OdenenTutar = 0M;
										taksitlerSurregate1.SanalPos = tQuick.poj.SanalPos;
										taksitlerSurregate1.isSirket = true;
										tQuick.poj.Taksit.Add(taksitlerSurregate1);
									}
									catch
									{
									}
								}
							}
						}
						catch (Exception)
						{
						}
					}
				}
				// The pnc file is deleted only when processing reaches here without an exception
				// escaping to the outer handler.
				if (System.IO.File.Exists(pnc))
					System.IO.File.Delete(pnc);
			}
			catch
			{
			}
		}
	}
}
