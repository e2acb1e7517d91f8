/*
 * Reads and writes customer net prices, order part summaries, the order recalculation flag and
 * variant subgroups through an Entity Framework context. Each public method opens its own
 * SeldaNorEntities context in a using block and disposes it before returning, so calls share no
 * context state. A spreadsheet import runs in three steps: ReadImportRows reads the rows,
 * ImportNettoCeny(string, Guid) maps them to NettoCeny, and the list overload passes them to
 * BulkInsert. ResetSumarZakazky rebuilds an order's part summary from its position parts, inserts
 * it, and stores the order total and the Prepocteno flag that GetSumarZakazkyChecked reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        public List<NettoCeny> GetNettoCenyList(Guid zakaznikID)
        {
            var Result = new List<NettoCeny>();
            using (var ent = new SeldaNorEntities())
            {
                // A customer with no net prices gets an empty list, not null.
                Result = ent.NettoCeny.Where(w => w.Zakaznik.Equals(zakaznikID)).ToList();
            }

            return Result;
        }

        public void ImportNettoCeny(List<NettoCeny> nclist)
        {
            using (var ent = new SeldaNorEntities())
            {
                // An empty list skips BulkInsert, so importing a spreadsheet with no data rows
                // writes nothing.
                if (nclist.Count > 0) BulkInsert(GetConnectionString(), "NettoCeny", nclist);
            }
        }

        /// <summary>
        /// Net prices of the customer from a spreadsheet: columns Označení dílu, Cena, Název.
        /// </summary>
        public void ImportNettoCeny(string file, Guid zakaznikID)
        {
            // Column 0 gives the trimmed marking and column 1 the price, and each row gets a new
            // ID. Nazev is read only when the row has a third column and is null otherwise. A
            // price cell that Convert.ToDecimal cannot read throws while the list is being built,
            // so nothing from the file is inserted.
            ImportNettoCeny(ReadImportRows(file).Select(r => new NettoCeny
            {
                NettoCenyID = Guid.NewGuid(),
                Zakaznik = zakaznikID,
                OznaceniDilu = r[0].ToString().Trim(),
                Cena = Convert.ToDecimal(r[1]),
                Nazev = r.Length > 2 ? r[2]?.ToString() : null
            }).ToList());
        }

        /// <summary>
        /// Rows of the first sheet under its header row; rows with an empty first cell are left out.
        /// </summary>
        private static List<object[]> ReadImportRows(string file)
        {
            var rows = new List<object[]>();
            // ExcelDataReader needs code page 1252, which .NET only has with this provider
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            using (var stream = System.IO.File.Open(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
            {
                // první řádek je záhlaví
                reader.Read();
                // Only the first sheet is read, because the reader is never moved to the next
                // result set.
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                    // A row whose first cell is null, empty or whitespace, such as a blank row at
                    // the end of the sheet, is skipped.
                    if (!string.IsNullOrWhiteSpace(row[0]?.ToString())) rows.Add(row);
                }
            }
            return rows;
        }

        public void ResetSumarZakazky( Guid zakazkaID, bool SetPrepocteno = true)
        {
            using (var ent = new SeldaNorEntities())
            {
                // Delete z SumarDiluZakazky
                var sumarDiluZakazky = ent.SumarDiluZakazky.Where(w => w.Zakazka.Equals(zakazkaID)).ToList();
                // The old summary rows are deleted and saved before the new rows are inserted, so
                // calling this twice for an order does not double its rows.
                ent.SumarDiluZakazky.RemoveRange(sumarDiluZakazky);
                ent.SaveChanges();

                // zjistí pozice pro zákazku
                var ids = ent.PoziceZakazek.Where(p => p.Zakazka.Equals(zakazkaID))
                    .Select(s => new { s.PoziceZakazkyID, s.Mnozstvi }).ToDictionary(s => s.PoziceZakazkyID, s => s.Mnozstvi);

                // Diversifikace Dilu v pozicích
                var diversDily = ent.DilyPozice
                    .Where(d => ent.PoziceZakazek.Where(p => p.Zakazka.Equals(zakazkaID)).Select(s => s.PoziceZakazkyID)
                        .Contains(d.PoziceZakazky)).ToList();

               // This throws when no order has this ID, because FirstOrDefault returns null.
               var zakaznik = ent.Zakazky.Where(w => w.ZakazkaID.Equals(zakazkaID)).FirstOrDefault().Zakaznik;

                // The order's parts are sorted by marking and then grouped by it, so each marking
                // gives one group. For example, three position parts marked A, B and A give the
                // two groups A and B.
                var sumar = diversDily.Select(s => new DilyPoziceEx()
                {
                    Cena = s.Cena,
                    CisloPodskupiny = s.CisloPodskupiny,
                    CisloSkupiny = s.CisloSkupiny,
                    Dil = s.Dil,
                    DilPoziceID = Guid.NewGuid(),
                    Mnozstvi = s.Mnozstvi,
                    Nazev = s.Nazev,
                    Oznaceni = s.Oznaceni,
                    PoziceZakazky = Guid.Empty
                }).OrderBy(o => o.Oznaceni).ToList().GroupBy(x => x.Oznaceni, (key, group) => new { Oznaceni = key, Ids = group.ToList() });

                List<DilyPoziceEx> ret = new List<DilyPoziceEx>();

                // sečtení stejných dilu
                sumar.ToList().ForEach(x =>
                {
                    // Dil, Cena, Nazev and the group numbers come from the first part in the
                    // group, so parts sharing a marking are expected to share these values.
                    var d = new DilyPoziceEx();
                    d.Dil = x.Ids[0].Dil;
                    d.Oznaceni = x.Oznaceni;
                    d.Cena = x.Ids[0].Cena;
                    d.Nazev = x.Ids[0].Nazev;
                    d.CisloSkupiny = x.Ids[0].CisloSkupiny;
                    d.CisloPodskupiny = x.Ids[0].CisloPodskupiny;
                    decimal mnozstvi = 0;

                    // The quantities in a group are added together. Group A with quantities 2 and
                    // 3 gives 5.
                    x.Ids.ForEach(item =>
                    {
                        mnozstvi = mnozstvi + item.Mnozstvi;
                    });
                    d.Mnozstvi = mnozstvi;

                    ret.Add(d);
                });

                var res = new List<SumarDiluZakazky>(ret.Count());

                // vkládání do SumarDiluZakazky
                ret.ForEach(x =>
                {
                    // CenaCelkem is the unit price times the summed quantity. For example, 12.50
                    // times 5 gives 62.50.
                    res.Add(new SumarDiluZakazky
                    {
                        DilZakazkyID = Guid.NewGuid(),
                        Zakazka = zakazkaID,
                        Cena = x.Cena,
                        CenaCelkem = x.Cena * x.Mnozstvi,
                        CisloSkupiny = x.CisloSkupiny,
                        CisloPodskupiny = x.CisloPodskupiny,
                        Dil = x.Dil,
                        Oznaceni = x.Oznaceni,
                        Nazev = x.Nazev,
                        Mnozstvi = x.Mnozstvi,
                    });

                });

                BulkInsert(GetConnectionString(), "SumarDiluZakazky", res);

                // The order total is summed in the database after the insert, from price times
                // quantity. When no rows were built, the query is skipped and the total is zero.
                var celkemZakazka = res.Count > 0
                    ? ent.SumarDiluZakazky.Where(w => w.Zakazka.Equals(zakazkaID)).Sum(s => s.Cena * s.Mnozstvi)
                    : decimal.Zero;

                var zakazka = ent.Zakazky.Where(f => f.ZakazkaID == zakazkaID).FirstOrDefault();

                zakazka.Cena = celkemZakazka;
                // SetPrepocteno defaults to true, so a plain call marks the order as recalculated.
                zakazka.Prepocteno = SetPrepocteno;

                ent.SaveChanges();
            }
        }

        /// <summary>
        /// True while the order is marked as recalculated (see ResetSumarZakazky).
        /// </summary>
        public bool GetSumarZakazkyChecked(Guid zakazkaID)
        {
            using (var ent = new SeldaNorEntities())
            {
                // When no order has this ID, FirstOrDefault on a bool gives false.
                return ent.Zakazky.Where(w => w.ZakazkaID == zakazkaID).Select(s => s.Prepocteno).FirstOrDefault();
            }
        }

        public void SetZakazkaPrepocteno(Guid zakazkaID, bool prepocteno)
        {
            using (var ent = new SeldaNorEntities())
            {
                var zakazka = ent.Zakazky.Where(f => f.ZakazkaID == zakazkaID).FirstOrDefault();
                // When the order does not exist, zakazka is null and this line throws.
                zakazka.Prepocteno = prepocteno;
                ent.SaveChanges();
            }
        }

        /// <summary>
        /// True when the text can be used as a file name (exports are named after it).
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            // Null, empty and whitespace names are rejected, as is any name holding a character
            // invalid on the current platform. For example, "Report 1" passes and "a/b" fails.
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        public bool IsVariantaUsed(Guid VariantaID)
        {
            // This starting value is always replaced by the query result.
            var Result = true;

            using (var ent = new SeldaNorEntities())
            {
                // The result is true when any row of vw_PodskupinySkupiny has a subgroup ID linked
                // to the variant in VariantyPodskupinySkupin. A variant with no links gives false.
                Result = ent.vw_PodskupinySkupiny.Any(w => ent.VariantyPodskupinySkupin
                    .Where(v => v.Varianta.Equals(VariantaID))
                    .Select(s => s.PodskupinaSkupinID)
                    .Contains(w.PodskupinySkupinID));
            }

            return Result;
        }

        public List<PodskupinaSkupiny> GetSkupinyVarianty(Guid VariantaID)
        {
            List<PodskupinaSkupiny> Result = new List<PodskupinaSkupiny>();

            using (var ent = new SeldaNorEntities())
            {
                // The variant's subgroup rows are inner-joined to Skupiny on the group key. Each
                // result row carries both the group's and the subgroup's ID, key and name. A view
                // row whose group is not in Skupiny drops out of the result.
                Result = ent.vw_PodskupinySkupiny.Where(w => ent.VariantyPodskupinySkupin
                    .Where(v => v.Varianta.Equals(VariantaID))
                    .Select(s => s.PodskupinaSkupinID)
                    .Contains(w.PodskupinySkupinID)).Join(ent.Skupiny, ps => ps.Skupina, sx => sx.SkupinaID, (ps, sx) => new PodskupinaSkupiny()
                {
                    SkupinaID = sx.SkupinaID,
                    SkupinaKlic = sx.Klic,
                    SkupinaNazev = sx.Nazev,
                    PodskupinaID = ps.Podskupina,
                    PodskupinaKlic = ps.Klic,
                    PodskupinaNazev = ps.Nazev,
                }).ToList();

            }

            return Result;
        }
    }
}
