/*
 * Data-access methods for discount groups and each customer's discount rates, models, shape
 * dimension aliases and the dimension-to-property map. Every method opens its own SeldaNorEntities
 * context in a using block, then queries, changes and saves within it, so no state is kept between
 * calls. The spreadsheet import resolves stored group IDs by name and hands the rows to the
 * customer list import. That import stores new groups through BulkInsert with a zero rate, updates
 * this customer's existing rates, and then adds the customer's link rows. The delete methods do
 * not call the Is…Used checks, so callers run them separately.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        #region RabatoveSkupiny
        public void EditRabatovaSkupina(Guid RabatovaSkupinaID, string Oznaceni, decimal Rabat)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The ID must exist: FirstOrDefault returns null for an unknown ID, and the
                // assignment below then throws NullReferenceException.
                RabatoveSkupiny rs = entity.RabatoveSkupiny.Where(r => r.RabatovaSkupinaID.CompareTo(RabatovaSkupinaID) == 0).FirstOrDefault();
                rs.Oznaceni = Oznaceni;
                rs.Rabat = Rabat;

                entity.SaveChanges();
            }
        }

        public void EditRabatovaSkupinaZakaznik(Guid RabatovaSkupina2ZakaznikID, decimal Rabat)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Changes only the customer-specific rate of one link row; the group's own Rabat
                // stays as it is.
                RabatoveSkupiny2Zakaznici rsz = entity.RabatoveSkupiny2Zakaznici.Where(r => r.RabatovaSkupina2ZakaznikID.CompareTo(RabatovaSkupina2ZakaznikID) == 0).FirstOrDefault();
                rsz.Rabat = Rabat;

                entity.SaveChanges();
            }
        }

        public void AddRabatovaSkupinaZakaznik(Guid zakaznik, Guid rabatID, decimal rabat)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The link row gets a fresh ID here, so calling this twice for the same customer
                // and group stores two link rows.
                RabatoveSkupiny2Zakaznici newrow = new RabatoveSkupiny2Zakaznici() { RabatovaSkupina2ZakaznikID = Guid.NewGuid(), RabatovaSkupina = rabatID, Zakaznik = zakaznik, Rabat = rabat };
                entity.RabatoveSkupiny2Zakaznici.Add(newrow);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Returns true when any row in Dily points at the group; a part whose RabatovaSkupina is
        /// null counts as not pointing at it, and no other table is checked.
        /// </summary>
        public bool IsRabatovaSkupinaUsed(Guid RabatovaSkupinaID)
        {
            bool b = true; //true - pokud je použito, otestuje se pokud není, otestuje se dále

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                //kontrola díly
                b = entity.Dily.Any(d => d.RabatovaSkupina.HasValue ? d.RabatovaSkupina.Value.Equals(RabatovaSkupinaID) : false);
            }

            return b;
        }

        /// <summary>
        /// Removes the group without consulting IsRabatovaSkupinaUsed, so the usage check is left
        /// to the caller.
        /// </summary>
        public void DeleteRabatovaSkupina(Guid RabatovaSkupinaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                RabatoveSkupiny rs = entity.RabatoveSkupiny.Where(r => r.RabatovaSkupinaID.CompareTo(RabatovaSkupinaID) == 0).FirstOrDefault();
                entity.RabatoveSkupiny.Remove(rs);

                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Matches imported groups to stored ones by Oznaceni, not by ID. For example, with A and B
        /// stored and A(5), C(3) imported, A's Rabat becomes 5 and C is added as a new row.
        /// </summary>
        public void ImportRabatoveSkupiny(List<RabatoveSkupiny> rslist)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Distinct removes duplicates, so a name occurring twice in rslist is updated
                // once, from its first entry.
                List<string> nlist = rslist.Select(ds => ds.Oznaceni).ToList();
                // Only names that are both in the import and already stored end up here, so the
                // rows are split into edit and add lists by name alone.
                List<string> elist = entity.RabatoveSkupiny.Select(s => s.Oznaceni).Where(s => nlist.Contains(s)).Distinct().ToList();

                List<RabatoveSkupiny> addlist = rslist.Where(d => elist.Contains(d.Oznaceni) == false).ToList();
                List<RabatoveSkupiny> editlist = rslist.Where(d => elist.Contains(d.Oznaceni) == true).ToList();

                // Each stored name updates only the first stored row carrying that name.
                elist.ForEach(s =>
                {
                    RabatoveSkupiny update = entity.RabatoveSkupiny.Where(d => d.Oznaceni.Equals(s)).FirstOrDefault();
                    RabatoveSkupiny replace = editlist.Where(d => d.Oznaceni.Equals(s)).FirstOrDefault();

                    update.Oznaceni = replace.Oznaceni;
                    update.Rabat = replace.Rabat;
                });

                // The tracked updates are committed before BulkInsert, which takes a connection
                // string rather than this context.
                entity.SaveChanges();

                if (addlist.Count > 0)
                {
                    BulkInsert(GetConnectionString(), "RabatoveSkupiny", addlist);
                }
            }
        }
        
        /// <summary>
        /// Steps run in order: new groups are stored globally with a zero rate, this customer's
        /// existing link rates are updated, then link rows are added, either for every imported
        /// group or only for the new ones.
        /// </summary>
        public void ImportRabatoveSkupiny(List<RabatoveSkupiny> rslist, Guid ZakaznikID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // rabaty skupin projektu
                List<string> nlist = rslist.Select(ds => ds.Oznaceni).ToList();
                // elist is computed once before anything is inserted, so later checks against it
                // still treat the groups added below as new.
                List<string> elist = entity.RabatoveSkupiny.Select(s => s.Oznaceni).Where(s => nlist.Contains(s)).Distinct().ToList();
                // nově přidané rabaty projektu
                List<RabatoveSkupiny> addlist = rslist.Where(d => elist.Contains(d.Oznaceni) == false).ToList();
                // uložené rabaty projektu
                List<RabatoveSkupiny> editlist = rslist.Where(d => elist.Contains(d.Oznaceni) == true).ToList();

                // rsadd holds copies of addlist, so zeroing Rabat below leaves the imported rate
                // for the link rows built afterwards.
                List<RabatoveSkupiny> rsadd = addlist.Select(r => new RabatoveSkupiny { RabatovaSkupinaID = r.RabatovaSkupinaID, Oznaceni = r.Oznaceni, Rabat = r.Rabat }).ToList();

                string connectionstring = GetConnectionString();

                // New groups must be in RabatoveSkupiny before the link rows that point at them
                // are inserted further down.
                if (addlist.Count > 0)
                {
                    rsadd.ForEach(r =>
                        {
                            r.Rabat = 0.0m;
                        });

                    // hromadné vkládání rabatových skupin, je nutné pro spojení se zákazníkem
                    BulkInsert(connectionstring, "RabatoveSkupiny", rsadd);

                    List<RabatoveSkupiny2Zakaznici> rszlist = new List<RabatoveSkupiny2Zakaznici>(addlist.Count);
                    addlist.ForEach(r =>
                    {
                        RabatoveSkupiny2Zakaznici row = new RabatoveSkupiny2Zakaznici() { RabatovaSkupina2ZakaznikID = Guid.NewGuid(), Rabat = r.Rabat, RabatovaSkupina = r.RabatovaSkupinaID, Zakaznik = ZakaznikID };
                        rszlist.Add(row);
                    });
                }

                if (editlist.Count > 0)
                {
                    editlist.ForEach(r =>
                        {
                            Guid rabatid = r.RabatovaSkupinaID;
                        });

                    // Rates are matched by RabatovaSkupinaID here, so the imported rows must carry
                    // the stored IDs of existing groups.
                    List<Guid> idlist = editlist.Select(ds => ds.RabatovaSkupinaID).ToList();
                    List<Guid> edlist = entity.RabatoveSkupiny2Zakaznici.Select(s => s.RabatovaSkupina).Where(s => idlist.Contains(s)).Distinct().ToList();
                    // Only link rows of this customer are updated; groups that have link rows only
                    // for other customers add nothing to rowlist.
                    List<RabatoveSkupiny2Zakaznici> rowlist = entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(ZakaznikID) && edlist.Contains(w.RabatovaSkupina) == true).ToList();
                    if (rowlist.Count() > 0)
                    {
                        // Each link row takes the rate of the first imported row with the same
                        // group ID.
                        rowlist.ForEach(row => row.Rabat = rslist.Where(r => r.RabatovaSkupinaID.Equals(row.RabatovaSkupina)).FirstOrDefault().Rabat);
                    }

                    entity.SaveChanges();
                }

                // pokud není nic v tabulce pro zákazníka, tak hromadné vkládání  všech skupin
                if (entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(ZakaznikID)).Count() <= 0)
                {
                    // This branch runs when the customer has no link rows even after the updates
                    // above, such as on a first import, and links every imported group, new or
                    // existing, at its imported rate.
                    List<RabatoveSkupiny2Zakaznici> ilist = new List<RabatoveSkupiny2Zakaznici>(rslist.Count);
                    rslist.ForEach(s =>
                    {
                        RabatoveSkupiny2Zakaznici row = new RabatoveSkupiny2Zakaznici() { RabatovaSkupina2ZakaznikID = Guid.NewGuid(), Rabat = s.Rabat, RabatovaSkupina = s.RabatovaSkupinaID, Zakaznik = ZakaznikID };
                        ilist.Add(row);
                    });

                    BulkInsert(connectionstring, "RabatoveSkupiny2Zakaznici", ilist);
                }
                else
                {
                    // Uses the same elist as the add list, so this holds exactly the groups that
                    // were new before this call and were just bulk inserted.
                    List<RabatoveSkupiny> saveadd = rslist.Where(d => elist.Contains(d.Oznaceni) == false).ToList();

                    // skupiny nejsou přiřazeny zákazníkovi, ale mohou být v databázi
                    if (saveadd.Count > 0)
                    {
                        List<string> olist = saveadd.Select(s => s.Oznaceni).ToList();

                        // Looks the new groups up by name in the database to get the IDs under
                        // which they were stored.
                        List<RabatoveSkupiny> sadd = entity.RabatoveSkupiny.Where(w => olist.Contains(w.Oznaceni) == true).ToList();
                        // ToDictionary needs each matched Oznaceni to be unique, and a duplicate
                        // stored name throws ArgumentException.
                        Dictionary<string, Guid> pd = sadd.Select(s => new { Oznaceni = s.Oznaceni, RabatovaSkupinaID = s.RabatovaSkupinaID }).ToDictionary(p => p.Oznaceni, p => p.RabatovaSkupinaID);

                        // pd[s.Oznaceni] depends on the earlier BulkInsert having stored every new
                        // name, or the indexer throws KeyNotFoundException. Existing groups with
                        // no link for this customer get no row here.
                        List<RabatoveSkupiny2Zakaznici> inslist = new List<RabatoveSkupiny2Zakaznici>(saveadd.Select(s => new RabatoveSkupiny2Zakaznici { RabatovaSkupina2ZakaznikID = Guid.NewGuid(), Zakaznik = ZakaznikID, RabatovaSkupina = pd[s.Oznaceni], Rabat = s.Rabat }));

                        BulkInsert(connectionstring, "RabatoveSkupiny2Zakaznici", inslist);
                    }
                }
            }
        }

        /// <summary>
        /// Discount groups of the customer from a spreadsheet: columns Označení, Rabat. Known groups
        /// keep their stored ID, as the list import matches them by it.
        /// </summary>
        public void ImportRabatoveSkupiny(string file, Guid ZakaznikID)
        {
            Dictionary<string, Guid> ids;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Loads every group and groups them by name before building the dictionary, so
                // duplicate stored names resolve to the first row's ID instead of making
                // ToDictionary throw.
                ids = entity.RabatoveSkupiny.ToList().GroupBy(g => g.Oznaceni).ToDictionary(k => k.Key, v => v.First().RabatovaSkupinaID);
            }
            List<RabatoveSkupiny> rslist = new List<RabatoveSkupiny>();
            foreach (object[] r in ReadImportRows(file))
            {
                // Each row needs the name at index 0 and the rate at index 1; the name is trimmed
                // so that padded cells still match stored names.
                string oznaceni = r[0].ToString().Trim();
                // Names not yet stored get a new ID here, which the list import then uses for the
                // new group and its link row. Convert.ToDecimal parses string cells with the
                // current culture.
                rslist.Add(new RabatoveSkupiny { RabatovaSkupinaID = ids.ContainsKey(oznaceni) ? ids[oznaceni] : Guid.NewGuid(), Oznaceni = oznaceni, Rabat = Convert.ToDecimal(r[1]) });
            }
            ImportRabatoveSkupiny(rslist, ZakaznikID);
        }

        public List<RabatoveSkupiny> GetRabatoveSkupinyNotUsedList(Guid zakaznik)
        {
            List<RabatoveSkupiny> list = new List<RabatoveSkupiny>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns the groups that have no link row for this customer, sorted by Oznaceni,
                // for example the groups still available to assign to them.
                list = entity.RabatoveSkupiny.Where(w => entity.RabatoveSkupiny2Zakaznici.Where(w1 => w1.Zakaznik.Equals(zakaznik)).Select(s => s.RabatovaSkupina).ToList().Contains(w.RabatovaSkupinaID) == false)
                                                .OrderBy(o => o.Oznaceni).ToList();
            }

            return list;
        }

        #endregion

        #region modely

        /// <summary>
        /// načte seznam modelů
        /// </summary>
        public List<Modely> GetModelyList()
        {
            List<Modely> list = new List<Modely>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                list = entity.Modely.OrderBy(m => m.Nazev).ToList();
            }

            return list;
        }

        public static bool ExistsModelNazev(string Nazev)
        {
            bool b;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Both sides are lower-cased, so names differing only in letter case count as the
                // same model.
                b = entity.Modely.Any(d => d.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }

            return b;
        }

        public void AddModel(string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Modely newmodel = new Modely();
                newmodel.ModelID = Guid.NewGuid();
                newmodel.Nazev = Nazev;

                entity.Modely.Add(newmodel);

                entity.SaveChanges();
            }
        }

        public void EditVarianta(Guid ModelID, string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Renames the model with the given ModelID; an unknown ID makes FirstOrDefault
                // return null and the assignment throw.
                entity.Modely.Where(w => w.ModelID.Equals(ModelID)).FirstOrDefault().Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// A model counts as used only when some Sestavy row has it as its Model.
        /// </summary>
        public bool IsModelUsed(Guid ModelID)
        {
            bool b = true; //true - pokud je použito, otestuje se pokud není, otestuje se dále

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                //kontrola sestavy
                b = entity.Sestavy.Any(a => a.Model.Equals(ModelID));
            }

            return b;
        }

        /// <summary>
        /// Removes the model without consulting IsModelUsed.
        /// </summary>
        public void DeleteModel(Guid ModelID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Modely model = entity.Modely.Where(w => w.ModelID.Equals(ModelID)).FirstOrDefault();
                entity.Modely.Remove(model);

                entity.SaveChanges();
            }
        }
        #endregion

        #region TvarAliasy

        public void EditTvarAliasy(int index, List<SeldaNor.DataEng.Rozmer> list)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // index selects the alias row by InternalDataID; if no row matches, nothing is
                // changed or saved.
                TvaryAliasy tvaryaliasy = entity.TvaryAliasy.Where(t => t.InternalDataID == index).FirstOrDefault();
                if (tvaryaliasy != null)
                {
                    // List positions 0 to 7 map to R1alias to R8alias, and entries past the eighth
                    // are ignored. A list of three sets R1alias to R3alias and leaves R4alias to
                    // R8alias as they are.
                    for (int j = 0; j < list.Count; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                tvaryaliasy.R1alias = list[j].Alias;
                                break;
                            case 1:
                                tvaryaliasy.R2alias = list[j].Alias;
                                break;
                            case 2:
                                tvaryaliasy.R3alias = list[j].Alias;
                                break;
                            case 3:
                                tvaryaliasy.R4alias = list[j].Alias;
                                break;
                            case 4:
                                tvaryaliasy.R5alias = list[j].Alias;
                                break;
                            case 5:
                                tvaryaliasy.R6alias = list[j].Alias;
                                break;
                            case 6:
                                tvaryaliasy.R7alias = list[j].Alias;
                                break;
                            case 7:
                                tvaryaliasy.R8alias = list[j].Alias;
                                break;
                        }

                    }

                    entity.SaveChanges();
                }
            }
        }

        public List<SeldaNor.DataEng.Tvar> GetTvarAliasy(List<SeldaNor.DataEng.Tvar> list)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // All alias rows are loaded once, so the loop below searches in memory instead of
                // querying for each shape.
                List<TvaryAliasy> tvarykatalog = entity.TvaryAliasy.ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    // A shape's position in the list is its key: the shape at index i takes the
                    // row whose InternalDataID is i, and shapes without a row keep their ID and
                    // aliases.
                    TvaryAliasy tvar = tvarykatalog.Where(t => t.InternalDataID == i).FirstOrDefault();
                    if (tvar != null)
                    {
                        list[i].ID = tvar.TvarID;

                        // Only the first eight dimensions get aliases; the passed list itself is
                        // changed and returned.
                        for (int j = 0; j < list[i].Rozmery.Count; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    list[i].Rozmery[j].Alias = tvar.R1alias;
                                    break;
                                case 1:
                                    list[i].Rozmery[j].Alias = tvar.R2alias;
                                    break;
                                case 2:
                                    list[i].Rozmery[j].Alias = tvar.R3alias;
                                    break;
                                case 3:
                                    list[i].Rozmery[j].Alias = tvar.R4alias;
                                    break;
                                case 4:
                                    list[i].Rozmery[j].Alias = tvar.R5alias;
                                    break;
                                case 5:
                                    list[i].Rozmery[j].Alias = tvar.R6alias;
                                    break;
                                case 6:
                                    list[i].Rozmery[j].Alias = tvar.R7alias;
                                    break;
                                case 7:
                                    list[i].Rozmery[j].Alias = tvar.R8alias;
                                    break;
                            }

                        }

                    }
                }
            }


            return list;

        }


        #endregion


        #region MapaRozmeryVlastnosti

        public List<MapaRozmeryVlastnosti> GetMapaRozmeryVlastnosti(Guid PodskupinaSkupinyID)
        {
            List<MapaRozmeryVlastnosti> list;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns the map rows for one group subgroup, ordered by Rozmer.
                list = entity.MapaRozmeryVlastnosti.Where(mrv => mrv.PodskupinaSkupiny.CompareTo(PodskupinaSkupinyID) == 0).OrderBy(m => m.Rozmer).ToList();
            }

            return list;
        }

        #endregion

    }
}
