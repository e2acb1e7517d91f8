using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// List vazeb variant k cenikum
        /// </summary>
        /// <param name="SkupinaID">ID ceniku/skupiny</param>
        /// <returns>List vazeb</returns>
        public List<VariantaKlikySkupina> GetVariantyKliky2Skupiny(Guid SkupinaID)
        {
            List<VariantaKlikySkupina> result = new List<VariantaKlikySkupina>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Left join on customer: links with no matching customer row still appear, with
                // customer name and number left null.
                result = (from s in (from k in db.VariantyKliky2Skupiny
                                     where k.Skupina.Equals(SkupinaID)
                                     join zx in db.Zakaznici on k.Zakaznik equals zx.ZakaznikID into zak
                                     from xy in zak.DefaultIfEmpty()
                                     select new { Klika = k, Zakaznik = xy })
                          select new VariantaKlikySkupina
                          {
                              VariantaKliky2SkupinyID = s.Klika.VariantyKliky2SkupinyID,
                              VariantaKlikyID = s.Klika.VariantaKliky,
                              SkupinaID = s.Klika.Skupina,
                              Default = s.Klika.Vychozi,
                              ZakaznikID = s.Klika.Zakaznik,
                              VariantaKlikyNazev = s.Klika.Varianty2Kliky.Varianty.Nazev,
                              VariantaKlikyKlic = s.Klika.Varianty2Kliky.Varianty.Klic,
                              ZakaznikNazev = s.Zakaznik.Nazev,
                              ZakaznikKlic = s.Zakaznik.CisloOdberatele != null ? (int?) s.Zakaznik.CisloOdberatele.Value : null
                          }).OrderBy(o => o.VariantaKlikyKlic).ToList();
            }
            return result;
        }

        /// <summary>
        /// Nacte vazbu variant a skupiny
        /// </summary>
        /// <param name="variantaKliky2SkupinyID">ID varianty-ceniku</param>
        /// <returns>Varianta kliky k cenikum</returns>
        public VariantyKliky2Skupiny GetVariantaKliky2Skupiny(Guid variantaKliky2SkupinyID)
        {
            VariantyKliky2Skupiny result = new VariantyKliky2Skupiny() ;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                result = db.VariantyKliky2Skupiny.Where(w => w.VariantyKliky2SkupinyID.Equals(variantaKliky2SkupinyID)).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Zda existuje varianta kliky pro dany zaznam v ceniku. Zdali je povolen duplicita. Pokud variantaKliky2SkupinyID je vyplneno tak ho prepise jinak pridava novou
        /// </summary>
        /// <param name="VariantaKliky">ID kliky</param>
        /// <param name="Skupina">ID skupiny</param>
        /// <param name="Vychozi">Vychozi ano ne</param>
        /// <param name="Zakaznik">Zakaznik default</param>
        /// <param name="VariantyKliky2SkupinyID">ID zaznamu z tabulky Varianty2Skupiny</param>
        /// <returns>Zda existuje takove nastaveni v seznamu, pokud je zaznam vychozi v ceniku</returns>
        public static bool ExistsVariantyKliky2Skupiny(Guid VariantaKliky, Guid Skupina, bool Vychozi, Guid Zakaznik, Guid VariantyKliky2SkupinyID)
        {
            bool result = false;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {

                if (!VariantyKliky2SkupinyID.Equals(Guid.Empty))
                {
                    // When editing, the record itself is excluded so it does not count as its own
                    // duplicate; otherwise any link with the same variant, group and customer
                    // counts.
                    result = db.VariantyKliky2Skupiny.Any(h => h.VariantaKliky.Equals(VariantaKliky) && h.Skupina.Equals(Skupina) && h.Zakaznik.Equals(Zakaznik) && h.VariantyKliky2SkupinyID.Equals(VariantyKliky2SkupinyID)==false);
                }
                else
                {
                    result = db.VariantyKliky2Skupiny.Any(h => h.VariantaKliky.Equals(VariantaKliky) && h.Skupina.Equals(Skupina) && h.Zakaznik.Equals(Zakaznik));
                }                
            }
            return result;
        }
        /// <summary>
        /// prida vazbu varianty ceniku
        /// </summary>
        /// <param name="KlikaID">Id kliky</param>
        /// <param name="SkupinaID">ID skupiny</param>
        /// <param name="Default">Priznak. Zda se jedna o defaultni varianta, zda je v ceniku defaultne vybrana, pri prvnim zaznamu do ceniku je vzdy oznacena za defaultni</param>
        /// <param name="ZakaznikID">Nepovinne. Jedna se o konkretniho zakaznika pro danou kliku, skupinu. Napr. custom varianty od zakaznika</param>
        public void AddVariantyKliky2Skupiny(Guid KlikaID, Guid SkupinaID, bool Default, Guid ZakaznikID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Only one default per group: the current default (the first found) is cleared in
                // the same context, so both changes are saved together by SaveChanges.
                if (Default)
                {
                    VariantyKliky2Skupiny v2skDefault = db.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(SkupinaID) && w.Vychozi == true).FirstOrDefault();
                    if (v2skDefault!=null)
                    {
                        v2skDefault.Vychozi = false;
                    }

                }
                else if(ZakaznikID.Equals(Guid.Empty)){
                    // The first link without a customer in a group always becomes the default,
                    // even when the caller passed false.
                    if (db.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(SkupinaID) && w.Zakaznik.Equals(Guid.Empty)).Count()==0)
                    {
                        Default = true;
                    }
                }
                VariantyKliky2Skupiny newVariantKliky2Skupiny = new VariantyKliky2Skupiny();
                newVariantKliky2Skupiny.VariantyKliky2SkupinyID = Guid.NewGuid();
                newVariantKliky2Skupiny.VariantaKliky = KlikaID;
                newVariantKliky2Skupiny.Skupina = SkupinaID;
                // Default may have been forced to true above, so it is read only after the checks.
                newVariantKliky2Skupiny.Vychozi = Default;
                newVariantKliky2Skupiny.Zakaznik = ZakaznikID;

                db.VariantyKliky2Skupiny.Add(newVariantKliky2Skupiny);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Edituje vazbu variant ceniku
        /// </summary>
        /// <param name="VariantaKliky2SkupinyID">ID zaznamu v tabulky Varianty2Skupiny</param>
        /// <param name="KlikaID">ID kliky</param>
        /// <param name="Default">Zda default nebo ne</param>
        /// <param name="ZakaznikID">ID zakaznika</param>
        public void EditVariantyKliky2Skupiny(Guid VariantaKliky2SkupinyID, Guid KlikaID, bool Default, Guid ZakaznikID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // FirstOrDefault returns null for an unknown ID, and the next line then
                // dereferences it, so the ID must exist.
                VariantyKliky2Skupiny variantaKliky2Skupiny = db.VariantyKliky2Skupiny.Where(w => w.VariantyKliky2SkupinyID.Equals(VariantaKliky2SkupinyID)).FirstOrDefault();
                // Looks for another default in the same group, leaving out the edited record, so
                // the edited record never clears itself.
                VariantyKliky2Skupiny defaultVariant = db.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(variantaKliky2Skupiny.Skupina) && w.Vychozi == true && w.VariantyKliky2SkupinyID.Equals(VariantaKliky2SkupinyID) == false).FirstOrDefault();
                // No other default exists in the group, so this record is kept as the default
                // whatever the caller passed; a group never loses its default through editing.
                if (defaultVariant==null)
                {
                    Default = true;
                }
                else if (Default)
                {
                    // The caller asked for this record to be default, so the previous default is
                    // cleared; both changes go in one SaveChanges.
                    defaultVariant.Vychozi = false;
                }

                variantaKliky2Skupiny.VariantaKliky = KlikaID;
                variantaKliky2Skupiny.Vychozi = Default;
                variantaKliky2Skupiny.Zakaznik = ZakaznikID;
                db.SaveChanges();
            }            
        }
        /// <summary>
        /// Smaze variantu ceniku
        /// </summary>
        /// <param name="VariantyKliky2SkupinyID">ID zaznamu v tabulce Varianty2Skupiny</param>
        public void DeleteVariantyKliky2Skupiny(Guid VariantyKliky2SkupinyID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Deletes by ID through a list, so an unknown ID removes nothing and does not
                // throw. The default flag is not moved to another link here.
                List<VariantyKliky2Skupiny> vks = db.VariantyKliky2Skupiny.Where(f => f.VariantyKliky2SkupinyID.Equals(VariantyKliky2SkupinyID)).ToList();
                db.VariantyKliky2Skupiny.RemoveRange(vks);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Zda je varianta kliky defaultni varianta zaznamu v ceniku
        /// </summary>
        /// <param name="VariantyKliky2SkupinyID">ID zaznamu v tabulce Varianty2Skupiny</param>
        /// <returns></returns>
        public bool IsVariantyKlikyDefault(Guid VariantyKliky2SkupinyID)
        {
            // vks must exist: an unknown ID gives null from FirstOrDefault and the next access
            // throws.
            bool result = true;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                VariantyKliky2Skupiny vks = db.VariantyKliky2Skupiny.Where(w => w.VariantyKliky2SkupinyID.Equals(VariantyKliky2SkupinyID)).FirstOrDefault();
                if (vks.Vychozi)
                {
                    // A default is reported as true only when the group has more than one link
                    // without a customer. With one such link the result is false, and with two or
                    // more it is true.
                    result = db.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(vks.Skupina) && w.Zakaznik.Equals(Guid.Empty)).Count() > 1 ? vks.Vychozi : false;
                    return result;
                }
                // A non-default record always returns false.
                result = vks.Vychozi;
            }
            return result;
        }
    }
}
