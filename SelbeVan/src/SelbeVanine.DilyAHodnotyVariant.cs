/*
 * Reads and writes parts, their links to variants, the property values stored per part-variant
 * link, and opening types, all through the SeldaNorEntities Entity Framework context. Every method
 * opens its own context in a using block, and query methods materialize a list before it is
 * disposed, so callers get plain objects that need no open context. AddDil and EditDil share
 * NormDecimal to turn price and weight text into decimals. The static Exists methods are
 * duplicate-code checks a caller can run before adding or editing. UpdateHodnotyVariant replaces
 * the values of one part-variant link in three successive saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
       
        /// <summary>
        /// Projects each row of the parts view into a DilyHodnotyPocet, sorted by Oznaceni.
        /// Oblibeny is true when a favourite row links that part to the given customer; with a null
        /// ZakaznikID every row gets false.
        /// </summary>
        public List<DilyHodnotyPocet> GetDilyHodnotyList(Guid? ZakaznikID)
        {
            List<DilyHodnotyPocet> lst = new List<DilyHodnotyPocet>();

            using (var entity = new SeldaNorEntities())
            {
                var dh = (from s in entity.vw_DilyHodnoty
                          select new DilyHodnotyPocet
                          {
                              DilID = s.DilID,
                              Oznaceni = s.Oznaceni,
                              Nazev = s.Nazev,
                              RabatovaSkupina = s.RabatovaSkupina,
                              Cena = s.Cena,
                              Druh = s.Druh,
                              Mnozstvi = s.Mnozstvi,
                              MernaJednotka = s.MernaJednotka,
                              Hmotnost = s.Hmotnost,
                              DruhNazev = s.DruhNazev,
                              RabatovaSkupinaOznaceni = s.RabatovaSkupinaOznaceni,
                              Rabat = s.Rabat,
                              Oblibeny = (ZakaznikID != null) ? (Boolean)entity.OblibenePolozky.Any(a => a.Dil == s.DilID && a.Zakaznik == ZakaznikID) : false
                          }).OrderBy(o => o.Oznaceni);

               
                // The query runs here, while the context is still open; enumerating it after the
                // using block would fail because the context is disposed.
                lst = dh.ToList();
            }

            return lst;

        }

        /// <summary>
        /// Returns the view entities themselves, sorted by Oznaceni, without the favourite flag.
        /// </summary>
        public List<vw_DilyHodnoty> GetDilyHodnotyListEx()
        {
            List<vw_DilyHodnoty> lst = new List<vw_DilyHodnoty>();
            using (var entity = new SeldaNorEntities())
            {
                lst = entity.vw_DilyHodnoty.OrderBy(d => d.Oznaceni).ToList();
            }

            return lst;
        }


        public List<Guid> GetDilyIDList(Guid VariantaID)
        {
            List<Guid> lst = new List<Guid>();

            using (var entity = new SeldaNorEntities())
            {
                // Distinct collapses a part that is linked to the same variant more than once into
                // one ID.
                lst = entity.Dily2Varianty.Where(dv => dv.Varianta.CompareTo(VariantaID) == 0).Select(d => d.Dil).Distinct().ToList();
            }

            return lst;

        }

        public Dily GetDil(Guid DilID)
        {
            Dily dil = new Dily();
            using (var entity = new SeldaNorEntities())
            {
                // FirstOrDefault yields null when no part has this ID, so the empty Dily created
                // above is discarded and null is returned.
                dil = entity.Dily.Where(d => d.DilID.CompareTo(DilID) == 0).FirstOrDefault<Dily>();
            }

            return dil;
        }

        /// <summary>
        /// Cena and Hmotnost go through NormDecimal and Decimal.Parse, so empty or unparsable text
        /// throws and nothing is saved. Mnozstvi uses TryParse with the current culture and no
        /// normalization; text such as "abc" stores null instead of failing.
        /// </summary>
        public void AddDil(String oznaceni, String nazev, Guid rabatovaSkupina, String cena, Guid druh, String mnozstvi, String mernaJednotka, String hmotnost, Guid JednotkaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                Dily dil = new Dily()
                              {
                                  DilID = Guid.NewGuid(),
                                  Oznaceni = oznaceni,
                                  Nazev = nazev,
                                  RabatovaSkupina = rabatovaSkupina,
                                  Cena = Decimal.Parse(NormDecimal(cena)),
                                  Druh = druh,
                                  Mnozstvi = (Decimal.TryParse(mnozstvi, out decimal out_mnozstvi)) ? out_mnozstvi : (decimal?)null,
                                  MernaJednotka = mernaJednotka,
                                  Hmotnost = Decimal.Parse(NormDecimal(hmotnost)),
                                  Jednotka = JednotkaID
                              };

                entity.Dily.Add(dil);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// An unknown dilID leaves dil null, and the first assignment then throws before anything
        /// is saved. Parsing follows the same rules as AddDil.
        /// </summary>
        public void EditDil(Guid dilID, String oznaceni, String nazev, Guid rabatovaSkupina, String cena, Guid druh, String mnozstvi, String mernaJednotka, String hmotnost, Guid JednotkaID)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                Dily dil = entities.Dily.Where(di => di.DilID.CompareTo(dilID) == 0).FirstOrDefault<Dily>();
                dil.Oznaceni = oznaceni;
                dil.Nazev = nazev;
                dil.RabatovaSkupina = rabatovaSkupina;
                dil.Cena = Decimal.Parse(NormDecimal(cena));
                dil.Druh = druh;
                dil.Mnozstvi = (Decimal.TryParse(mnozstvi, out decimal out_mnozstvi)) ? out_mnozstvi : (decimal?)null;
                dil.MernaJednotka = mernaJednotka;
                dil.Hmotnost = Decimal.Parse(NormDecimal(hmotnost));
                dil.Jednotka = JednotkaID;
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Converts a decimal point or comma to the current culture's decimal separator, so
        /// Decimal.Parse reads it as a fraction. Example: " .5" becomes "0,5" under a comma
        /// culture. An empty or all-blank string throws at cena[0], and a null string throws at Trim.
        /// </summary>
        private String NormDecimal(String cena)
        {
            cena = cena.Trim();
            String sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Every '.' and ',' becomes the culture separator: with separator "." the text "1,5"
            // becomes "1,5" and then "1.5". A string holding both marks ends up with two
            // separators.
            cena = cena.Replace('.', ',').Replace(",", sep);
            // Only a separator in the first position gets the zero; "-.5" keeps its sign first and
            // is left as "-,5" or "-.5".
            if (cena[0] == sep[0]) cena = "0" + cena;
            return cena;

        }

        /// <summary>
        /// True when another part, one with a different DilID, already has this Oznaceni, compared
        /// case-insensitively. Passing the edited part's own ID keeps it from matching itself; an
        /// ID found in no row compares against all parts.
        /// </summary>
        public static Boolean ExistsDilKlic( String Oznaceni, Guid DilID)
        {

            Boolean bx;
            using (var entity = new SeldaNorEntities())
            {
                bx = entity.Dily.Any(d => d.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && d.DilID.CompareTo(DilID) != 0);
            }

            return bx;

        }
        /// <summary>
        /// True if any variant data row exists at all, for any part.
        /// </summary>
        public static Boolean ExistsVariantaDily()
        {
            Boolean ex = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ex = entity.DataVarianty.Any();
            }
            return ex;
        }

        public List<DataVarianty> GetDataForVarianta(Guid variantaID)
        {
            List<DataVarianty> lst = new List<DataVarianty>();

            using (var entity = new SeldaNorEntities())
            {
                // The link IDs are loaded first and Contains on that in-memory list becomes a
                // membership test in the second query; an empty list gives an empty result.
                List<Guid> ld2v = entity.Dily2Varianty.Where(d2v => d2v.Varianta.CompareTo(variantaID) == 0).Select(x => x.Dily2VariantyID).ToList();
                lst = entity.DataVarianty.Where(dv => ld2v.Contains(dv.DilVarianty) == true).ToList();
            }

            return lst;
        }

        public List<Dily2Varianty> GetDilyList (Guid variantaID)
        {
            List<Dily2Varianty> lst = new List<Dily2Varianty>();

            using (var entity = new SeldaNorEntities())
            {
                // Links come back ordered by TimeStmp, oldest first.
                lst = entity.Dily2Varianty.Where(dv => dv.Varianta.CompareTo(variantaID) == 0).OrderBy(dv => dv.TimeStmp).ToList();
            }

            return lst;
        }


        /// <summary>
        /// The old values are found only through the first item's Dil2VariantaID, so every item is
        /// expected to share that link. An empty list changes nothing, and the method returns true
        /// on every path that completes; errors surface as exceptions.
        /// </summary>
        public Boolean UpdateHodnotyVariant(List<HodnotaVariant> hvl)
        {
            Boolean ok = true;

            if (hvl.Count > 0)
            {
                 Guid DilVariantyID = hvl[0].Dil2VariantaID;
                using (var entity = new SeldaNorEntities())
                {
                    // nactu data variantz
                    List<DataVarianty> ldv = entity.DataVarianty.Where(dv => dv.DilVarianty.CompareTo(DilVariantyID) == 0 && dv.HodnotaVlastnosti.CompareTo(Guid.Empty) != 0).ToList();
                    // The value IDs are copied before any deletion so the loop does not depend on
                    // rows it is removing.
                    List<Guid> lorg = ldv.Select(x => x.HodnotaVlastnosti).ToList();
                    foreach (Guid hodID in lorg)
                    {
                        HodnotyVlastnosti hodnota = entity.HodnotyVlastnosti.Where(hv => hv.HodnotaVlastnostiID.CompareTo(hodID) == 0).FirstOrDefault<HodnotyVlastnosti>();
                        entity.HodnotyVlastnosti.Remove(hodnota);
                    }
                    // The first save commits the deletion of the old value rows.
                    entity.SaveChanges();

                    foreach (DataVarianty vd in ldv)
                    {
                        // prirazeni Hodnotu vlastnsoti v datach variantz na empty
                        vd.HodnotaVlastnosti = Guid.Empty;
                        
                    }
                    // Guid.Empty marks a data row as having no value; the initial query skips such
                    // rows, so a later call does not try to delete them.
                    entity.SaveChanges(); 
                    // nahodit data znovu z tebulky hodnoty variant
                    foreach (HodnotaVariant hv in hvl)
                    {
                        HodnotyVlastnosti hod = new HodnotyVlastnosti();
                        hod.HodnotaVlastnostiID = Guid.NewGuid();
                        hod.Hodnota = hv.Hodnota;
                        entity.HodnotyVlastnosti.Add(hod);
                        // Rows cleared above are reused for the same property. This lookup queries
                        // the database, not entities added in this loop, so two items with the
                        // same link and property each create a new data row.
                        DataVarianty dw = entity.DataVarianty.Where(dv => dv.DilVarianty.CompareTo(hv.Dil2VariantaID) == 0 && dv.Vlastnost.CompareTo(hv.VlastnostID) == 0).FirstOrDefault();
                        if (dw == null)
                        {
                            dw = new DataVarianty();
                            dw.DataVariantyID = Guid.NewGuid();
                            dw.DilVarianty = hv.Dil2VariantaID;
                            dw.Vlastnost = hv.VlastnostID;
                            entity.DataVarianty.Add(dw);
                        }
                        dw.HodnotaVlastnosti = hod.HodnotaVlastnostiID;
                    }
                    // One save commits all new value rows, new data rows and the changed
                    // references together.
                    entity.SaveChanges();

                }
            }
            return ok;
        }


        public List<vw_DataVariantyHodnoty> GetHodnotyVarianty(Guid aVariantaID)
        {
            List<vw_DataVariantyHodnoty> lstvrt = new List<vw_DataVariantyHodnoty>();
            using (var entity = new SeldaNorEntities())
            {
                // Returns the view rows for one variant without any ordering.
                lstvrt = entity.vw_DataVariantyHodnoty.Where(d => d.Varianta.CompareTo(aVariantaID) == 0).ToList();
            }
            return lstvrt;
        }

        public static Boolean ExistsTypOtvirky(String Nazev, Guid TypOtvirkyID)
        {
            Boolean ret; 
            using (var entity = new SeldaNorEntities())
            {
                // Guid.Empty means a new record, so any matching code counts; otherwise the record
                // being edited is excluded. Codes compare case-insensitively.
                if (TypOtvirkyID.Equals(Guid.Empty))
                {
                    ret = entity.TypyOtvirky.Any(v => v.Kod.ToLower().Equals(Nazev.ToLower()));
                } else
                {
                ret = entity.TypyOtvirky.Any(v => v.Kod.ToLower().Equals(Nazev.ToLower()) && (!v.TypOtvirkyID.Equals(TypOtvirkyID)));
                }
            }
            return ret;
        }

        /// <summary>
        /// A new ID is generated and the image bytes are stored as given.
        /// </summary>
        public void AddTypOtvirky(String nazev, Byte[] data)
        {
            using (var entity = new SeldaNorEntities())
            {
                TypyOtvirky vrt = new TypyOtvirky();
                vrt.TypOtvirkyID = Guid.NewGuid();
                vrt.Kod = nazev;
                vrt.Obr = data;
                entity.TypyOtvirky.Add(vrt);
                entity.SaveChanges();
            }
        }

        public void EditTypOtvirky(Guid TypOtvirkyID, String Nazev, Byte[] Data)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                TypyOtvirky tot = entities.TypyOtvirky.FirstOrDefault(f => f.TypOtvirkyID.Equals(TypOtvirkyID));
                tot.Kod = Nazev;
                // A null Data keeps the stored image, so renaming does not erase it. An unknown
                // TypOtvirkyID leaves tot null and the rename above throws.
                if (Data != null) tot.Obr = Data;
                entities.SaveChanges();
            }
        }


    }

}
