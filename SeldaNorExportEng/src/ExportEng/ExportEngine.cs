/*
 * Produces the printed reports for a job, one of its positions, or an order. Print loads the job,
 * customer and positions through SelbeVanine and builds the data object for the requested report
 * type; PrintObjednavka does the same for the order sheet. Before any position is used, its values
 * are overlaid with the technician's changes by GetPoziceDataTech, GetHotovaSestavaTech and
 * GetRozmeryData. Each branch calls CreateDocument on a fresh report before exporting data into
 * it, then hands it to Output. Output writes CSV rows to FileName or renders a PDF into ExportDir,
 * so set those properties, and UserName as the PDF author, before calling Print.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using MelraTo;
using SeldaNor.DataEng;
using SelbeVan;

namespace SeldaNor.ExportEng
{
    /// <summary>
    /// Tisk a export sestav: načte data zakázky, pozice nebo objednávky, naplní jimi data sestavy
    /// a sestavu spustí. Formáty CSV zapíší řádky sestavy do FileName, ostatní PDF do ExportDir.
    /// </summary>
    public class ExportEngine
    {
        #region Properties
        /// <summary>
        /// Adresář, do kterého se ukládají PDF
        /// </summary>
        public string ExportDir { get; set; }
        /// <summary>
        /// Soubor, do kterého se zapíše export CSV
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Uživatel, který sestavu vytvořil (autor dokumentu)
        /// </summary>
        public string UserName { get; set; }
        #endregion

        #region Constructors
        public ExportEngine()
        {
            // With these defaults a PDF goes to the current directory, because Path.Combine with
            // an empty directory returns the bare file name, and a CSV export fails in
            // File.WriteAllLines, which rejects an empty path.
            ExportDir = FileName = UserName = string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Vytiskne nebo exportuje sestavu zakázky (u objednávkového listu objednávky).
        /// Prázdná pozice znamená všechny pozice zakázky. Vrátí cestu k zapsanému souboru.
        /// </summary>
        public string Print(TypTiskSestavy aTypSestavy, Guid aZakazka, Guid aPozice = default(Guid), FormatExportSestavy aFormatExportu = FormatExportSestavy.PDF)
        {
            SelbeVanine en = new SelbeVanine();
            // For the order sheet, aZakazka carries the order id, so this branch must run before
            // the id is looked up as a job.
            if (aTypSestavy == TypTiskSestavy.SumarDiluObjednavky)
                return PrintObjednavka(en, aZakazka, aFormatExportu);

            Zakazky zakazka = en.GetZakazka(aZakazka);
            Zakaznici zakaznik = en.GetZakaznik(zakazka.Zakaznik);
            List<vw_PoziceZakazek> poziceList = en.GetPoziceZakazkyList(aZakazka);
            // An empty aPozice selects every position of the job. Any other id selects only that
            // position; if the id does not belong to the job, the list is empty and First() in the
            // file name throws InvalidOperationException. For customer number 123, job Z-45 and
            // position P1 the name is "_Z123_Z-45_P1.pdf", and the production sheet prefixes it to
            // "VL_Z123_Z-45_P1.pdf".
            List<vw_PoziceZakazek> tiskPozice = aPozice.Equals(Guid.Empty) ? poziceList : poziceList.Where(p => p.PoziceZakazkyID.Equals(aPozice)).ToList();
            // Jméno souboru jako u exportu CSV v programu: {sestava}_Z{zákazník}_{zakázka}[_{pozice}]
            string jmeno = String.Format("_Z{0}_{1}{2}.pdf", zakaznik.CisloOdberatele, zakazka.Oznaceni, aPozice.Equals(Guid.Empty) ? string.Empty : "_" + tiskPozice.First().Oznaceni);
            DocInfo docInfo = new DocInfo() { Subject = zakazka.Oznaceni, Author = UserName };

            switch (aTypSestavy)
            {
                case TypTiskSestavy.VyrobniList:
                {
                    docInfo.Title = "Výrobní list zakázky " + zakazka.Oznaceni;
                    var report = new ExportReport();
                    report.CreateDocument(docInfo);
                    var rows = new List<string[]>();
                    foreach (var p in tiskPozice)
                    {
                        // The position number comes from its index in the whole job, not in the
                        // printed selection, so printing only the third position still shows
                        // number 3. IndexOf finds it because the filtered list holds the same
                        // items as poziceList.
                        EDPozice data = GetPoziceData<EDPozice>(en, zakazka, p, poziceList.IndexOf(p));
                        // For CSV only rows are collected and nothing is exported into the report;
                        // Output never renders the report in that case.
                        if (IsCsv(aFormatExportu))
                            rows.AddRange(DilyRows(data.Dily, data.OznaceniPozice));
                        else
                            report.Export(data);
                    }
                    return Output(report, "VL" + jmeno, rows, aFormatExportu);
                }
                case TypTiskSestavy.CenovyList:
                {
                    docInfo.Title = "Cenový list zakázky " + zakazka.Oznaceni;
                    var report = new ExportCenovyListReport();
                    report.CreateDocument(docInfo);
                    var rows = new List<string[]>();
                    // Running price total across positions. Export receives the sum of the
                    // positions before the current one, and that position's TotalPozSum is added
                    // afterwards. For position totals of 100 and 250, the second Export gets 100
                    // and celkem ends at 350.
                    double celkem = 0;
                    foreach (var p in tiskPozice)
                    {
                        EDCeny data = GetPoziceData<EDCeny>(en, zakazka, p, poziceList.IndexOf(p));
                        if (IsCsv(aFormatExportu))
                            rows.AddRange(DilyRows(data.Dily, data.OznaceniPozice));
                        else if (aPozice.Equals(Guid.Empty))
                        {
                            // Cena za zakázku se načítá přes všechny pozice.
                            report.Export(data, celkem);
                            celkem += report.TotalPozSum;
                        }
                        else
                            report.Export(data);
                    }
                    return Output(report, "CL" + jmeno, rows, aFormatExportu);
                }
                case TypTiskSestavy.SeznamPozic:
                {
                    docInfo.Title = "Seznam pozic zakázky " + zakazka.Oznaceni;
                    EDSeznamPozic data = new EDSeznamPozic(tiskPozice.Count);
                    data.CisloZakazky = zakazka.Oznaceni;
                    // The job's note fills both the description and the note fields.
                    data.PopisZakazky = data.PoznamkaZakazky = zakazka.Poznamka ?? string.Empty;
                    // If the job's profile system is not in the list, ProfilovySystem stays null
                    // rather than throwing.
                    data.ProfilovySystem = en.getProfiloveSystemyList().FirstOrDefault(f => f.ProfilovySystemID.Equals(zakazka.ProfilovySystem))?.Nazev;
                    data.Zakaznik = zakaznik.Nazev;
                    foreach (var p in tiskPozice)
                        data.Pozice.Add(GetPoziceData<EDPoziceEx>(en, zakazka, p, poziceList.IndexOf(p)));
                    // These rows are built for every format but only written for CSV. F2 follows
                    // the current culture, so 1234.5 becomes "1234.50", or "1234,50" under a Czech
                    // culture.
                    var rows = data.Pozice.Select(p => new string[] { p.CisloPozice, p.OznaceniPozice, p.Mnozstvi, p.Sestava, p.Cena.ToString("F2") }).ToList();
                    var report = new ExportSeznamPozicReport();
                    report.CreateDocument(docInfo);
                    if (!IsCsv(aFormatExportu))
                        report.Export(data);
                    return Output(report, "SP" + jmeno, rows, aFormatExportu);
                }
                // Both summary types share the EDSumar data and the rendering path; they differ
                // only in where the parts come from, the title, the report class and the file
                // prefix.
                case TypTiskSestavy.SumarKomponent:
                case TypTiskSestavy.SumarDilu:
                {
                    EDSumar data = new EDSumar();
                    data.Zakazka = zakazka.Oznaceni;
                    data.PoznamkaZakazky = zakazka.Poznamka ?? string.Empty;
                    ExportSumarReport report;
                    string prefix;
                    if (aTypSestavy == TypTiskSestavy.SumarKomponent)
                    {
                        // Díly vybraných pozic, sestava je sečte podle označení.
                        docInfo.Title = "Sumarizační list zakázky " + zakazka.Oznaceni;
                        foreach (var p in tiskPozice)
                            data.Dily.AddRange(GetDilyExport(en, p.PoziceZakazkyID, en.GetDilyPoziceZakazkyList(p.PoziceZakazkyID)));
                        report = new ExportSumarReport();
                        prefix = "SL";
                    }
                    else
                    {
                        // Sumář dílů zakázky, jak jej ukazuje záložka Sumář.
                        docInfo.Title = "Sumář dílů zakázky " + zakazka.Oznaceni;
                        // The job-wide unit summary is mapped into the same part type the position
                        // reports use, so one report class hierarchy renders both.
                        data.Dily.AddRange(en.GetSumarZakazkyJednotky(aZakazka).Select(s => new DilyPoziceExportInfo() { Dil = s.Dil, Oznaceni = s.Oznaceni, Nazev = s.Nazev, Mnozstvi = s.Mnozstvi, Cena = s.Cena, MernaJednotka = s.Jednotka }));
                        report = new ExportSumarDiluReport();
                        prefix = "SD";
                    }
                    report.CreateDocument(docInfo);
                    var rows = new List<string[]>();
                    if (IsCsv(aFormatExportu))
                        rows.AddRange(DilyRows(aTypSestavy == TypTiskSestavy.SumarKomponent ? data.GetDilyVyrobniList() : data.Dily, null));
                    else
                        report.Export(data);
                    return Output(report, prefix + jmeno, rows, aFormatExportu);
                }
            }
            // Reached only for a report type this switch does not handle; nothing is written and
            // the caller gets an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Objednávkový list objednávky
        /// </summary>
        private string PrintObjednavka(SelbeVanine en, Guid aObjednavka, FormatExportSestavy aFormatExportu)
        {
            Objednavky objednavka = en.GetObjednavka(aObjednavka);
            Zakaznici zakaznik = en.GetZakaznik(objednavka.Zakaznik);
            EDSumarEx data = new EDSumarEx();
            data.Objednavka = objednavka.Oznaceni;
            data.DatumObjednavky = objednavka.DatumVytvoreni.ToShortDateString();
            data.TerminDodani = objednavka.TerminDodani.ToShortDateString();
            data.Doprava = en.GetDopravy(objednavka.Doprava)?.Nazev;
            data.DodaciMisto = en.GetAdresa(objednavka.DodaciMisto);
            data.ObjednaciMisto = en.GetObjednaciMista(objednavka.ObjednaciMisto);
            data.PoznamkaObjednavky = objednavka.Poznamka ?? string.Empty;
            // Adresy se načtou zvlášť, načtený zákazník je mimo kontext databáze.
            data.Zakaznik = new Zakaznici() { ZakaznikID = zakaznik.ZakaznikID, Nazev = zakaznik.Nazev, ICO = zakaznik.ICO, DIC = zakaznik.DIC, CisloOdberatele = zakaznik.CisloOdberatele, Adresy = en.GetAdresy(zakaznik.ZakaznikID) };
            // Parts are sorted by their code. Cast requires every item to be a Dily or a subtype
            // of it, otherwise enumeration throws InvalidCastException.
            data.Dily = en.GetDilyCenyObjednavkyList(aObjednavka).OrderBy(o => o.Oznaceni).Cast<Dily>().ToList();

            var report = new ExportSumarDiluObjednavekReport();
            report.CreateDocument(new DocInfo() { Title = "Objednávkový list " + objednavka.Oznaceni, Subject = objednavka.Oznaceni, Author = UserName });
            var rows = data.Dily.Select(d => new string[] { d.Oznaceni, d.Nazev, d.Mnozstvi.ToString(), d.MernaJednotka }).ToList();
            if (!IsCsv(aFormatExportu))
                report.Export(data);
            // Order sheets have their own name pattern, "OBJ_Z{customer number}_{order}.pdf",
            // without the job-based suffix.
            return Output(report, String.Format("OBJ_Z{0}_{1}.pdf", zakaznik.CisloOdberatele, objednavka.Oznaceni), rows, aFormatExportu);
        }

        /// <summary>
        /// Every format other than CSV takes the PDF path in Output.
        /// </summary>
        protected static bool IsCsv(FormatExportSestavy aFormatExportu)
        {
            return aFormatExportu == FormatExportSestavy.CSV;
        }

        /// <summary>
        /// Zapíše řádky do FileName (CSV), nebo vykreslí sestavu do PDF v ExportDir; Tisknout PDF
        /// navíc otevře v prohlížeči systému.
        /// </summary>
        protected string Output(ExportPDFBase report, string pdfName, List<string[]> rows, FormatExportSestavy aFormatExportu)
        {
            // For CSV, report and pdfName are ignored. The file is overwritten and starts with a
            // UTF-8 byte order mark, which is what makes Excel read the Czech characters
            // correctly. The method returns FileName as given.
            if (IsCsv(aFormatExportu))
            {
                // Středník odděluje pole tak, jak to čeká český Excel.
                File.WriteAllLines(FileName, rows.Select(r => String.Join(";", r.Select(CsvPole))), new UTF8Encoding(true));
                return FileName;
            }
            // ExportDir is copied at output time, so its value when Output runs decides where the
            // PDF is saved.
            report.ExportPath = ExportDir;
            string path = report.GeneratePDF(pdfName);
            // Printing opens the saved PDF with the program the shell associates with it; the path
            // is returned in this case as well.
            if (aFormatExportu == FormatExportSestavy.Tisknout)
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            return path;
        }

        /// <summary>
        /// Null becomes an empty field. A value containing a semicolon, quote or line break is
        /// wrapped in quotes, with inner quotes doubled: A"B becomes "A""B". Any other value is
        /// written unchanged.
        /// </summary>
        private static string CsvPole(string pole)
        {
            pole = pole ?? string.Empty;
            return (pole.IndexOfAny(new char[] { ';', '"', '\n', '\r' }) < 0) ? pole : "\"" + pole.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Columns are position, code, name, quantity, unit and price with two decimals. The rows
        /// are produced lazily, when AddRange enumerates them.
        /// </summary>
        private static IEnumerable<string[]> DilyRows(List<DilyPoziceExportInfo> dily, string pozice)
        {
            return dily.Select(d => new string[] { pozice, d.Oznaceni, d.Nazev, d.Mnozstvi.ToString(), d.MernaJednotka, d.Cena.ToString("F2") })
                .Select(r => pozice == null ? r.Skip(1).ToArray() : r);
        }

        /// <summary>
        /// Díly pozice s měrnou jednotkou
        /// </summary>
        private static List<DilyPoziceExportInfo> GetDilyExport(SelbeVanine en, Guid PoziceID, List<DilyPozice> dily)
        {
            // ToDictionary throws if a part appears twice in the unit list, and the indexer in the
            // next line throws KeyNotFoundException for a part that has no unit entry.
            var jednotky = en.GetDilyJednotkyPoziceZakazkyList(PoziceID).ToDictionary(d => d.Dil, d => d.Jednotka);
            return dily.Select(d => new DilyPoziceExportInfo(d) { MernaJednotka = jednotky[d.Dil] }).ToList();
        }

        /// <summary>
        /// Data pozice pro výrobní a cenový list a seznam pozic, se změnami technika
        /// </summary>
        private static T GetPoziceData<T>(SelbeVanine en, Zakazky zakazka, vw_PoziceZakazek p, int poradi) where T : EDPozice, new()
        {
            // The technician's values are applied first because code 2001 can replace the finished
            // assembly id that the next line looks up.
            p = GetPoziceDataTech(en, p.PoziceZakazkyID, p);
            // The assembly is loaded by the id after the technician's changes, then gets the
            // technician's assembly type (code 2002) if there is one.
            HotovaSestava hs = GetHotovaSestavaTech(en, p.PoziceZakazkyID, en.GetHotovaSestava(p.HotovaSestava));
            // A missing opening type leaves Otvirka null through the null-conditional access
            // below.
            Otvirani otvirani = en.GetOtvirani(p.Otvirani);

            T data = new T();
            data.Zakazka = zakazka.Oznaceni;
            data.PoznamkaZakazky = zakazka.Poznamka ?? string.Empty;
            data.CisloPozice = (poradi + 1).ToString();
            data.OznaceniPozice = p.Oznaceni;
            data.Mnozstvi = p.Mnozstvi.ToString();
            data.Sestava = hs.HOznaceni + " / " + hs.HNazev;
            data.Otvirka = otvirani?.Hodnota;
            data.Krytka = p.Krytky ? "Ano" : "Ne";
            data.Zalamovani = hs.Zalamovani;
            data.PoznamkaPozice = p.Poznamka ?? string.Empty;
            data.Dily = GetDilyExport(en, p.PoziceZakazkyID, en.GetDilyPoziceZakazkyPerKridloList(p.PoziceZakazkyID));
            // Passing false includes the technician's dimension changes; p.Sestava may already
            // have been replaced by code 2001.
            data.Kridla = GetRozmeryData(en, p, p.Sestava, false);

            // Price and groups are filled only when T is EDPoziceEx or derives from it; the plain
            // position data skips this block.
            EDPoziceEx dataEx = data as EDPoziceEx;
            if (dataEx != null)
            {
                // A position without a price counts as 0.
                dataEx.Cena = (double)(p.Cena ?? 0);
                for (int i = 0; i < data.Kridla.Count; i++)
                {
                    Skupiny skupina = en.GetSkupiny(data.Kridla[i].Skupina);
                    // Wings are numbered from 1 here, so the first wing passes 1 to GetOtvirani.
                    dataEx.Skupiny.Add(new EDSkupiny() { SkupinaID = skupina.SkupinaID, Klic = skupina.Klic, Nazev = skupina.Nazev, Krytka = data.Krytka, Otvirka = SelbeVanine.GetOtvirani(otvirani, hs.Zalamovani, (short)(i + 1)) });
                }
            }
            return data;
        }

        /// <summary>
        /// Pozice se změnami, které u ní zapsal technik (vstupy 2001 až 2012)
        /// </summary>
        public static vw_PoziceZakazek GetPoziceDataTech(SelbeVanine en, Guid PoziceID, vw_PoziceZakazek p)
        {
            // Each entry maps a change code to its value, and codes outside 2001–2012 are ignored.
            // The casts unbox, so each stored value must have exactly the type cast to; for
            // example, a boxed int read by code 2004 as short throws InvalidCastException.
            foreach (var item in en.GetPoziceZakazkyTech(PoziceID))
            {
                switch (item.Key)
                {
                    case 2001:
                        // Replacing the finished assembly also carries over its base assembly id,
                        // code and name, so the rest of the position stays consistent with it.
                        HotovaSestava hs = en.GetHotovaSestava((Guid)item.Value);
                        p.HotovaSestava = hs.HSestavaID;
                        p.Sestava = hs.SestavaID;
                        p.KlicHotoveSestavy = hs.HOznaceni;
                        p.NazevHotoveSestavy = hs.HNazev;
                        break;
                    case 2002: p.TypSestavy = (Guid)item.Value; break;
                    // The shown opening value is looked up again so it matches the new opening id.
                    case 2003:
                        p.Otvirani = (Guid)item.Value;
                        p.HodnotaOtvirani = en.GetOtviraniName(p.Otvirani);
                        break;
                    case 2004: p.SmerOtvirani = (short)item.Value; break;
                    case 2005: p.Mnozstvi = (int)item.Value; break;
                    case 2006: p.Dorn = (Guid)item.Value; break;
                    case 2007: p.Barva = (Guid)item.Value; break;
                    case 2008: p.Zamykatelny = (bool)item.Value; break;
                    case 2009: p.Krytky = (bool)item.Value; break;
                    case 2010: p.Klika = (bool)item.Value; break;
                    case 2011: p.Poznamka = (string)item.Value; break;
                    case 2012: p.KlikaID = (Guid)item.Value; break;
                }
            }
            return p;
        }

        /// <summary>
        /// Hotová sestava s typem sestavy, který u pozice změnil technik (vstup 2002)
        /// </summary>
        public static HotovaSestava GetHotovaSestavaTech(SelbeVanine en, Guid PoziceID, HotovaSestava hs)
        {
            // The passed assembly object is modified in place and returned, and only code 2002 is
            // read from the changes.
            var tech = en.GetPoziceZakazkyTech(PoziceID);
            if (tech.ContainsKey(2002))
                hs.TypSestavyID = (Guid)tech[2002];
            return hs;
        }

        /// <summary>
        /// Rozměry křídel pozice: skupina a tvar křídla podle pořadí křídel sestavy, hodnoty z pozice,
        /// s puvodni jen zadané, jinak i se změnami technika (vstupy 20000 + křídlo * 100 + rozměr)
        /// </summary>
        public static List<KridloEditData> GetRozmeryData(SelbeVanine en, vw_PoziceZakazek p, Guid SestavaID, bool puvodni)
        {
            // The wing count is stored as text, so a non-numeric value makes int.Parse throw
            // FormatException.
            int pocetKridel = int.Parse(en.GetHotovaSestava(p.HotovaSestava).PocetKridel);
            // Groups are in wing order, and the loop below needs at least as many groups as there
            // are wings.
            List<Skupina> skupiny = en.GetSkupinyListByPoradiKridla(SestavaID, Guid.Empty);
            // One row of eight dimensions per wing, with missing values read as 0. The loop below
            // reads the row at each wing's index, so a wing without a stored row throws
            // ArgumentOutOfRangeException.
            List<double[]> hodnoty = en.GetRozmeryPoziceZakazek(p.PoziceZakazkyID)
                .Select(r => new decimal?[] { r.Rozmer1, r.Rozmer2, r.Rozmer3, r.Rozmer4, r.Rozmer5, r.Rozmer6, r.Rozmer7, r.Rozmer8 }.Select(v => (double)(v ?? 0)).ToArray()).ToList();
            if (!puvodni)
            {
                // Keys encode 20000 + wing * 100 + dimension, both counted from 1. For key 20203,
                // 20203 / 100 % 100 = 2 gives wing index 1 and 20203 % 100 = 3 gives dimension
                // index 2, and the technician's value overwrites that cell.
                foreach (var item in en.GetPoziceZakazkyRozmeryTech(p.PoziceZakazkyID))
                    hodnoty[item.Key / 100 % 100 - 1][item.Key % 100 - 1] = item.Value;
            }
            List<Tvar> tvary = en.GetTvarAliasy(InternalDataEng.GetTvaryList());

            List<KridloEditData> ret = new List<KridloEditData>(pocetKridel);
            for (int i = 0; i < pocetKridel; i++)
            {
                Skupiny skupina = en.GetSkupiny(skupiny[i].SkupinaID);
                Tvar tvar = tvary.FirstOrDefault(t => t.ID.Equals(skupina.Tvar));
                // Each wing gets its own deep copy of the shape found for its group. If the
                // group's shape is not in the list, the wing is built with a null shape and its
                // dimensions keep no names.
                KridloEditData ked = new KridloEditData(tvar == null ? null : (Tvar)tvar.DeepCopy()) { Skupina = skupina.SkupinaID, SkupinaNazev = skupina.Nazev };
                for (int j = 0; j < ked.Rozmery.Count; j++)
                {
                    // Names and flags come from the shape only for dimensions it defines, but
                    // every dimension takes its value from the stored row, so the wing may have at
                    // most eight dimensions.
                    if (tvar != null && j < tvar.Rozmery.Count)
                    {
                        ked.Rozmery[j].Nazev = tvar.Rozmery[j].Nazev;
                        ked.Rozmery[j].Alias = tvar.Rozmery[j].Alias;
                        ked.Rozmery[j].Zadany = tvar.Rozmery[j].Zadany;
                        ked.Rozmery[j].Vypocitany = tvar.Rozmery[j].Vypocitany;
                    }
                    ked.Rozmery[j].Hodnota = hodnoty[i][j];
                }
                ret.Add(ked);
            }
            return ret;
        }
        #endregion
    }
}
