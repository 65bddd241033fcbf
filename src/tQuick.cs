/*
 * Turns a policy export, already converted to JSON text, into policy records on the transfer list
 * held by the tQuick instance. The text is first patched so that one named property holds the
 * rows, and then it is read twice. The first pass finds the heading row and records which numbered
 * cell holds each field. The second pass reads the remaining rows through that map. A policy row
 * is checked against kontrol; only unknown ones are filled in, converted to TL, given a branch,
 * endorsement data and a first instalment, and appended to aktarimListesi. Later qualifying rows
 * add instalments to the policy whose key anahtar still holds, and the counters IsTransfer,
 * IsKayitli, IsOkunan and barDurum.Durum track progress.
 */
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
        /// PoliceSurrogate per policy row and adds it to aktarimListesi. Column indexes start at 1,
        /// and 0 means the heading was not found. Any exception outside the per-row handler ends the
        /// whole import quietly.
        /// </summary>
        public void jsonOku(string json)//jsona çevrilmiş excel dosyasındaki kolon sırası ile bizim kolon sıramız aynı olmadığı için mapping işlemini yapıyoruz
        {
			try
			{
				// anahtar holds the key of the most recent policy row and is shared by the
				// duplicate check and the instalment branch. policeBaslik keeps the column numbers
				// found in the heading row.
				PoliceAnahtari anahtar = new PoliceAnahtari();
				PoliceBaslik policeBaslik = new PoliceBaslik();
				// isaretIndeksi is where the first occurrence of a marker text starts, and the cut
				// below is measured from it.
				int isaretIndeksi = json.IndexOf(bl.bdj(-1330794362));
				// The cut starts just after the last occurrence of a second text before the
				// marker. If that text is absent, LastIndexOf gives -1 and the cut starts at 0,
				// the very beginning of the JSON.
				int startIndex = json.LastIndexOf(bl.bdj(-1330705525), isaretIndeksi) + 1;
				// The cut runs through 24 characters past the marker's start. For example, with
				// startIndex 10 and isaretIndeksi 40 the length is 40 - 10 + 24 = 54, covering
				// characters 10 to 63. If the marker sits too close to the end, Substring throws
				// and the outer catch ends the import with nothing added.
				string kesilenMetin = json.Substring(startIndex, isaretIndeksi - startIndex + 24);
				// string.Replace swaps every occurrence of the cut text, not only the first. The
				// replacement is the same text that both passes later use as the key-cell name.
				json = json.Replace(kesilenMetin, bl.bdj(-1330794343));
				// rootKey names the property whose value the first pass enumerates; the second
				// pass looks the same name up again through its own call.
				string rootKey = bl.bdj(-1330794325);
				// Text lacking the root name is wrapped between two fixed texts before parsing.
				// The foreach below needs JObject.Parse(json)[rootKey] to be non-null, otherwise
				// it throws into the outer catch.
				if (json.IndexOf(bl.bdj(-1330794325)) == -1)
					json = bl.bdj(-1330794308) + json + bl.bdj(-1330863782);
				// First pass: only the heading row matters here. It is recognised as a row with
				// more than one cell whose key cell holds the same text that, as a heading, maps
				// to PoliceNo.
				foreach (JToken satir in JObject.Parse(json)[rootKey])
				{
					if (satir.Count() > 1 && satir[bl.bdj(-1330794343)] != null && satir[bl.bdj(-1330794343)].ToString() == bl.bdj(-1330770398))
					{
						// Cells are named by a fixed prefix followed by a 1-based column number,
						// so a row with 5 cells is probed at prefix+1 through prefix+5. Numbers
						// with no cell are skipped. If more than one heading row exists, later
						// ones overwrite the numbers found earlier.
						for (int index = 1; index <= satir.Count(); ++index)
						{
							// A column is recorded only if its cell exists and its text matches a
							// known heading exactly; the comparison is ordinal, so case and
							// surrounding spaces count.
							if (satir[bl.bdj(-1330794457) + index.ToString()] != null)
							{
								string baslikMetni = satir[bl.bdj(-1330794457) + index.ToString()].ToString();
								// The hash only picks a case, and the string comparison inside
								// each case decides. A heading that matches no case leaves every
								// field unchanged. If one heading text appears in two columns of
								// the row, the later column number wins.
								switch (StringSwitch.ComputeStringHash(baslikMetni))
								{
									// Each case stores the current column number in one
									// PoliceBaslik field, then continue moves on to the next
									// column.
									case 56933536:
										if (baslikMetni == bl.bdj(-1330792995))
										{
											policeBaslik.NetPrim = index;
											continue;
										}
										continue;
									case 348905482:
										if (baslikMetni == bl.bdj(-1330793849))
										{
											policeBaslik.VergiNo = index;
											continue;
										}
										continue;
									case 363146002:
										if (baslikMetni == bl.bdj(-1330793804))
										{
											policeBaslik.DainMurtehin = index;
											continue;
										}
										continue;
									case 450120161:
										if (baslikMetni == bl.bdj(-1330793015))
										{
											policeBaslik.YSV = index;
											continue;
										}
										continue;
									case 495330673:
										if (baslikMetni == bl.bdj(-1330793189))
										{
											policeBaslik.RizikoAdres = index;
											continue;
										}
										continue;
									case 505222321:
										if (baslikMetni == bl.bdj(-1330793447))
										{
											policeBaslik.SigortaEttirenTCKimlikNo = index;
											continue;
										}
										continue;
									case 512621580:
										if (baslikMetni == bl.bdj(-1330792968))
										{
											policeBaslik.Komisyon = index;
											continue;
										}
										continue;
									case 582506337:
										if (baslikMetni == bl.bdj(-1330794174))
										{
											policeBaslik.DaskPoliceNo = index;
											continue;
										}
										continue;
									case 610554083:
										if (baslikMetni == bl.bdj(-1330792844))
										{
											policeBaslik.ZeyilAdi = index;
											continue;
										}
										continue;
									case 753071687:
										if (baslikMetni == bl.bdj(-1330793765))
										{
											policeBaslik.SanalPos = index;
											continue;
										}
										continue;
									case 922768903:
										if (baslikMetni == bl.bdj(-1330793652))
										{
											policeBaslik.SigortaliIlceAdi = index;
											continue;
										}
										continue;
									case 976473014:
										if (baslikMetni == bl.bdj(-1330793140))
										{
											// TaksitTarihi and TaksitTutari are used later without
											// a check for values above 0; if a heading was not
											// found, the cell probed for it is the prefix followed
											// by 0.
											policeBaslik.TaksitTarihi = index;
											continue;
										}
										continue;
									case 995310855:
										if (baslikMetni == bl.bdj(-1330792872))
										{
											policeBaslik.BitisTarihi = index;
											continue;
										}
										continue;
									case 1028004000:
										if (baslikMetni == bl.bdj(-1330793584))
										{
											policeBaslik.SigortaEttirenIlceAdi = index;
											continue;
										}
										continue;
									case 1046749386:
										if (baslikMetni == bl.bdj(-1330793631))
										{
											// VergiNo and TCKimlikNo both fill TCVergiNo later.
											// When both columns exist, the TCKimlikNo value is
											// written second and wins.
											policeBaslik.TCKimlikNo = index;
											continue;
										}
										continue;
									case 1080176824:
										if (baslikMetni == bl.bdj(-1330794077))
										{
											policeBaslik.MarkaKodu = index;
											continue;
										}
										continue;
									case 1156580996:
										if (baslikMetni == bl.bdj(-1330793306))
										{
											policeBaslik.SigortaEttirenAdresi = index;
											continue;
										}
										continue;
									case 1157013029:
										if (baslikMetni == bl.bdj(-1330794288))
										{
											policeBaslik.ZeyilKodu = index;
											continue;
										}
										continue;
									case 1519385901:
										if (baslikMetni == bl.bdj(-1330793240))
										{
											policeBaslik.SigortaEttirenEPosta = index;
											continue;
										}
										continue;
									case 1522172378:
										if (baslikMetni == bl.bdj(-1330793873))
										{
											policeBaslik.OncekiYenilemeNo = index;
											continue;
										}
										continue;
									case 1602278113:
										if (baslikMetni == bl.bdj(-1330700037))
										{
											policeBaslik.ZeyilNo = index;
											continue;
										}
										continue;
									case 1741424630:
										if (baslikMetni == bl.bdj(-1330793988))
										{
											policeBaslik.AracKullanimTarzi = index;
											continue;
										}
										continue;
									case 1780058712:
										if (baslikMetni == bl.bdj(-1330863211))
										{
											policeBaslik.UrunKodu = index;
											continue;
										}
										continue;
									case 1814938313:
										if (baslikMetni == bl.bdj(-1330793398))
										{
											policeBaslik.SigortaEttirenVergiNo = index;
											continue;
										}
										continue;
									case 1822235567:
										if (baslikMetni == bl.bdj(-1330793673))
										{
											policeBaslik.SigortaliIlAdi = index;
											continue;
										}
										continue;
									case 1838389345:
										if (baslikMetni == bl.bdj(-1330793058))
										{
											// Kur is read later without checking this number. If
											// the heading was not found, that read fails and Kur
											// falls back to 1.
											policeBaslik.Kur = index;
											continue;
										}
										continue;
									case 1866980415:
										if (baslikMetni == bl.bdj(-1330794064))
										{
											policeBaslik.TipKodu = index;
											continue;
										}
										continue;
									case 1932660536:
										if (baslikMetni == bl.bdj(-1330793043))
										{
											policeBaslik.GiderVergisi = index;
											continue;
										}
										continue;
									case 1994541843:
										if (baslikMetni == bl.bdj(-1330793518))
										{
											policeBaslik.SigortaliAdres = index;
											continue;
										}
										continue;
									case 2013955187:
										if (baslikMetni == bl.bdj(-1330792982))
										{
											policeBaslik.BrutPrim = index;
											continue;
										}
										continue;
									case 2128240083:
										if (baslikMetni == bl.bdj(-1330794094))
										{
											policeBaslik.AracModelYili = index;
											continue;
										}
										continue;
									case 2200613235:
										if (baslikMetni == bl.bdj(-1330863910))
										{
											policeBaslik.AracMarkasi = index;
											continue;
										}
										continue;
									case 2249411648:
										if (baslikMetni == bl.bdj(-1330793547))
										{
											policeBaslik.SigortaEttirenAdi = index;
											continue;
										}
										continue;
									case 2254331789:
										if (baslikMetni == bl.bdj(-1330792889))
										{
											policeBaslik.BaslangicTarihi = index;
											continue;
										}
										continue;
									case 2278437997:
										if (baslikMetni == bl.bdj(-1330793341))
										{
											policeBaslik.UrunAdi = index;
											continue;
										}
										continue;
									case 2340085041:
										if (baslikMetni == bl.bdj(-1330792933))
										{
											policeBaslik.AcenteNo = index;
											continue;
										}
										continue;
									case 2510324433:
										if (baslikMetni == bl.bdj(-1330703211))
										{
											policeBaslik.TrafikTescilTarihi = index;
											continue;
										}
										continue;
									case 2557772411:
										if (baslikMetni == bl.bdj(-1330793738))
										{
											policeBaslik.OncekiSirketKodu = index;
											continue;
										}
										continue;
									case 2570655642:
										if (baslikMetni == bl.bdj(-1330770364))
										{
											policeBaslik.YenilemeNo = index;
											continue;
										}
										continue;
									case 2671639922:
										if (baslikMetni == bl.bdj(-1330793916))
										{
											policeBaslik.OncekiPoliceNo = index;
											continue;
										}
										continue;
									case 2944900192:
										if (baslikMetni == bl.bdj(-1330793349))
										{
											policeBaslik.SigortaEttirenIlAdi = index;
											continue;
										}
										continue;
									case 3144075338:
										if (baslikMetni == bl.bdj(-1330793086))
										{
											policeBaslik.DovizTipi = index;
											continue;
										}
										continue;
									case 3159084965:
										if (baslikMetni == bl.bdj(-1330702966))
										{
											policeBaslik.AracMotorNo = index;
											continue;
										}
										continue;
									case 3179753795:
										if (baslikMetni == bl.bdj(-1330700261))
										{
											policeBaslik.SigortaliAdi = index;
											continue;
										}
										continue;
									case 3231711865:
										if (baslikMetni == bl.bdj(-1330793163))
										{
											policeBaslik.YabanciKimlikNo = index;
											continue;
										}
										continue;
									case 3337723042:
										if (baslikMetni == bl.bdj(-1330793114))
										{
											policeBaslik.TaksitTutari = index;
											continue;
										}
										continue;
									case 3523302359:
										if (baslikMetni == bl.bdj(-1330794196))
										{
											policeBaslik.AracYolcuSayisi = index;
											continue;
										}
										continue;
									case 3563674416:
										if (baslikMetni == bl.bdj(-1330793207))
										{
											policeBaslik.Plaka = index;
											continue;
										}
										continue;
									case 3722151979:
										if (baslikMetni == bl.bdj(-1330792917))
										{
											policeBaslik.TanzimTarihi = index;
											continue;
										}
										continue;
									case 3818533173:
										if (baslikMetni == bl.bdj(-1330793955))
										{
											policeBaslik.OncekiAcenteKodu = index;
											continue;
										}
										continue;
									case 3840845188:
										if (baslikMetni == bl.bdj(-1330703077))
										{
											policeBaslik.AracTrafikCikis = index;
											continue;
										}
										continue;
									case 3883537304:
										if (baslikMetni == bl.bdj(-1330793039))
										{
											policeBaslik.GuvenceHesapPayi = index;
											continue;
										}
										continue;
									case 3981006817:
										if (baslikMetni == bl.bdj(-1330793273))
										{
											policeBaslik.DogumTarihi = index;
											continue;
										}
										continue;
									case 4057044251:
										if (baslikMetni == bl.bdj(-1330794213))
										{
											policeBaslik.AracMarkaTipi = index;
											continue;
										}
										continue;
									case 4131042150:
										if (baslikMetni == bl.bdj(-1330793709))
										{
											policeBaslik.SigortaliEPosta = index;
											continue;
										}
										continue;
									case 4132623594:
										if (baslikMetni == bl.bdj(-1330793490))
										{
											policeBaslik.SigortaliDogumTarihi = index;
											continue;
										}
										continue;
									case 4141836370:
										if (baslikMetni == bl.bdj(-1330770398))
										{
											policeBaslik.PoliceNo = index;
											continue;
										}
										continue;
									case 4154636756:
										if (baslikMetni == bl.bdj(-1330793020))
										{
											policeBaslik.TrafikGelistirmeFonu = index;
											continue;
										}
										continue;
									case 4199992790:
										if (baslikMetni == bl.bdj(-1330794035))
										{
											policeBaslik.TescilBelge = index;
											continue;
										}
										continue;
									case 4254300801:
										if (baslikMetni == bl.bdj(-1330794262))
										{
											// When this column is found, an empty cell means
											// active, and the endorsement lookup no longer
											// overrides activity.
											policeBaslik.isAktif = index;
											continue;
										}
										continue;
									case 4276335030:
										if (baslikMetni == bl.bdj(-1330702947))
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
				// Blank key values mean no policy row has been read yet. Instalment rows that come
				// before the first policy row therefore fail the PoliceNo check in the instalment
				// branch and are skipped.
				anahtar.PoliceNo = string.Empty;
				anahtar.ZeyilNo = string.Empty;
				anahtar.YenilemeNo = string.Empty;
				// The second pass works on a fresh parse of the same text. Rows with one cell or
				// fewer are ignored, and each remaining row runs inside its own try, so one bad
				// row is dropped silently and the loop continues.
				foreach (JToken satir in JObject.Parse(json)[bl.bdj(-1330794325)])
				{
					if (satir.Count() > 1)
					{
						try
						{
							// A new OkunanPolice and surrogate are made for every row, so nothing
							// from a previous policy row leaks into the fields set below. exists
							// also starts false each time.
							OkunanPolice okunan = new OkunanPolice();
							bool exists = false;
							okunan.Police = new ServicePolice.PoliceSurrogate();
							// Rows for which HucreVar reports no key cell add neither a policy nor
							// an instalment.
							if (HucreVar(satir, bl.bdj(-1330794343)))
							{
								// Any row whose key cell differs from the heading text is treated
								// as a policy row. The key fields are stored in anahtar, so they
								// carry over to later rows that reach the instalment branch.
								if ((string)satir[bl.bdj(-1330794343)] != bl.bdj(-1330770398))
								{
									// The key cells are read without a HucreVar check. If a key
									// column was not found, its number is 0, the indexer returns
									// null and ToString throws, so the row is dropped without
									// touching any counter. These values replace anahtar even when
									// the row turns out to be known.
									anahtar.PoliceNo = satir[bl.bdj(-1330794457) + policeBaslik.PoliceNo.ToString()].ToString();
									anahtar.ZeyilNo = satir[bl.bdj(-1330794457) + policeBaslik.ZeyilNo.ToString()].ToString();
									anahtar.YenilemeNo = satir[bl.bdj(-1330794457) + policeBaslik.YenilemeNo.ToString()].ToString();
									// anahtar.Eslesir reads the three key fields, so they must be
									// set before this call.
									exists = kontrol.Exists(anahtar.Eslesir);
									// Only a policy row that kontrol does not already know is
									// built; a known one just counts as IsKayitli below.
									if (!exists)
									{
										// Company name and code are fixed texts for this import.
										// Plaka starts empty, so without a plate column the
										// vehicle block below is skipped.
										okunan.Police.SirketAdi = bl.bdj(-1330771863);
										okunan.Police.SirketKodu = bl.bdj(-1330766608);
										okunan.Police.Plaka = string.Empty;
										okunan.Police.PoliceNo = anahtar.PoliceNo;
										okunan.Police.ZeyilNo = anahtar.ZeyilNo;
										okunan.Police.YenilemeNo = anahtar.YenilemeNo;
										// Each optional field follows one pattern: it is read only
										// when its heading was found (number above 0) and HucreVar
										// reports the cell. Otherwise the surrogate field keeps
										// its default.
										if (policeBaslik.AcenteNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AcenteNo.ToString()))
											okunan.Police.AcenteNo = satir[bl.bdj(-1330794457) + policeBaslik.AcenteNo.ToString()].ToString();
										// Dates drop a fixed text, turn '/' into '.', and then go
										// through DateTime.Parse under the current culture. A
										// value that does not parse throws and drops the whole
										// row, since only the per-row catch surrounds it.
										if (policeBaslik.TanzimTarihi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TanzimTarihi.ToString()))
											okunan.Police.TanzimTarihi = DateTime.Parse(satir[bl.bdj(-1330794457) + policeBaslik.TanzimTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.BaslangicTarihi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.BaslangicTarihi.ToString()))
											okunan.Police.BaslangicTarihi = DateTime.Parse(satir[bl.bdj(-1330794457) + policeBaslik.BaslangicTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.BitisTarihi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.BitisTarihi.ToString()))
											okunan.Police.BitisTarihi = DateTime.Parse(satir[bl.bdj(-1330794457) + policeBaslik.BitisTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (policeBaslik.SigortaliAdi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaliAdi.ToString()))
											okunan.Police.SigortaliAdi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaliAdi.ToString()].ToString();
										if (policeBaslik.SigortaliAdres > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaliAdres.ToString()))
											okunan.Police.SigortaliAdres = satir[bl.bdj(-1330794457) + policeBaslik.SigortaliAdres.ToString()].ToString();
										// The identity number, written second, replaces the tax
										// number when both are present. The length of TCVergiNo
										// later decides between TCKIMLIK and VERGI handling.
										if (policeBaslik.VergiNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.VergiNo.ToString()))
											okunan.Police.TCVergiNo = satir[bl.bdj(-1330794457) + policeBaslik.VergiNo.ToString()].ToString();
										if (policeBaslik.TCKimlikNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TCKimlikNo.ToString()))
											okunan.Police.TCVergiNo = satir[bl.bdj(-1330794457) + policeBaslik.TCKimlikNo.ToString()].ToString();
										if (policeBaslik.SigortaEttirenAdi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdi.ToString()))
											okunan.Police.SigortaEttirenAdi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdi.ToString()].ToString();
										if (policeBaslik.SigortaEttirenAdresi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdresi.ToString()))
											okunan.Police.SigortaEttirenAdresi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaEttirenAdresi.ToString()].ToString();
										// The insuring party uses the same order:
										// SigortaEttirenTCKimlikNo overwrites
										// SigortaEttirenVergiNo when both are present.
										if (policeBaslik.SigortaEttirenVergiNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenVergiNo.ToString()))
											okunan.Police.SigortaEttirenTCVergi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaEttirenVergiNo.ToString()].ToString();
										if (policeBaslik.SigortaEttirenTCKimlikNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenTCKimlikNo.ToString()))
											okunan.Police.SigortaEttirenTCVergi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaEttirenTCKimlikNo.ToString()].ToString();
										if (policeBaslik.SigortaEttirenEPosta > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaEttirenEPosta.ToString()))
											okunan.Police.SigortaEttirenEPosta = satir[bl.bdj(-1330794457) + policeBaslik.SigortaEttirenEPosta.ToString()].ToString();
										if (policeBaslik.RizikoAdres > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.RizikoAdres.ToString()))
											okunan.Police.RizikoAdres = satir[bl.bdj(-1330794457) + policeBaslik.RizikoAdres.ToString()].ToString();
										if (policeBaslik.UrunKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.UrunKodu.ToString()))
											okunan.Police.UrunKodu = satir[bl.bdj(-1330794457) + policeBaslik.UrunKodu.ToString()].ToString();
										if (policeBaslik.UrunAdi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.UrunAdi.ToString()))
											okunan.Police.UrunAdi = satir[bl.bdj(-1330794457) + policeBaslik.UrunAdi.ToString()].ToString();
										// A fixed text is removed from the plate before it is
										// stored, and the prefix check further down works on this
										// cleaned value.
										if (policeBaslik.Plaka > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.Plaka.ToString()))
											okunan.Police.Plaka = satir[bl.bdj(-1330794457) + policeBaslik.Plaka.ToString()].ToString().Replace(bl.bdj(-1330770033), string.Empty);
										// Amounts swap '.' for ',' before decimal.Parse, which
										// relies on the current culture using ',' as its decimal
										// separator. For example, "1234.56" becomes "1234,56" and
										// parses as 1234.56. A failing parse drops the row.
										if (policeBaslik.NetPrim > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.NetPrim.ToString()))
											okunan.Police.NetPrim = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.NetPrim.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.BrutPrim > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.BrutPrim.ToString()))
											okunan.Police.BrutPrim = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.BrutPrim.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.Komisyon > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.Komisyon.ToString()))
											okunan.Police.Komisyon = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.Komisyon.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.GiderVergisi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.GiderVergisi.ToString()))
											okunan.Police.GiderVergisi = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.GiderVergisi.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.GuvenceHesapPayi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.GuvenceHesapPayi.ToString()))
											okunan.Police.GuvenceHesapPayi = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.GuvenceHesapPayi.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.TrafikGelistirmeFonu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TrafikGelistirmeFonu.ToString()))
											okunan.Police.TrafikGelistirmeFonu = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.TrafikGelistirmeFonu.ToString()].ToString().Replace('.', ','));
										if (policeBaslik.YSV > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.YSV.ToString()))
											okunan.Police.YSV = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.YSV.ToString()].ToString().Replace('.', ','));
										// DovizTipi is trimmed so that spaces around it do not
										// upset the currency comparison further down.
										if (policeBaslik.DovizTipi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.DovizTipi.ToString()))
											okunan.Police.DovizTipi = satir[bl.bdj(-1330794457) + policeBaslik.DovizTipi.ToString()].ToString().Trim();
										// Kur is read with no heading or cell check. A missing
										// column gives null and throws, and a bad number fails
										// float.Parse; both fall back to 1. The value is a float,
										// later cast to decimal for the TL amounts.
										string kurMetni = string.Empty;
										try
										{
											kurMetni = satir[bl.bdj(-1330794457) + policeBaslik.Kur.ToString()].ToString();
											okunan.Police.Kur = float.Parse(kurMetni.Replace('.', ','));
										}
										catch
										{
											okunan.Police.Kur = 1f;
										}
										// && binds tighter than ||, so the flag is set when the
										// SanalPos column has a cell or when the instance's
										// SanalPos field is true. Nothing here sets it back to
										// false.
										if (policeBaslik.SanalPos > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SanalPos.ToString()) || SanalPos)
											okunan.Police.SanalPos = true;
										if (policeBaslik.AracMarkasi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracMarkasi.ToString()))
											okunan.Police.AracMarkasi = satir[bl.bdj(-1330794457) + policeBaslik.AracMarkasi.ToString()].ToString();
										// The full vehicle code is the brand code with the type
										// code appended. The split further down relies on the
										// brand code coming first and taking exactly 3 characters.
										if (policeBaslik.MarkaKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.MarkaKodu.ToString()))
											okunan.Police.AracKodu = satir[bl.bdj(-1330794457) + policeBaslik.MarkaKodu.ToString()].ToString();
										if (policeBaslik.TipKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TipKodu.ToString()))
											okunan.Police.AracKodu += satir[bl.bdj(-1330794457) + policeBaslik.TipKodu.ToString()].ToString();
										if (policeBaslik.AracMotorNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracMotorNo.ToString()))
											okunan.Police.AracMotorNo = satir[bl.bdj(-1330794457) + policeBaslik.AracMotorNo.ToString()].ToString();
										if (policeBaslik.AracSasiNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracSasiNo.ToString()))
											okunan.Police.AracSasiNo = satir[bl.bdj(-1330794457) + policeBaslik.AracSasiNo.ToString()].ToString();
										if (policeBaslik.AracMarkaTipi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracMarkaTipi.ToString()))
											okunan.Police.AracMarkaTipi = satir[bl.bdj(-1330794457) + policeBaslik.AracMarkaTipi.ToString()].ToString();
										if (policeBaslik.AracModelYili > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracModelYili.ToString()))
											okunan.Police.AracModelYili = satir[bl.bdj(-1330794457) + policeBaslik.AracModelYili.ToString()].ToString();
										if (policeBaslik.TescilBelge > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TescilBelge.ToString()))
											okunan.Police.TescilBelge = satir[bl.bdj(-1330794457) + policeBaslik.TescilBelge.ToString()].ToString();
										if (policeBaslik.AracKullanimTarzi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracKullanimTarzi.ToString()))
											okunan.Police.AracKullanimTarzi = satir[bl.bdj(-1330794457) + policeBaslik.AracKullanimTarzi.ToString()].ToString();
										if (policeBaslik.AracYolcuSayisi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracYolcuSayisi.ToString()))
											okunan.Police.AracYolcuSayisi = satir[bl.bdj(-1330794457) + policeBaslik.AracYolcuSayisi.ToString()].ToString();
										// Registration and traffic-exit dates are cleaned like the
										// other dates but kept as text. They are parsed with an
										// exact format only inside the vehicle block.
										if (policeBaslik.TrafikTescilTarihi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TrafikTescilTarihi.ToString()))
											okunan.Police.TrafikTescilTarihi = satir[bl.bdj(-1330794457) + policeBaslik.TrafikTescilTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										if (policeBaslik.AracTrafikCikis > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.AracTrafikCikis.ToString()))
											okunan.Police.AracTrafikCikis = satir[bl.bdj(-1330794457) + policeBaslik.AracTrafikCikis.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										if (policeBaslik.ZeyilKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.ZeyilKodu.ToString()))
											okunan.Police.ZeyilKodu = satir[bl.bdj(-1330794457) + policeBaslik.ZeyilKodu.ToString()].ToString();
										if (policeBaslik.ZeyilAdi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.ZeyilAdi.ToString()))
											okunan.Police.ZeyilAdi = satir[bl.bdj(-1330794457) + policeBaslik.ZeyilAdi.ToString()].ToString();
										if (policeBaslik.DaskPoliceNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.DaskPoliceNo.ToString()))
											okunan.Police.DaskPoliceNo = satir[bl.bdj(-1330794457) + policeBaslik.DaskPoliceNo.ToString()].ToString();
										if (policeBaslik.OncekiAcenteKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.OncekiAcenteKodu.ToString()))
											okunan.Police.OncekiAcenteKodu = satir[bl.bdj(-1330794457) + policeBaslik.OncekiAcenteKodu.ToString()].ToString();
										if (policeBaslik.OncekiPoliceNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.OncekiPoliceNo.ToString()))
											okunan.Police.OncekiPoliceNo = satir[bl.bdj(-1330794457) + policeBaslik.OncekiPoliceNo.ToString()].ToString();
										if (policeBaslik.OncekiSirketKodu > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.OncekiSirketKodu.ToString()))
											okunan.Police.OncekiSirketKodu = satir[bl.bdj(-1330794457) + policeBaslik.OncekiSirketKodu.ToString()].ToString();
										if (policeBaslik.OncekiYenilemeNo > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.OncekiYenilemeNo.ToString()))
											okunan.Police.OncekiYenilemeNo = satir[bl.bdj(-1330794457) + policeBaslik.OncekiYenilemeNo.ToString()].ToString();
										if (policeBaslik.DainMurtehin > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.DainMurtehin.ToString()))
											okunan.Police.DainiMurtehin = satir[bl.bdj(-1330794457) + policeBaslik.DainMurtehin.ToString()].ToString();
										// Any exception while reading the birth date is swallowed
										// and the field stays unset, so this value alone cannot
										// drop the row.
										try
										{
											if (policeBaslik.SigortaliDogumTarihi > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.SigortaliDogumTarihi.ToString()))
												okunan.Police.SigortaliDogumTarihi = satir[bl.bdj(-1330794457) + policeBaslik.SigortaliDogumTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.');
										}
										catch
										{
										}
										// The plate prefix fix, the registration split and the
										// vehicle record are built only when a plate was read.
										if (!string.IsNullOrEmpty(okunan.Police.Plaka))
										{
											try
											{
												string plakaNum = string.Empty;
												// Counts the digits among the first two plate
												// characters. Exactly one digit, as in "6ABC12"
												// where "6A" holds one, gives the plate a fixed
												// prefix. A plate shorter than two characters makes
												// Substring throw, and the plate is then left as it
												// is.
												string plaka = okunan.Police.Plaka.Substring(0, 2);
												foreach (char c in plaka)
												{
													if (char.IsDigit(c))
														plakaNum += c.ToString();
												}
												if (plakaNum.Length == 1)
													okunan.Police.Plaka = bl.bdj(-1330773919) + okunan.Police.Plaka;
												else if (plakaNum.Length == 3)
													okunan.Police.Plaka = okunan.Police.Plaka.Substring(1);
											}
											catch
											{
											}
											// After a fixed text is removed, the letters of the
											// registration document go to tescilKod and its digits
											// to tescilNo, in order; other characters are dropped.
											// For example, "AB123456" gives "AB" and "123456".
											if (!string.IsNullOrEmpty(okunan.Police.TescilBelge))
											{
												foreach (char ch in okunan.Police.TescilBelge.Replace(bl.bdj(-1330770033), string.Empty).ToCharArray())
												{
													if (char.IsLetter(ch))
														okunan.Police.tescilKod += ch.ToString();
													if (char.IsDigit(ch))
														okunan.Police.tescilNo += ch.ToString();
												}
											}
											try
											{
												// The vehicle record copies values set above, so it
												// must come after them. An exception ends this block
												// where it occurs, and fields set before it stay on
												// Arac.
												okunan.Police.Arac = new ServicePolice.AracSurregate();
												okunan.Police.Arac.AracKodu = okunan.Police.AracKodu;
												okunan.Police.Arac.KimlikNo = okunan.Police.TCVergiNo;
												okunan.Police.Arac.KisiSayisi = okunan.Police.AracYolcuSayisi;
												okunan.Police.Arac.KullanimSekli = string.Empty;
												okunan.Police.Arac.KullanimTarzi = okunan.Police.AracKullanimTarzi;
												okunan.Police.Arac.Marka = okunan.Police.AracMarkasi;
												okunan.Police.Arac.MarkaTip = okunan.Police.AracMarkaTipi;
												okunan.Police.Arac.ModelYili = okunan.Police.AracModelYili;
												okunan.Police.Arac.MotorNo = okunan.Police.AracMotorNo;
												okunan.Police.Arac.Plaka = okunan.Police.Plaka;
												// SigortaliAdi still holds the whole name or title
												// here; it is split further down.
												okunan.Police.Arac.RuhsatSahibi = okunan.Police.SigortaliAdi;
												okunan.Police.Arac.SasiNo = okunan.Police.AracSasiNo;
												okunan.Police.Arac.TescilKod = okunan.Police.tescilKod;
												okunan.Police.Arac.TescilNo = okunan.Police.tescilNo;
												okunan.Police.Arac.Renk = string.Empty;
												okunan.Police.Arac.ImalatDurumu = string.Empty;
												okunan.Police.Arac.SilindirHacmi = string.Empty;
												okunan.Police.Arac.MotorGucu = string.Empty;
												// Only codes longer than 5 characters are split. The
												// first 3 characters become MarkaKodu and the rest
												// becomes TipKodu, so "123456" gives "123" and
												// "456".
												if (okunan.Police.AracKodu != null && okunan.Police.AracKodu.Length > 5)
												{
													okunan.Police.Arac.MarkaKodu = okunan.Police.AracKodu.Substring(0, 3);
													okunan.Police.Arac.TipKodu = okunan.Police.AracKodu.Substring(3);
												}
												// Both dates use the same exact format taken from a
												// fixed text; ParseExact with a null provider uses
												// the current culture. A missing exit date is
												// replaced by a fixed text followed by the model
												// year, parsed with that format. A failure in any of
												// these parses ends the block there.
												if (!string.IsNullOrEmpty(okunan.Police.TrafikTescilTarihi))
													okunan.Police.Arac.TescilTarihi = DateTime.ParseExact(okunan.Police.TrafikTescilTarihi, bl.bdj(-1330701285), null);
												if (!string.IsNullOrEmpty(okunan.Police.AracTrafikCikis))
													okunan.Police.Arac.TrafikCikisTarihi = DateTime.ParseExact(okunan.Police.AracTrafikCikis, bl.bdj(-1330701285), null);
												else
													okunan.Police.Arac.TrafikCikisTarihi = DateTime.ParseExact(bl.bdj(-1330794123) + okunan.Police.AracModelYili, bl.bdj(-1330701285), null);
											}
											catch
											{
											}
										}
										// Ay and Yil come from TanzimTarihi, so the issue date
										// must be read before this point.
										okunan.Police.Ay = okunan.Police.TanzimTarihi.Month;
										okunan.Police.Yil = okunan.Police.TanzimTarihi.Year;
										okunan.Police.SirketID = 0;
										try
										{
											// A Kur of zero, for example from a cell holding "0",
											// is treated as 1 so that the TL amounts are not
											// zeroed.
											if (okunan.Police.Kur == 0.0f)
												okunan.Police.Kur = 1f;
											// When DovizTipi equals a fixed currency text, the
											// amounts are copied unchanged. Any other value,
											// including an empty or unread type, goes through the
											// conversion.
											if (okunan.Police.DovizTipi == bl.bdj(-1330770025))
											{
												okunan.Police.NetPrimTL = okunan.Police.NetPrim;
												okunan.Police.BrutPrimTL = okunan.Police.BrutPrim;
												okunan.Police.KomisyonTL = okunan.Police.Komisyon;
												okunan.Police.GiderVergisiTL = okunan.Police.GiderVergisi;
												okunan.Police.YSVTL = okunan.Police.YSV;
												okunan.Police.TrafikGelistirmeFonuTL = okunan.Police.TrafikGelistirmeFonu;
												okunan.Police.GuvenceHesapPayiTL = okunan.Police.GuvenceHesapPayi;
											}
											else
											{
												// Conversion multiplies in decimal and rounds to 2
												// places. For example, 100.00 × 30.5 gives 3050.00.
												okunan.Police.NetPrimTL = Math.Round(okunan.Police.NetPrim * (decimal)okunan.Police.Kur, 2);
												okunan.Police.BrutPrimTL = Math.Round(okunan.Police.BrutPrim * (decimal)okunan.Police.Kur, 2);
												okunan.Police.KomisyonTL = Math.Round(okunan.Police.Komisyon * (decimal)okunan.Police.Kur, 2);
												okunan.Police.GiderVergisiTL = Math.Round(okunan.Police.GiderVergisi * (decimal)okunan.Police.Kur, 2);
												okunan.Police.YSVTL = Math.Round(okunan.Police.YSV * (decimal)okunan.Police.Kur, 2);
												okunan.Police.TrafikGelistirmeFonuTL = Math.Round(okunan.Police.TrafikGelistirmeFonu * (decimal)okunan.Police.Kur, 2);
												okunan.Police.GuvenceHesapPayiTL = Math.Round(okunan.Police.GuvenceHesapPayi * (decimal)okunan.Police.Kur, 2);
											}
										}
										catch
										{
										}
										// For the insured, an 11-character number is recorded as
										// TCKIMLIK and the name is split into name and surname.
										// Any other non-empty number is recorded as VERGI, and the
										// name stays whole with an empty surname. An empty string
										// meets neither this branch nor the null branch below, so
										// the name stays unsplit and SigortaliSoyadi is not set.
										if (okunan.Police.TCVergiNo != string.Empty && okunan.Police.TCVergiNo != null)
										{
											if (okunan.Police.TCVergiNo.Length == 11)
											{
												string sigortaliAdi = okunan.Police.SigortaliAdi;
												// A name with no space keeps the whole name and an
												// empty surname. For example, "Ali Veli Kaya" gives
												// "Ali Veli" and "Kaya".
												if (sigortaliAdi == null || sigortaliAdi.IndexOf(' ') < 0) sigortaliAdi += " ";
												// The split point is the last space. For "Ali", a
												// space is appended first, so the surname is the
												// trimmed " ", which is empty, and the name stays
												// "Ali". A null name becomes " " and yields an empty
												// name and surname.
												okunan.Police.SigortaliSoyadi = sigortaliAdi.Substring(sigortaliAdi.LastIndexOf(' '), sigortaliAdi.Length - sigortaliAdi.LastIndexOf(' ')).Trim();
												okunan.Police.SigortaliAdi = sigortaliAdi.Substring(0, sigortaliAdi.LastIndexOf(' '));
												okunan.Police.SKimlikTipi = (int)SKimlikTipi.TCKIMLIK;
											}
											else
											{
												okunan.Police.SigortaliSoyadi = string.Empty;
												okunan.Police.SKimlikTipi = (int)SKimlikTipi.VERGI;
											}
										}
										// A null number still splits the name the same way but
										// sets no SKimlikTipi; the foreign-identity step further
										// down may set it.
										if (okunan.Police.TCVergiNo == null)
										{
											string sigortaliAdi = okunan.Police.SigortaliAdi;
											if (sigortaliAdi == null || sigortaliAdi.IndexOf(' ') < 0) sigortaliAdi += " ";
											okunan.Police.SigortaliSoyadi = sigortaliAdi.Substring(sigortaliAdi.LastIndexOf(' '), sigortaliAdi.Length - sigortaliAdi.LastIndexOf(' ')).Trim();
											okunan.Police.SigortaliAdi = sigortaliAdi.Substring(0, sigortaliAdi.LastIndexOf(' '));
										}
										// SigortaliUnvan joins name and surname with a fixed text.
										// A surname that is still unset adds nothing to the
										// concatenation.
										okunan.Police.SigortaliUnvan = okunan.Police.SigortaliAdi + bl.bdj(-1330770033) + okunan.Police.SigortaliSoyadi;
										// The insuring party follows the same identity and
										// name-splitting rules as the insured, using
										// SigortaEttirenTCVergi and SEKimlikTipi.
										if (okunan.Police.SigortaEttirenTCVergi != string.Empty && okunan.Police.SigortaEttirenTCVergi != null)
										{
											if (okunan.Police.SigortaEttirenTCVergi.Length == 11)
											{
												string sigortaEttirenAdi = okunan.Police.SigortaEttirenAdi;
												if (sigortaEttirenAdi == null || sigortaEttirenAdi.IndexOf(' ') < 0) sigortaEttirenAdi += " ";
												okunan.Police.SigortaEttirenSoyadi = sigortaEttirenAdi.Substring(sigortaEttirenAdi.LastIndexOf(' '), sigortaEttirenAdi.Length - sigortaEttirenAdi.LastIndexOf(' ')).Trim();
												okunan.Police.SigortaEttirenAdi = sigortaEttirenAdi.Substring(0, sigortaEttirenAdi.LastIndexOf(' '));
												okunan.Police.SEKimlikTipi = (int)SKimlikTipi.TCKIMLIK;
											}
											else
											{
												okunan.Police.SigortaEttirenSoyadi = string.Empty;
												okunan.Police.SEKimlikTipi = (int)SKimlikTipi.VERGI;
											}
										}
										// As for the insured, a null number splits the name
										// without setting SEKimlikTipi.
										if (okunan.Police.SigortaEttirenTCVergi == null)
										{
											string sigortaEttirenAdi = okunan.Police.SigortaEttirenAdi;
											if (sigortaEttirenAdi == null || sigortaEttirenAdi.IndexOf(' ') < 0) sigortaEttirenAdi += " ";
											okunan.Police.SigortaEttirenSoyadi = sigortaEttirenAdi.Substring(sigortaEttirenAdi.LastIndexOf(' '), sigortaEttirenAdi.Length - sigortaEttirenAdi.LastIndexOf(' ')).Trim();
											okunan.Police.SigortaEttirenAdi = sigortaEttirenAdi.Substring(0, sigortaEttirenAdi.LastIndexOf(' '));
										}
										okunan.Police.SigortaEttirenUnvan = okunan.Police.SigortaEttirenAdi + bl.bdj(-1330770033) + okunan.Police.SigortaEttirenSoyadi;
										try
										{
											// Looks the branch up through BransEslesir. If nothing is
											// found, BransNo is set to 19 and Brans stays unset.
											Branslar.Brans brans = Branslar.branslar.Find(okunan.BransEslesir);
											if (brans != null)
											{
												okunan.Police.Brans = brans.BransAdi;
												okunan.Police.BransNo = brans.BransNo;
											}
											else
												okunan.Police.BransNo = 19;
										}
										catch
										{
										}
										// Activity is first derived from the gross premium: zero
										// or positive means active, negative means not. When the
										// isAktif column exists and has a cell, that value is
										// replaced, and the policy is active only if the cell is
										// empty.
										okunan.Police.isAktif = okunan.Police.BrutPrim >= 0M;
										if (policeBaslik.isAktif > 0 && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.isAktif.ToString()))
											okunan.Police.isAktif = string.IsNullOrEmpty(satir[bl.bdj(-1330794457) + policeBaslik.isAktif.ToString()].ToString());
										try
										{
											// An empty endorsement code gets a fixed default
											// before lookup. ZeyilTipi.Zeyil receives the trimmed
											// code and the same fixed company code stored in
											// SirketKodu, and its first element replaces
											// ZeyilKodu.
											if (string.IsNullOrEmpty(okunan.Police.ZeyilKodu))
												okunan.Police.ZeyilKodu = bl.bdj(-1330773919);
											if (!string.IsNullOrEmpty(okunan.Police.ZeyilKodu))
											{
												string[] zeyil = ZeyilTipi.Zeyil(okunan.Police.ZeyilKodu.Trim(), bl.bdj(-1330766608));
												if (zeyil[0] != null)
												{
													okunan.Police.ZeyilKodu = zeyil[0] == null ? bl.bdj(-1330710898) : zeyil[0].ToString();
													// The second element sets isAktif only when no
													// isAktif column was found, so a column value takes
													// precedence over the lookup. A text that bool.Parse
													// rejects throws and leaves the earlier activity
													// value.
													if (policeBaslik.isAktif == 0 && zeyil[1] != null)
														okunan.Police.isAktif = bool.Parse(zeyil[1].ToString());
												}
											}
										}
										catch
										{
										}
										// A foreign identity number is used only when neither
										// TCVergiNo nor SigortaEttirenTCVergi was read. It fills
										// both and marks both identity types as foreign. This runs
										// after the name splits, so such rows were already split
										// by the null-number rule.
										if (policeBaslik.YabanciKimlikNo > 0 && okunan.Police.TCVergiNo == null
                                            & okunan.Police.SigortaEttirenTCVergi == null && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.YabanciKimlikNo.ToString()))
										{
											okunan.Police.TCVergiNo = satir[bl.bdj(-1330794457) + policeBaslik.YabanciKimlikNo.ToString()].ToString();
											okunan.Police.SigortaEttirenTCVergi = okunan.Police.TCVergiNo;
											okunan.Police.SKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
											okunan.Police.SEKimlikTipi = (int)SKimlikTipi.YABANCIKIMLIK;
										}
										// The policy row itself may carry the first instalment,
										// numbered 1, when the instalment amount cell is present.
										okunan.Police.Taksit = new List<ServicePolice.TaksitlerSurregate>();
										try
										{
											if (HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
											{
												ServicePolice.TaksitlerSurregate taksit = new ServicePolice.TaksitlerSurregate();
												taksit.TaksitNo = 1;
												if (HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()))
													taksit.Tarih = Convert.ToDateTime(satir[bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
												if (HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
													taksit.Tutar = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()].ToString().Replace('.', ','));
												// The instalment takes the sign of a negative gross
												// premium. For example, a BrutPrim of -500 and a
												// cell of 250 give a Tutar of -250; amounts that are
												// already negative stay as they are.
												if (okunan.Police.BrutPrim < 0M & taksit.Tutar > 0M)
													taksit.Tutar *= -1M;
												taksit.OdenenTutar = 0M;
												taksit.SanalPos = okunan.Police.SanalPos;
												taksit.isSirket = true;
												okunan.Police.Taksit.Add(taksit);
											}
										}
										catch
										{
										}
										// The policy goes into aktarimListesi before the counters change, so
										// the instalment branch below can find it there by key.
										okunan.Police.DisAcente = isDisAcente;
										// New policies raise IsTransfer and known ones raise
										// IsKayitli. After that, IsOkunan and barDurum.Durum are
										// raised for every policy row.
										aktarimListesi.Add(okunan.Police);
										IsTransfer++;
										barDurum.Durum++;
									}
									else if (exists)
									{
										IsKayitli++;
										barDurum.Durum++;
									}
									IsOkunan++;
									barDurum.Durum++;
								}
								else if (anahtar.PoliceNo != string.Empty && !exists && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()) && HucreVar(satir, bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()))
								{
									try
									{
										// Adds an instalment to the policy already in aktarimListesi whose
										// key matches anahtar, which still holds the key from the last
										// policy row. If no match is found, FirstOrDefault returns
										// null and the next line throws, which is caught and skips
										// the instalment.
										okunan.Police = aktarimListesi.Where(anahtar.Eslesir).FirstOrDefault();
										// If the matched policy has no instalment list yet, one is
										// created, so numbering below starts at 1.
										if (okunan.Police.Taksit == null)
											okunan.Police.Taksit = new List<ServicePolice.TaksitlerSurregate>();
										ServicePolice.TaksitlerSurregate taksit = new ServicePolice.TaksitlerSurregate();
										// Numbering continues from the instalments the policy
										// already holds. For example, a policy whose own row gave
										// instalment 1 receives 2 here, and 3 from the next such
										// row.
										taksit.TaksitNo = okunan.Police.Taksit.Count + 1;
										// The date and amount are converted as on the policy row,
										// and a negative gross premium flips a positive amount to
										// negative. Any failure skips only this instalment.
										if (satir[bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()] != null)
											taksit.Tarih = Convert.ToDateTime(satir[bl.bdj(-1330794457) + policeBaslik.TaksitTarihi.ToString()].ToString().Replace(bl.bdj(-1330676843), string.Empty).Replace('/', '.'));
										if (satir[bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()] != null)
											taksit.Tutar = decimal.Parse(satir[bl.bdj(-1330794457) + policeBaslik.TaksitTutari.ToString()].ToString().Replace('.', ','));
										if (okunan.Police.BrutPrim < 0M & taksit.Tutar > 0M)
											taksit.Tutar *= -1M;
										taksit.OdenenTutar = 0M;
										taksit.SanalPos = okunan.Police.SanalPos;
										taksit.isSirket = true;
										okunan.Police.Taksit.Add(taksit);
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
				// geciciDosya is deleted only when processing reaches here without an exception
				// escaping to the outer handler.
				if (File.Exists(geciciDosya))
					File.Delete(geciciDosya);
			}
			catch
			{
			}
		}
	}
}
