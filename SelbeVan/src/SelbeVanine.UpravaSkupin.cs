using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Data.Entity;

using System.Collections.Concurrent;

namespace SelbeVan
{
    /// <summary>
    /// Třída na zpracování dat
    /// </summary>
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Metoda na získání skupin, které nejsou přiřazeny k zadaným sestavám.
        /// </summary>
        /// <param name="SestavaID">Identifikace sestavy</param>
        /// <returns>Skupiny, které nejsou k sestaně přiřazeny</returns>
        public List<Skupiny> GetSkupinyNotAssignedList(Guid SestavaID)
        {
            List<Skupiny> returnedList = new List<Skupiny>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The inner subquery is materialized with ToList before Contains, so the group IDs
                // of the assembly are fetched first and the outer query becomes an IN list over
                // them; an assembly with no groups yields every group, sorted by Klic.
                returnedList = entity.Skupiny.Where(s => !entity.Skupiny2Sestavy.Where(ss => ss.Sestava.CompareTo(SestavaID) == 0).Select(s1 => s1.Skupina).ToList().Contains(s.SkupinaID)).OrderBy(o => o.Klic).ToList();
            }
            return returnedList;
        }

        /// <summary>
        /// Metoda, která upravi zvolenou skupinu.
        /// </summary>
        /// <param name="SkupinaID">Identifikace skupiny</param>
        /// <param name="Klic">Klíč</param>
        /// <param name="Nazev">Název</param>
        /// <param name="Otvirka">Identifikace typu otvírky</param>
        /// <param name="Klika">Má klíku {Ano | Ne}</param>
        /// <param name="PosKliky">Umístění kliky {Vlevo | Vpravo}</param>
        /// <param name="Tvar">Identifikace tvaru</param>
        /// <param name="Zakaznik">Identifikace zákazníka</param>
        /// <param name="Hlaseni">Hláška</param>
        /// <param name="Poznamka">Poznámka</param>
        public void EditSkupiny(Guid SkupinaID, String Klic, String Nazev, Guid Otvirka, Boolean Klika, int PosKliky, Guid Tvar, Guid Zakaznik, String Hlaseni, String Poznamka)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault returns null for an unknown SkupinaID, and the assignments below
                // then throw before anything is saved.
                SelbeVan.Skupiny sk = entity.Skupiny.Where(s => s.SkupinaID.CompareTo(SkupinaID) == 0).FirstOrDefault();

                // Zakaznik is accepted but not written to the group; only the listed fields
                // change.
                sk.Nazev = Nazev;
                sk.Klic = Klic;
                sk.TypOtvirky = Otvirka;
                sk.Klika = Klika;
                sk.UmisteniKliky = PosKliky;
                sk.Tvar = Tvar;
                sk.Hlaseni = Hlaseni;
                sk.Poznamka = Poznamka;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda, která smaže skupinu včetně závislých hodnot.
        /// </summary>
        /// <param name="SkupinaID">Identifikace skupiny</param>
        public void DeleteSkupina(Guid SkupinaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // If no group matches, skddel is null and Remove throws before anything is saved,
                // so the dependent rows queued above are not deleted either.
                SelbeVan.Skupiny skddel = entity.Skupiny.Where(w => w.SkupinaID.CompareTo(SkupinaID) == 0).FirstOrDefault();

                //Odstranění variant klik ke skupině
                List<VariantyKliky2Skupiny> vk2sdel = entity.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(SkupinaID)).ToList();
                entity.VariantyKliky2Skupiny.RemoveRange(vk2sdel);

                //Odstranění variant tvarů ke skupině
                List<TvaryLimitRozmery> tvardel = entity.TvaryLimitRozmery.Where(w => w.Skupina.Equals(SkupinaID)).ToList();
                entity.TvaryLimitRozmery.RemoveRange(tvardel);

                //Odstranění podskupin ke skupině
                List<SelbeVan.PodskupinySkupin> pssdel = entity.PodskupinySkupin.Where(w => w.Skupina.Equals(SkupinaID)).ToList();
                // Rows linked to the subgroups are deleted before the subgroups themselves, so
                // that no dependent property, variant or map row is left pointing at a removed
                // subgroup when SaveChanges runs.
                // The subgroup IDs are collected once into a list, so the queries below send
                // them as a plain IN list instead of projecting them again inside the query.
                List<Guid> psglist = pssdel.Select(sel => sel.PodskupinySkupinID).ToList();
                List<SelbeVan.Vlastnosti2PodskupinySkupin> vpssdel = entity.Vlastnosti2PodskupinySkupin.Where(w => psglist.Contains(w.PodskupinaSkupiny)).ToList();
                entity.Vlastnosti2PodskupinySkupin.RemoveRange(vpssdel);
                List<SelbeVan.VariantyPodskupinySkupin> vpsdel = entity.VariantyPodskupinySkupin.Where(w => psglist.Contains(w.PodskupinaSkupinID)).ToList();
                entity.VariantyPodskupinySkupin.RemoveRange(vpsdel);
                List<SelbeVan.MapaRozmeryVlastnosti> mrdel = entity.MapaRozmeryVlastnosti.Where(w => psglist.Contains(w.PodskupinaSkupiny)).ToList();
                entity.MapaRozmeryVlastnosti.RemoveRange(mrdel);
                entity.PodskupinySkupin.RemoveRange(pssdel);


                //Odstranění závěrů skupiny
                List<SelbeVan.Zavery> zavdel = entity.Zavery.Where(w => w.Skupina.Equals(SkupinaID)).ToList();
                entity.Zavery.RemoveRange(zavdel);

                // The group is removed last, after all handle variants, shape limits, subgroups
                // and conclusions that refer to it, and everything is committed in one
                // SaveChanges, so either the whole deletion is stored or none of it.
                entity.Skupiny.Remove(skddel);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the assemblies that contain the given group.
        /// </summary>
        public List<Sestavy> GetSestavyList(Guid SkupinaID)
        {
            List<Sestavy> returnedList = new List<Sestavy>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
              // Assembly IDs are read from vw_SkupinySestav and materialized first, then matched
              // against Sestavy; an empty result means the group is in no assembly.
              returnedList = entity.Sestavy.Where(w => entity.vw_SkupinySestav.Where(ws => ws.Skupina.Equals(SkupinaID)).Select(s => s.Sestava).ToList().Contains(w.SestavaID)).ToList();
            }
            return returnedList;
        }


        public void EditSkupinaPodskupiny(Guid SkupinaID, List<Podskupiny> dls)
        {

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {

            }
        }

        /// <summary>
        /// Metoda na získání podskupin skupiny
        /// </summary>
        /// <param name="SkupinaID">Identifikace skupiny</param>
        public List<vw_PodskupinySkupiny> GetPodskupinyList(Guid SkupinaID)
        {
            List<vw_PodskupinySkupiny> returnedList = new List<vw_PodskupinySkupiny>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Subgroups are returned in order of TimeStmp, which keeps them in the order they
                // were created.
                returnedList = entity.vw_PodskupinySkupiny.Where(ps => ps.Skupina.CompareTo(SkupinaID) == 0).OrderBy(t => t.TimeStmp).ToList();
            }

            return returnedList;
        }

        /// <summary>
        /// Metoda na získání hodnot podskupin skupin
        /// </summary>
        /// <param name="skupinaID">Identifikace skupiny</param>
        /// <param name="podskupinaID">Identifikace podskupiny</param>
        /// <returns>Vrací hodnoty vlastnosti</returns>
        public List<vw_DataSkupinyHodnoty> GetHodnotyPodskupiny(Guid skupinaID, Guid podskupinaID)
        {
            List<vw_DataSkupinyHodnoty> returnedList = new List<vw_DataSkupinyHodnoty>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Both the subgroup and the group must match, because the same subgroup can carry
                // different values in different groups.
                returnedList = entity.vw_DataSkupinyHodnoty.Where(v => v.Podskupina.CompareTo(podskupinaID) == 0 && v.Skupina.CompareTo(skupinaID) == 0).ToList();
            }
            return returnedList;
        }
        /// <summary>
        /// Metoda na získání seznamu zalamovani
        /// </summary>
        public List<Zalamovani> GetZalamovaniList()
        {
            List<Zalamovani> returnedList = new List<Zalamovani>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Folding options are sorted by Nazev so lists show them alphabetically.
                returnedList = entity.Zalamovani.OrderBy(z => z.Nazev).ToList();
            }
            return returnedList;
        }
    }
}
