/*
 * Every method here opens its own SeldaNorEntities context, reads or changes rows through it, and
 * disposes it before returning, so no tracked entity outlives a call. GetNettoCena prices a part
 * for a customer: a stored net price is returned if one exists, otherwise the part's list price is
 * scaled by a percentage from the customer's discount group or the part's own rabat. The remaining
 * methods link parts, variants, subgroups and groups and replace stored property values. Some work
 * goes through other members of the class, such as GetDil, AddDilSumareZakazky, BulkInsert and
 * GetConnectionString.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq.Expressions;


namespace SelbeVan
{
    /// <summary>
    /// Jadro pro KovoRT.
    /// </summary>
    public partial class SelbeVanine : IDisposable
    {
        #region Utility methods

        /// <summary>
        /// Loads the part through GetDil and, if the customer has no row in NettoCeny for that part
        /// designation, computes the price from the part's list price and a percentage. Example:
        /// Cena 200 with percentage -10 gives 200 * (1 + -10/100) = 180, while +10 gives 220.
        /// </summary>
        public decimal GetNettoCena(Guid DilID, Guid ZakaznikID)
        {
            decimal houxev = 0.0M;
            using (var oCTX = new SeldaNorEntities())
            {
                var dil = this.GetDil(DilID);

                var zrf = oCTX.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(ZakaznikID));

                // Maps each discount group designation the customer belongs to onto that
                // customer's rabat. Distinct drops only identical designation and rabat pairs, so
                // one designation with two different rabat values makes ToDictionary throw.
                Dictionary<string, decimal> dzrf = zrf.Select(s => new { RabatOznaceni = s.RabatoveSkupiny.Oznaceni, nkg = s.Rabat }).Distinct().ToDictionary(dix => dix.RabatOznaceni, dix => dix.nkg);
                // Only the stored designation is trimmed before comparison; dil.Oznaceni is
                // compared as returned by GetDil. If several net price rows match, FirstOrDefault
                // takes whichever the database returns first.
                var nettocena = oCTX.NettoCeny.Where(w => w.Zakaznik.Equals(ZakaznikID) && w.OznaceniDilu.Trim().Equals(dil.Oznaceni)).FirstOrDefault();
                if (nettocena == null)
                {
                    decimal hodnotabzdroje = 0.0M;
                    var dilhodnoty = oCTX.vw_DilyHodnoty.Where(w => w.DilID.Equals(dil.DilID)).FirstOrDefault();

                    // The percentage is chosen in this order: the customer's rabat for the part's
                    // discount group, then the part's own Rabat from the view, then 0, which
                    // leaves the list price unchanged.
                    hodnotabzdroje = dzrf.Keys.Any(a => a.Equals(dilhodnoty.RabatovaSkupinaOznaceni)) ? dzrf[dilhodnoty.RabatovaSkupinaOznaceni] : dilhodnoty.Rabat.HasValue ? dilhodnoty.Rabat.Value : 0.0M;

                    houxev = dil.Cena * (1.0M + (hodnotabzdroje / 100.0M));
                }
                else
                {
                    houxev = nettocena.Cena;
                }
            }//using
            return houxev;
        }

        /// <summary>
        /// Works like the other overload, but the group-to-rabat map comes from the caller and is
        /// not read from RabatoveSkupiny2Zakaznici, so only the keys and values of ZRabat decide
        /// the group percentage.
        /// </summary>
        public decimal GetNettoCena(Guid DilID, Guid ZakaznikID, Dictionary<string, decimal> ZRabat)
        {
            var dil = default(Dily);
            decimal houxev = 0.0M;
            using (var oCTX = new SeldaNorEntities())
            {
                dil = this.GetDil(DilID);

                var nettocena = oCTX.NettoCeny.Where(w => w.Zakaznik.Equals(ZakaznikID) && w.OznaceniDilu.Trim().Equals(dil.Oznaceni)).FirstOrDefault();
                if (nettocena == null)
                {
                    decimal hodnotabzdroje = 0.0M;
                    var dilhodnoty = oCTX.vw_DilyHodnoty.Where(w => w.DilID.Equals(dil.DilID)).FirstOrDefault();

                    // The same fallback order applies: the ZRabat entry for the part's group, then
                    // the part's Rabat, then 0.
                    hodnotabzdroje = ZRabat.Keys.Any(a => a.Equals(dilhodnoty.RabatovaSkupinaOznaceni)) ? ZRabat[dilhodnoty.RabatovaSkupinaOznaceni] : dilhodnoty.Rabat.HasValue ? dilhodnoty.Rabat.Value : 0.0M;

                    houxev = dil.Cena * (1.0M + (hodnotabzdroje / 100.0M));
                }
                else
                {
                    houxev = nettocena.Cena;
                }
            }//using
            return houxev;
        }
        /// <summary>
        /// Přidá díly sady do sumáře zakázky a přepočítá cenu zakázky
        /// </summary>
        /// <param name="ZakazkaID"></param>
        /// <param name="SadaDiluID"></param>
        public void AddSadaDilu(Guid ZakazkaID, Guid SadaDiluID)
        {
            using (var entity = new SeldaNorEntities())
            {
                // Each row of the set names a part and a count. All of them go to
                // AddDilSumareZakazky together with this same context, so their changes are saved
                // by the SaveChanges call below.
                var tmpshit = entity.Dily2SadyDilu.Where(w => w.SadaDilu.Equals(SadaDiluID)).ToList();
                tmpshit.ForEach(dil =>
                {
                    AddDilSumareZakazky(ZakazkaID, dil.Dil, dil.Pocet, entity);
                    return;
                });

                // The saved changes must reach the database first, because the Sum that follows
                // runs as a database query and would not see rows that are only tracked.
                entity.SaveChanges();
                decimal tmp = entity.SumarDiluZakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).Sum(s => s.CenaCelkem);
                // The order's price is overwritten with the total of CenaCelkem over all its
                // summary rows, not only the rows just added.
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(ZakazkaID)).Cena = tmp;
                entity.SaveChanges();
            }
        }
        /// <summary>
        /// Přiřadí díl k variantě a vytvoří data pro vlastnosti varianty
        /// </summary>
        /// <param name="DilID"></param>
        /// <param name="VariantaID"></param>
        public void AddDil2Varianta(Guid DilID, Guid VariantaID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                Guid dil2varID = Guid.Empty;
                // The variant's property list is read before the new link is created. Each
                // property gets one empty DataVarianty row for the new part link.
                var vlastnosti = oCTX.Vlastnosti2Varianty.Where(v => v.Varianta.CompareTo(VariantaID) == 0).ToList();

                Dily2Varianty d2V = new Dily2Varianty();
                dil2varID = d2V.Dily2VariantyID = Guid.NewGuid();
                d2V.Dil = DilID;
                d2V.Varianta = VariantaID;
                d2V.TimeStmp = DateTime.Now;
                // A new link starts with quantity 1; UpdateDilyVariantMnozstvi can change it
                // later.
                d2V.Mnozstvi = 1;
                oCTX.Dily2Varianty.Add(d2V);
                // The link row is saved before BulkInsert runs. BulkInsert receives a connection
                // string rather than this context, so the DataVarianty rows that carry dil2varID
                // would not see an unsaved link.
                oCTX.SaveChanges();
                List<DataVarianty> listVyplnDilyVar = new List<DataVarianty>(vlastnosti.Count);
                foreach (var vlastnost in vlastnosti)
                {
                    DataVarianty dvTemp = new DataVarianty();
                    dvTemp.DataVariantyID = Guid.NewGuid();
                    dvTemp.DilVarianty = dil2varID;
                    dvTemp.Vlastnost = vlastnost.Vlastnost;
                    listVyplnDilyVar.Add(dvTemp);
                }//foreach
                BulkInsert(GetConnectionString(), "DataVarianty", listVyplnDilyVar);
            }//using
        }
        /// <summary>
        /// Vrací seznam variant, které nejsou přiřazeny do vybrané podskupiny
        /// </summary>
        /// <param name="PodskupinaID">Podskupina, pro kterou nemají být varianty v seznamu </param>
        /// <returns></returns>
        public List<Varianty> GetVariantyNotAssignedList(Guid PodskupinaID)
        {
            List<Varianty> vh = new List<Varianty>();
            using (var oCTX = new SeldaNorEntities())
            {

                // This collects the IDs of variants already assigned to the subgroup. The Contains
                // call below becomes a database-side exclusion, and the remaining variants are
                // returned ordered by Klic.
                var varianty = oCTX.VariantyPodskupinySkupin.Where(vps => vps.PodskupinaSkupinID.CompareTo(PodskupinaID) == 0).Select(v => v.Varianta).Distinct().ToList();
                vh = oCTX.Varianty.Where(v => !varianty.Contains(v.VariantaID)).OrderBy(v => v.Klic).ToList();
            }//using
            return vh;
        }
        /// <summary>
        /// Přiřadí variantu k podskupině
        /// </summary>
        /// <param name="VariantaID"></param>
        /// <param name="PodskupinaSkupinyID"></param>
        /// <param name="Aktivni"></param>
        /// <param name="ZakaznikID"></param>
        public void AddVarianta2Podskupina(Guid VariantaID, Guid PodskupinaSkupinyID, bool Aktivni, Guid ZakaznikID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                // No existing link is checked, so each call adds a new row with a new ID.
                VariantyPodskupinySkupin vh = new VariantyPodskupinySkupin();
                vh.VariantyPodskupinySkupinID = Guid.NewGuid();
                vh.Varianta = VariantaID;
                vh.PodskupinaSkupinID = PodskupinaSkupinyID;
                vh.Aktivni = Aktivni;
                vh.Zakaznik = ZakaznikID;
                oCTX.VariantyPodskupinySkupin.Add(vh);
                oCTX.SaveChanges();
            }
        }

        public void EditVarianta2Podskupina(Guid VariantaPodskupinySkupinID, bool Aktivni, Guid ZakaznikID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                // Finds the assignment by its own ID and overwrites only the active flag and the
                // customer.
                var vh = oCTX.VariantyPodskupinySkupin.Where(vpp => vpp.VariantyPodskupinySkupinID.CompareTo(VariantaPodskupinySkupinID) == 0).FirstOrDefault();
                vh.Aktivni = Aktivni;
                vh.Zakaznik = ZakaznikID;
                oCTX.SaveChanges();
            }
        }
        /// <summary>
        /// Vrací seznam podskupin, které nejsou přiřazeny do vybrané skupiny
        /// </summary>
        /// <param name="SkupinaID">Skupina, pro kterou nemají být podskupiny v seznamu </param>
        /// <returns></returns>
        [Obsolete]
        public List<Podskupiny> GetPodskupinyNotAssignedList(Guid SkupinaID)
        {
            List<Podskupiny> vh = new List<Podskupiny>();
            using (var oCTX = new SeldaNorEntities())
            {

                // Subgroups already in the group are taken from the view vw_DataSkupinyHodnoty,
                // and every other subgroup is returned, in no set order.
                var podskupiny = oCTX.vw_DataSkupinyHodnoty.Where(sv => sv.Skupina.CompareTo(SkupinaID) == 0).Select(p => p.Podskupina).Distinct().ToList();
                vh = oCTX.Podskupiny.Where(p => !podskupiny.Contains(p.PodskupinaID)).ToList();
            }//using
            return vh;
        }
        /// <summary>
        /// Přiřadí podskupinu do skupiny
        /// </summary>
        /// <param name="PodskupinaID"></param>
        /// <param name="SkupinaID"></param>
        public void AddPodskupina2Skupina(Guid PodskupinaID, Guid SkupinaID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                PodskupinySkupin ps = new PodskupinySkupin();
                ps.PodskupinySkupinID = Guid.NewGuid();
                ps.Podskupina = PodskupinaID;
                ps.Skupina = SkupinaID;
                ps.TimeStmp = DateTime.Now;
                ps.Poznamka = string.Empty;
                oCTX.PodskupinySkupin.Add(ps);
                oCTX.SaveChanges();
            }
        }
        public void DeletePodskupinaSkupiny(Guid SkupinaID, Guid PodskupinaSkupinyID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                // The subgroup-to-group link is found by its own ID only. Its variant assignments,
                // dimension map rows and property links are marked for removal before the link
                // itself, and one SaveChanges then writes all the deletions.
                var ps = oCTX.PodskupinySkupin.Where(psx => psx.PodskupinySkupinID.CompareTo(PodskupinaSkupinyID) == 0).FirstOrDefault();
                List<VariantyPodskupinySkupin> lvps = ps.VariantyPodskupinySkupin.ToList();
                oCTX.VariantyPodskupinySkupin.RemoveRange(lvps);
                List<MapaRozmeryVlastnosti> lmrv = ps.MapaRozmeryVlastnosti.ToList();
                oCTX.MapaRozmeryVlastnosti.RemoveRange(lmrv);
                List<Vlastnosti2PodskupinySkupin> lvps2 = oCTX.Vlastnosti2PodskupinySkupin.Where(w => w.PodskupinaSkupiny.Equals(ps.PodskupinySkupinID)).ToList();
                oCTX.Vlastnosti2PodskupinySkupin.RemoveRange(lvps2);
                oCTX.PodskupinySkupin.Remove(ps);
                oCTX.SaveChanges();
            }//using
        }

        /// <summary>
        /// Vrátí seznam Skupin, do kterých je přiřazena podskupina (hledání vlastností podle podskupiny)
        /// </summary>
        /// <param name="podskupinaID"></param>
        /// <returns></returns>
        public List<Skupiny> GetPodskupinySkupinList(Guid podskupinaID)
        {
            List<Skupiny> vh = new List<Skupiny>();
            using (var oCTX = new SeldaNorEntities())
            {
                // Returns the Skupiny navigation entity of each link that holds the subgroup, one
                // entry per link.
                vh = oCTX.PodskupinySkupin.Where(w => w.Podskupina.Equals(podskupinaID)).Select(s => s.Skupiny).ToList();
            }//using

            return vh;
        }

        public List<vw_DataPropPodskupinySkupinyHodnoty> GetPropDataPodskupinySkupiny(Guid PodskupinaSKupinyID)
        {

            List<vw_DataPropPodskupinySkupinyHodnoty> vh = new List<vw_DataPropPodskupinySkupinyHodnoty>();
            using (var oCTX = new SeldaNorEntities())
            {
                vh = oCTX.vw_DataPropPodskupinySkupinyHodnoty.Where(d => d.PodskupinaSkupiny.CompareTo(PodskupinaSKupinyID) == 0).ToList();
            }
            return vh;
        }
        public List<vw_DataPropVariantyHodnoty> GetPropDataVarianty(Guid VariantaID)
        {

            List<vw_DataPropVariantyHodnoty> vh = new List<vw_DataPropVariantyHodnoty>();
            using (var oCTX = new SeldaNorEntities())
            {
                vh = oCTX.vw_DataPropVariantyHodnoty.Where(v => v.Varianta.CompareTo(VariantaID) == 0).ToList();
            }
            return vh;
        }

        /// <summary>
        /// Replaces all property values of one variant. The variant ID is taken from the first item
        /// only, and an empty list changes nothing. The method returns true in every case shown.
        /// </summary>
        public bool UpdateHodnotyPropVariant(List<HodnotaVariant> hvl)
        {
            bool succList = true;
            if (hvl.Count > 0)
            {
                Guid VariantaID = hvl[0].VariantaID;
                using (var oCTX = new SeldaNorEntities())
                {
                    // Only links that already point at a value are taken; Guid.Empty marks a link
                    // with no value.
                    var dataVarianty = oCTX.Vlastnosti2Varianty.Where(vv => vv.Varianta.CompareTo(VariantaID) == 0 && vv.HodnotaVlastnosti.CompareTo(Guid.Empty) != 0).ToList();
                    foreach (Guid vlast in dataVarianty.Select(x => x.HodnotaVlastnosti).ToList())
                    {
                        var hod = oCTX.HodnotyVlastnosti.Where(hv => hv.HodnotaVlastnostiID.CompareTo(vlast) == 0).FirstOrDefault();
                        if (hod != null)
                        {
                            oCTX.HodnotyVlastnosti.Remove(hod);
                        }
                    }
                    // Old value rows are deleted and saved first. The links are then cleared to
                    // Guid.Empty and saved before any new values are written.
                    oCTX.SaveChanges();
                    foreach (var zaznam in dataVarianty)
                    {
                        zaznam.HodnotaVlastnosti = System.Guid.Empty;
                    }
                    oCTX.SaveChanges();
                    foreach (HodnotaVariant hodVariant in hvl)
                    {
                        HodnotyVlastnosti hv = new HodnotyVlastnosti();
                        hv.HodnotaVlastnostiID = Guid.NewGuid();
                        hv.Hodnota = hodVariant.Hodnota;
                        oCTX.HodnotyVlastnosti.Add(hv);
                        // Each item's own VariantaID and VlastnostID pick the link to update, so
                        // each item needs an existing link for that pair in Vlastnosti2Varianty.
                        oCTX.Vlastnosti2Varianty.Where(dv => dv.Varianta.CompareTo(hodVariant.VariantaID) == 0 && dv.Vlastnost.CompareTo(hodVariant.VlastnostID) == 0).FirstOrDefault().HodnotaVlastnosti = hv.HodnotaVlastnostiID;
                    }
                    oCTX.SaveChanges();
                }//using
            }
            return succList;
        }

        /// <summary>
        /// Does the same replacement as UpdateHodnotyPropVariant for the property links of one
        /// subgroup-to-group link, identified by the first item's PodskupinaSkupinyID.
        /// </summary>
        public bool UpdateHodnotyPropPodskupinSkupin(List<HodnotaPodskupinySkupin> hps)
        {
            bool succList = true;
            if (hps.Count > 0)
            {
                Guid PodskupinaSkupinyID = hps[0].PodskupinaSkupinyID;
                using (var oCTX = new SeldaNorEntities())
                {
                    var dataVarianty = oCTX.Vlastnosti2PodskupinySkupin.Where(vv => vv.PodskupinaSkupiny.CompareTo(PodskupinaSkupinyID) == 0 && vv.HodnotaVlastnosti.CompareTo(Guid.Empty) != 0).ToList();
                    foreach (Guid vlast in dataVarianty.Select(x => x.HodnotaVlastnosti).ToList())
                    {
                        var hod = oCTX.HodnotyVlastnosti.Where(hv => hv.HodnotaVlastnostiID.CompareTo(vlast) == 0).FirstOrDefault();
                        oCTX.HodnotyVlastnosti.Remove(hod);
                    }
                    oCTX.SaveChanges();
                    foreach (var zaznam in dataVarianty)
                    {
                        zaznam.HodnotaVlastnosti = System.Guid.Empty;
                    }
                    oCTX.SaveChanges();
                    foreach (HodnotaPodskupinySkupin hodVariant in hps)
                    {
                        HodnotyVlastnosti hv = new HodnotyVlastnosti();
                        hv.HodnotaVlastnostiID = Guid.NewGuid();
                        hv.Hodnota = hodVariant.Hodnota;
                        oCTX.HodnotyVlastnosti.Add(hv);
                        // Here the item's Vlastnost2PodskupinaSkupinyID is compared with the
                        // PodskupinaSkupiny column, together with the item's VlastnostID, to find
                        // the link that receives the new value ID.
                        oCTX.Vlastnosti2PodskupinySkupin.Where(dv => dv.PodskupinaSkupiny.CompareTo(hodVariant.Vlastnost2PodskupinaSkupinyID) == 0 && dv.Vlastnost.CompareTo(hodVariant.VlastnostID) == 0).FirstOrDefault().HodnotaVlastnosti = hv.HodnotaVlastnostiID;
                    }
                    oCTX.SaveChanges();
                }//using
            }
            return succList;
        }

        public void UpdateDilyVariantMnozstvi(List<GuidDecimal> gil)
        {
            // Each pair holds a Dily2Varianty link ID in ID and a new quantity in Value. Every
            // quantity is written in the single SaveChanges call at the end.
            int recordcount = gil.Count;
            using (var entity = new SeldaNorEntities())
            {

                for (int i = 0; i < recordcount; i++)
                {
                    Guid id = gil[i].ID;
                    var dvar = entity.Dily2Varianty.Where(dv => dv.Dily2VariantyID.CompareTo(id) == 0).FirstOrDefault();
                    dvar.Mnozstvi = gil[i].Value;
                }
                entity.SaveChanges();
            }
        }
        /// <summary>
        /// Vrací zda je požadovaný díl REFERENCED už jako nějaká Varianta
        /// </summary>
        /// <param name="DilID"></param>
        /// <returns></returns>
        public bool IsDilUsed(Guid DilID)
        {
            // The initial true is always overwritten by the query result. The result is true when
            // any variant link refers to the part.
            bool houx = true;
            using (var entity = new SeldaNorEntities())
            {
                houx = entity.Dily2Varianty.Any(d2v => d2v.Dil.CompareTo(DilID) == 0);
            }
            return houx;
        }
        public void DeleteDil(Guid DilID)
        {
            using (var entity = new SeldaNorEntities())
            {
                // Removes only the Dily row itself; link rows in other tables are left as they
                // are.
                var dil = entity.Dily.Where(d => d.DilID.CompareTo(DilID) == 0).FirstOrDefault();
                entity.Dily.Remove(dil);
                entity.SaveChanges();
            }
        }
        public void DeleteDilVarianty(Guid Dil2VariantyID)
        {
            using (var entity = new SeldaNorEntities())
            {
                // The DataVarianty rows of the link are deleted and saved first, and the link row
                // is removed afterwards, so no saved DataVarianty row is left pointing at a
                // deleted link.
                List<DataVarianty> listdtemp = entity.DataVarianty.Where(dv => dv.DilVarianty.Equals(Dil2VariantyID)).ToList();
                listdtemp.ForEach(x => { entity.DataVarianty.Remove(x); });
                entity.SaveChanges();
                var tmpShit = entity.Dily2Varianty.Where(d => d.Dily2VariantyID.Equals(Dil2VariantyID)).FirstOrDefault();
                entity.Dily2Varianty.Remove(tmpShit);
                entity.SaveChanges();
            }
        }

        public List<Varianty> GetDilyListUsing(Guid DilID)
        {
            List<Varianty> vh = new List<Varianty>();
            using (var oCTX = new SeldaNorEntities())
            {
                // Returns each variant that uses the part once, even if several link rows refer to
                // it.
                vh = oCTX.Dily2Varianty.Where(w => w.Dil.Equals(DilID)).Select(s => s.Varianty).Distinct().ToList();
            }//using
            return vh;
        }

        public void AddVlastnost2Podskupina(Guid VlastnostID, Guid PodskupinaSkupinyID)
        {
            using (var oCTX = new SeldaNorEntities())
            {
                Vlastnosti2PodskupinySkupin v2ps = new Vlastnosti2PodskupinySkupin();
                v2ps.Vlastnosti2PodskupinySkupinID = Guid.NewGuid();
                v2ps.PodskupinaSkupiny = PodskupinaSkupinyID;
                v2ps.Vlastnost = VlastnostID;
                // The new link starts without a value; Guid.Empty is the marker that
                // UpdateHodnotyPropPodskupinSkupin skips when deleting old values.
                v2ps.HodnotaVlastnosti = Guid.Empty;
                oCTX.Vlastnosti2PodskupinySkupin.Add(v2ps);
                oCTX.SaveChanges();
            }
        }
        #endregion
    }
}
