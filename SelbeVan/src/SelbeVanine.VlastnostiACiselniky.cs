namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;



    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Editace sestava-skupina
        /// </summary>
        /// <param name="SestavaID"></param>
        /// <param name="SkupinaID"></param>
        /// <param name="ZakaznikID"></param>
        /// <param name="PoradiKridla"></param>
        public void EditSkupina2Sestava(Guid SestavaID, Guid SkupinaID, Guid ZakaznikID, short PoradiKridla)
        {
            using (var context = new SeldaNorEntities())
            {
                // An unknown pair of assembly and group leaves s2s null and the next line throws.
                Skupiny2Sestavy s2s = context.Skupiny2Sestavy.Where(s => s.Sestava.CompareTo(SestavaID) == 0 && s.Skupina.CompareTo(SkupinaID) == 0).FirstOrDefault();
                s2s.Zakaznik = ZakaznikID;
                // The short is cast to byte without a range check; outside a checked context,
                // values above 255 or below 0 wrap, e.g. 256 becomes 0.
                s2s.PoradiKridla = (byte)PoradiKridla;                
                context.SaveChanges();
            }
        }
         
        public Skupiny2Sestavy GetSkupiny2Sestavy(Guid SestavaID, Guid SkupinaID)
        {
            Skupiny2Sestavy s2s = null;
            using (var context = new SeldaNorEntities())
            {
                // The entity is returned after the context is disposed, so lazy navigation
                // properties cannot be loaded from it; null when the pair does not exist.
                s2s = context.Skupiny2Sestavy.Where(s => s.Sestava.CompareTo(SestavaID) == 0 && s.Skupina.CompareTo(SkupinaID) == 0).FirstOrDefault();
            }
            return s2s;
        }



        /// <summary>
        /// Metoda smaze Vlastnosti2Varianty z databaze
        /// </summary>
        /// <param name="Vlastnosti2VariantyID">ID mazane Vlastnosti2Varianty</param>
        public void DeleteVlastnostVarianty(Guid Vlastnosti2VariantyID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault returns null for an unknown ID, and the next line then throws
                // NullReferenceException before anything is deleted.
                Vlastnosti2Varianty v2v = entity.Vlastnosti2Varianty.Where(vv => vv.Vlastnosti2VariantyID.Equals(Vlastnosti2VariantyID) == true).FirstOrDefault();
                // The value ID is read before v2v is marked for removal because the
                // HodnotyVlastnosti row it points to is deleted together with the link.
                Guid valID = v2v.HodnotaVlastnosti;

                // Both queries below are run with ToList and their results discarded, so they cost
                // two round trips and change nothing in the context; only the query that fills l1
                // decides what is deleted.
                entity.vw_DataVariantyHodnoty.Where(w => w.Varianta.Equals(v2v.Varianta) && w.Vlastnost.Equals(v2v.Vlastnost)).ToList();

                entity.vw_DataVariantyHodnoty.Where(w => w.Varianta.Equals(v2v.Varianta) && w.Vlastnost.Equals(v2v.Vlastnost)).Select(s => s.DataVariantyID).ToList();


                // DataVarianty rows are picked through the view vw_DataVariantyHodnoty by the same
                // Varianta and Vlastnost as v2v, so every data row of that variant for that
                // property is removed, not only rows tied to this one link.
                List<DataVarianty> l1 = (from w1 in entity.DataVarianty where (from w2 in entity.vw_DataVariantyHodnoty where ((w2.Varianta.Equals(v2v.Varianta)) && (w2.Vlastnost.Equals(v2v.Vlastnost))) select w2.DataVariantyID).Contains(w1.DataVariantyID) select w1).ToList();

                // RemoveRange only marks the rows; nothing reaches the database until the single
                // SaveChanges below, so the data rows, the value and the link are written in one
                // call.
                entity.DataVarianty.RemoveRange(l1);

                // A missing value row is tolerated; the link is still removed when no
                // HodnotyVlastnosti row matches valID.
                HodnotyVlastnosti hv = entity.HodnotyVlastnosti.Where(h => h.HodnotaVlastnostiID.Equals(valID) == true).FirstOrDefault();
                if (hv != null)
                {
                    entity.HodnotyVlastnosti.Remove(hv);
                }
                entity.Vlastnosti2Varianty.Remove(v2v);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda smaze Vlastnosti2PodskupinySkupin z databaze
        /// </summary>
        /// <param name="Vlastnosti2PodskupinySkupinID">ID mazane Vlastnosti2PodskupinySkupin</param>
        public void DeleteVlastnostPodskupinySkupin(Guid Vlastnosti2PodskupinySkupinID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Vlastnosti2PodskupinySkupin v2ps = entity.Vlastnosti2PodskupinySkupin
                    .Where(
                            vps => vps.Vlastnosti2PodskupinySkupinID.Equals(Vlastnosti2PodskupinySkupinID) == true
                        )
                    .FirstOrDefault();

                // As in DeleteVlastnostVarianty, an unknown ID leaves v2ps null and this line
                // throws; the stored value ID is taken first so its value row is deleted with the
                // link.
                Guid valID = v2ps.HodnotaVlastnosti;

                HodnotyVlastnosti hv = entity.HodnotyVlastnosti.Where(h => h.HodnotaVlastnostiID.Equals(valID) == true).FirstOrDefault();

                if (hv != null)
                {
                    entity.HodnotyVlastnosti.Remove(hv);
                }
                // Unlike the variant case, no data rows are removed here; only the value row and
                // the link go in the single SaveChanges.
                entity.Vlastnosti2PodskupinySkupin.Remove(v2ps);
                entity.SaveChanges();
            }
        }


        /// <summary>
        /// Metoda zjistuje zda je predana PodskupinaSkupinyID v pohledu vw_DataPropPodskupinySkupinyHodnoty, protoze to znamena, ze vlastnost byla priptana k podskupine a nesmi se mazat!!!
        /// </summary>
        /// <param name="PodskupinaSkupinyID">ID podskupiny</param>
        /// <returns>True - existuje v pohledu /// False - neexistuje v pohledu</returns>
        public static bool ExistsPropDataPodskupinySkupiny(Guid PodskupinaSkupinyID)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Any is translated to an EXISTS query, so the view is not loaded; a true result
                // means the property data is in use for this subgroup.
                back = entity.vw_DataPropPodskupinySkupinyHodnoty.Any(d => d.PodskupinaSkupiny.CompareTo(PodskupinaSkupinyID) == 0);
            }
            return back;
        }

        /// <summary>
        /// Metoda zjistuje zda je predana variantaID v pohledu vw_DataPropVariantyHodnoty, protoze to znamena, ze vlastnost byla priptana k variante a nesmi se mazat!!!
        /// </summary>
        /// <param name="variantaID">ID varianty</param>
        /// <returns>True - existuje v pohledu /// False - neexistuje v pohledu</returns>
        public static bool ExistsPropDataVarianty(Guid variantaID)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Same usage check as for subgroups, against the variant view instead.
                back = entity.vw_DataPropVariantyHodnoty.Any(d => d.Varianta.CompareTo(variantaID) == 0);
            }
            return back;
        }

        /// <summary>
        /// Editace vlastnosti
        /// </summary>
        /// <param name="vlastnostID">ID vlastnosti</param>
        /// <param name="Nazev">Nový název vlastnosti</param>
        public void EditVlastnost(Guid vlastnostID, string Nazev, int Typ)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Only Nazev is written; the Typ argument is accepted but never stored. An unknown
                // ID leaves vlastnost null and the next line throws.
                Vlastnosti vlastnost = entity.Vlastnosti.Where(v => v.VlastnostID.CompareTo(vlastnostID) == 0).FirstOrDefault();
                vlastnost.Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda z databáze vybere všechny ENUM hodnoty pro konkretní vlastnost
        /// </summary>
        /// <param name="VlastnostID">ID vlastnosti pro kterou načítáme ENUM list</param>
        /// <returns>Vrací načtený list ENUM hodnot pro danou vlastnost</returns>
        public List<VlastnostiVycet> GetVlastnostEnumList(Guid VlastnostID)
        {
            List<VlastnostiVycet> back = new List<VlastnostiVycet>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                back = entity.VlastnostiVycet.Where(vv => vv.Vlastnost.CompareTo(VlastnostID) == 0).ToList();
            }
            return back;
        }

        /// <summary>
        /// Metoda, ktera ulozi novou ENUM hodnotu pro danou vlastnost
        /// </summary>
        /// <param name="VlastnostID"></param>
        /// <param name="Text"></param>
        public void AddVlastnostEnum(Guid VlastnostID, string Text)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                VlastnostiVycet vv = new VlastnostiVycet();

                // The key is created on the client with Guid.NewGuid, so the row is complete
                // before Add; the same pattern is used by every Add method in this class.
                vv.VlastnostiVycetID = Guid.NewGuid();
                vv.Vlastnost = VlastnostID;
                vv.Hodnota = Text;
                // No duplicate check is made here; callers are expected to ask ExistsVlastnostEnum
                // first.
                entity.VlastnostiVycet.Add(vv);

                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda editujici znameno ENUMU
        /// </summary>
        /// <param name="VlastnostiVycetID">ID hodnoty ENUMU ktery chceme zmenit</param>
        /// <param name="text">Nova hodnota ENUMU</param>
        public void EditVlastnostEnum(Guid VlastnostiVycetID, string text)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                VlastnostiVycet vvl = entity.VlastnostiVycet.Where(v => v.VlastnostiVycetID.CompareTo(VlastnostiVycetID) == 0).FirstOrDefault();
                // An unknown ID is silently ignored and nothing is saved.
                if (vvl != null)
                {
                    vvl.Hodnota = text;
                    entity.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Metoda mage ENUM hodnotu dane vlastnosti
        /// </summary>
        /// <param name="VlastnostiVycetID">ID ENUM hodnoty</param>
        public void DeleteVlastnostEnum(Guid VlastnostiVycetID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                VlastnostiVycet vvl = entity.VlastnostiVycet.Where(v => v.VlastnostiVycetID.CompareTo(VlastnostiVycetID) == 0).FirstOrDefault();
                // The entry is removed without checking IsVlastnostEnumUsed; callers must check
                // first, or values already chosen keep pointing at a missing entry.
                if (vvl != null)
                {
                    entity.VlastnostiVycet.Remove(vvl);
                    entity.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Zjisteni jestli zadana hodnota pri stejne vlastnosti existuje
        /// </summary>
        /// <param name="VlastnostID">ID vlastnosti pro kterout kontrolujeme hodnoty</param>
        /// <param name="Hodnota">Hodnota kterou chceme overit</param>
        /// <returns>True - existuje, False - neexistuje</returns>
        public static bool ExistsVlastnostEnum(Guid VlastnostID, string Hodnota)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Both sides are lower-cased so the duplicate check ignores letter case; a null
                // Hodnota argument throws on ToLower before the query is built.
                back = entity.VlastnostiVycet.Any(v => v.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0 && v.Vlastnost.CompareTo(VlastnostID) == 0);
            }
            return back;
        }

        /// <summary>
        /// Metoda, ktera oveří jestli název vlastnosti existuje
        /// </summary>
        /// <param name="Nazev">Nazev kontorlované vlastnosti</param>
        /// <returns>True - existuje, False - neexistuje</returns>
        public static bool ExistsVlastnost(string Nazev)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Case-insensitive name check across all properties; there is no ID to exclude, so
                // when editing, the record's own unchanged name counts as a duplicate.
                back = entity.Vlastnosti.Any(v => v.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return back;
        }

        /// <summary>
        /// Metoda, ktera overi zdali je ENUM vlastnost pouzita v nejake tabulce
        /// </summary>
        /// <param name="VlastnostVycetID">ID VlastnostVycetID, ktere chceme zjistit jestli je pouzite</param>
        /// <returns>True - bylo pouzito /// False - nebylo pouzito</returns>
        public bool IsVlastnostEnumUsed(Guid VlastnostVycetID)
        {
            // The initial true is always overwritten by the query result.
            bool back = true;
            // HodnotyVlastnosti stores the chosen list entry as text, so the ID is compared in its
            // string form; ToString gives the lower-case hyphenated form, e.g.
            // "0f8fad5b-d9cb-469f-a165-70867728950e", and a row written in another form would not
            // match.
            string enumID = VlastnostVycetID.ToString();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                back = entity.HodnotyVlastnosti.Any(hv => hv.Hodnota.CompareTo(enumID) == 0);
            }
            return back;
        }


        /// <summary>
        /// Metoda, ktera vraci typ vlastnosti
        /// </summary>
        /// <param name="VlastnostID">ID Vlastnosti, ktereho typ chceme najit</param>
        /// <returns></returns>
        public int? GetVlastnostTyp(Guid VlastnostID)
        {
            int? back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Typ is nullable here; FirstOrDefault gives null both for a property with no type
                // and for an unknown ID, and the caller cannot tell the two apart.
                back = entity.Vlastnosti.Where(v => v.VlastnostID.Equals(VlastnostID)).Select(t => t.Typ).FirstOrDefault();
            }
            return back;
        }
        

        //Druh Dilu
        /// <summary>
        /// Nacteni druhu dilu z databaze
        /// </summary>
        /// <returns>Vraci list druhu dilu seradeny podle Nazvu</returns>
        public List<Druh> getDruhyList()
        {
            List<Druh> back = new List<Druh>();
            using (var entity = new SeldaNorEntities())
            {
                back = entity.Druh.OrderBy(d => d.Nazev).ToList();
            }
            return back;
        }

        /// <summary>
        /// Metoda zjistuje zda druh jiz existuje
        /// </summary>
        /// <param name="Nazev">Nazev kontorlovaneho druhu</param>
        /// <returns>True - Existuje, False - Neexistuje</returns>
        public static bool ExistsDruhNazev(string Nazev)
        {
            bool back = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Case-insensitive name comparison; a null Nazev throws on ToLower.
                back = entity.Druh.Any(d => d.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return back;
        }

        /// <summary>
        /// Pridani noveho druhu
        /// </summary>
        /// <param name="Nazev">Nazev noveho druhu</param>
        public void AddDruh(string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Druh druh = new Druh();
                druh.DruhID = Guid.NewGuid();
                druh.Nazev = Nazev;
                entity.Druh.Add(druh);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Editace nazvu druhu
        /// </summary>
        /// <param name="DruhID">ID druhu</param>
        /// <param name="Nazev">Novy nazev druhu</param>
        public void EditDruh(Guid DruhID, string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown ID leaves druh null and the next line throws.
                Druh druh = entity.Druh.Where(d => d.DruhID.Equals(DruhID)).FirstOrDefault();
                druh.Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda mazajici druh z databaze
        /// </summary>
        /// <param name="DruhID">ID druhu ktery se ma smazat</param>
        public void DeleteDruh(Guid DruhID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Remove with a null entity throws ArgumentNullException when the ID is unknown.
                Druh druh = entity.Druh.Where(d => d.DruhID.Equals(DruhID)).FirstOrDefault();
                entity.Druh.Remove(druh);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda ktera overi zdali je druh pouzit v nejake tabulce
        /// </summary>
        /// <param name="DruhID">ID druhu ktery chceme zjistit</param>
        /// <returns>True - Je pouzito /// False - Neni pouzito</returns>
        public bool IsDruhUsed(Guid DruhID)
        {
            // The initial true is always replaced by the query result.
            bool back = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Only Dily is checked; parts with no kind are skipped by the HasValue test.
                back = entity.Dily.Any(d => d.Druh.HasValue == true ? d.Druh.Value.Equals(DruhID) : false);
            }
            return back;
        }

        //Doprava
        /// <summary>
        /// Nacteni dopravy z databaze
        /// </summary>
        /// <returns>Vraci list dopravy seradeny podle Nazvu</returns>
        public List<Doprava> GetDopravyList()
        {
            List<Doprava> back = new List<Doprava>();
            using (var entity = new SeldaNorEntities())
            {
                back = entity.Doprava.OrderBy(d => d.Nazev).ToList();
            }
            return back;
        }

        /// <summary>
        /// Metoda ziskajici jednu dopravu z databaze
        /// </summary>
        /// <param name="DopravaID">ID dopravy kterou chceme vybrat z databaze</param>
        /// <returns>Vybranou dopravu</returns>
        public Doprava GetDopravy(Guid DopravaID)
        {
            Doprava doprava = new Doprava();
            using (var entity = new SeldaNorEntities())
            {
                // The new Doprava created above is replaced, so an unknown ID returns null, not an
                // empty object.
                doprava = entity.Doprava.Where(d => d.DopravaID.Equals(DopravaID)).FirstOrDefault();
            }
            return doprava;
        }

        /// <summary>
        /// Metoda zjistuje zda doprava jiz existuje
        /// </summary>
        /// <param name="Nazev">Nazev kontorlovane dopravy</param>
        /// <returns>True - Existuje, False - Neexistuje</returns>
        public static bool ExistsDopravaNazev(string Nazev)
        {
            bool back = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                back = entity.Doprava.Any(d => d.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return back;
        }

        /// <summary>
        /// Pridani novych dopravy
        /// </summary>
        /// <param name="Nazev">Nazev nove dopravy</param>
        public void AddDoprava(string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Doprava doprava = new Doprava();
                doprava.DopravaID = Guid.NewGuid();
                doprava.Nazev = Nazev;
                entity.Doprava.Add(doprava);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Editace nazvu dopravy
        /// </summary>
        /// <param name="DopravaID">ID dopravy</param>
        /// <param name="Nazev">Novy nazev dopravy</param>
        public void EditDoprava(Guid DopravaID, string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Doprava doprava = entity.Doprava.Where(d => d.DopravaID.Equals(DopravaID)).FirstOrDefault();
                doprava.Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda mazajici dopravu z databaze
        /// </summary>
        /// <param name="DopravaID">ID dopravy ktera se ma smazat</param>
        public void DeleteDoprava(Guid DopravaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown ID makes Remove throw because doprava is null.
                Doprava doprava = entity.Doprava.Where(d => d.DopravaID.Equals(DopravaID)).FirstOrDefault();
                entity.Doprava.Remove(doprava);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda ktera overi zdali je doprava pouzita v nejake tabulce
        /// </summary>
        /// <param name="DopravaID">ID dopravy ktery chceme zjistit</param>
        /// <returns>True - Je pouzito /// False - Neni pouzito</returns>
        public bool IsDopravaUsed(Guid DopravaID)
        {
            // Always reports the transport as unused, so callers that rely on this check never
            // block a delete.
            return false;
        }


        //ObjednaciMista
        /// <summary>
        /// Metoda, ze existyje dane misto
        /// </summary>
        /// <param name="Nazev"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="Ulice"></param>
        /// <param name="Mesto"></param>
        /// <param name="PSC"></param>
        /// <returns></returns>
        public static bool ExistsObjednaciMisto(string Nazev, string ICO, string DIC, string Ulice, string Mesto, string PSC, Guid ObjednaciMistoID)
        {
            // The initial true is always replaced by the query result.
            bool back = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Every field must match exactly and case-sensitively for a duplicate; passing the
                // edited record's own ID excludes it, and Guid.Empty checks against all records
                // when adding.
                back = entity.ObjednaciMista.Any(a => a.Nazev.Equals(Nazev) && a.ICO.Equals(ICO) && a.DIC.Equals(DIC) && a.Ulice.Equals(Ulice) && a.Mesto.Equals(Mesto) && a.PSC.Equals(PSC) && a.ObjednaciMistoID != ObjednaciMistoID);
            }
            return back;
        }
               
        /// <summary>
        /// Načtení objednacich míst
        /// </summary>
        /// <returns></returns>
        public List<ObjednaciMista> GetObjednaciMistaList()
        {
            List<ObjednaciMista> back = new List<ObjednaciMista>();
            using (var entity = new SeldaNorEntities())
            {
                // Sorted by ICO, not by name as the other lists are.
                back = entity.ObjednaciMista.OrderBy(d => d.ICO).ToList();
            }
            return back;
        }

        /// <summary>
        /// Metoda ziskajici jedno místo z databaze
        /// </summary>
        /// <param name="ObjednaciMistoID">ID místa které chceme vybrat z databaze</param>
        /// <returns>Vybrané místo</returns>
        public ObjednaciMista GetObjednaciMista(Guid ObjednaciMistoID)
        {
            ObjednaciMista objednaciMisto = new ObjednaciMista();
            using (var entity = new SeldaNorEntities())
            {
                // The new object created above is replaced, so an unknown ID returns null.
                objednaciMisto = entity.ObjednaciMista.Where(d => d.ObjednaciMistoID.Equals(ObjednaciMistoID)).FirstOrDefault();
            }
            return objednaciMisto;
        }

        /// <summary>
        /// Metoda prdaje nové objednaci místo
        /// </summary>
        /// <param name="Nazev"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="Ulice"></param>
        /// <param name="Mesto"></param>
        /// <param name="PSC"></param>
        public void AddObjednaciMisto(string Nazev, string ICO, string DIC, string Ulice, string Mesto, string PSC)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ObjednaciMista objednaciMisto = new ObjednaciMista();
                objednaciMisto.ObjednaciMistoID = Guid.NewGuid();
                objednaciMisto.Nazev = Nazev;
                objednaciMisto.ICO = ICO;
                objednaciMisto.DIC = DIC;
                objednaciMisto.Ulice = Ulice;
                objednaciMisto.Mesto = Mesto;
                objednaciMisto.PSC = PSC;
                entity.ObjednaciMista.Add(objednaciMisto);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// PMetoda edituje daného ojednacího místa
        /// </summary>
        /// <param name="ObjednaciMistoID"></param>
        /// <param name="Nazev"></param>
        /// <param name="ICO"></param>
        /// <param name="DIC"></param>
        /// <param name="Ulice"></param>
        /// <param name="Mesto"></param>
        /// <param name="PSC"></param>
        public void EditObjednaciMisto(Guid ObjednaciMistoID, string Nazev, string ICO, string DIC, string Ulice, string Mesto, string PSC)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown ID leaves objednaciMisto null and the next line throws.
                ObjednaciMista objednaciMisto = entity.ObjednaciMista.Where(d => d.ObjednaciMistoID.Equals(ObjednaciMistoID)).FirstOrDefault();
                objednaciMisto.Nazev = Nazev;
                objednaciMisto.ICO = ICO;
                objednaciMisto.DIC = DIC;
                objednaciMisto.Ulice = Ulice;
                objednaciMisto.Mesto = Mesto;
                objednaciMisto.PSC = PSC;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda mazajici objednaci misto z databaze
        /// </summary>
        /// <param name="ObjednaciMistoID">ID objednaciho mista ktere se ma smazat</param>
        public void DeleteObjednaciMisto(Guid ObjednaciMistoID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ObjednaciMista objednaciMisto = entity.ObjednaciMista.Where(d => d.ObjednaciMistoID.Equals(ObjednaciMistoID)).FirstOrDefault();
                // An unknown ID makes Remove throw because the entity is null.
                entity.ObjednaciMista.Remove(objednaciMisto);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Metoda ktera overi zdali je objednaci misto pouzito v nejake tabulce
        /// </summary>
        /// <param name="ObjednaciMistoID">ID objednaciho mista ktere chceme zjistit</param>
        /// <returns>True - Je pouzito /// False - Neni pouzito</returns>
        public bool IsObjednaciMistoUsed(Guid ObjednaciMistoID)
        {
            // Always reports the ordering place as unused.
            return false;
        }

        //RabatoveSkupiny        
        /// <summary>
        /// Nacteni tabulky rabatovych skupin
        /// </summary>
        /// <returns></returns>
        public List<RabatoveSkupiny> GetRabatoveSkupinyList()
        {
            List<RabatoveSkupiny> back = new List<RabatoveSkupiny>();
            using (var entity = new SeldaNorEntities())
            {
                back = entity.RabatoveSkupiny.OrderBy(r => r.Oznaceni).ToList();
            }
            return back;
        }

        /// <summary>
        /// Nacteni tabulky rabatovych skupin k Zakaznikovi
        /// </summary>
        /// <returns></returns>
        public List<RabatovaSkupinaZakaznik> GetRabatoveSkupinyList(Guid ZakaznikID)
        {
            List<RabatovaSkupinaZakaznik> back = new List<RabatovaSkupinaZakaznik>();
            using (var entity = new SeldaNorEntities())
            {
                // Projects into RabatovaSkupinaZakaznik inside the query, so the returned objects
                // are not tracked and no context is needed after disposal; Oznaceni comes through
                // the navigation to RabatoveSkupiny.
                back = entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(ZakaznikID))
                    .Select(s => new RabatovaSkupinaZakaznik 
                                    { 
                                        RabatovaSkupinaZakaznikID = s.RabatovaSkupina2ZakaznikID,
                                        RabatovaSkupinaID = s.RabatovaSkupina,
                                        Zakaznik = ZakaznikID,
                                        Oznaceni = s.RabatoveSkupiny.Oznaceni,
                                        Rabat = s.Rabat
                                    }
                    )
                    .OrderBy(o => o.Oznaceni).ToList();
            }
            return back;
        }

       
        /// <summary>
        /// Metoda zjistuje zda rabatova skupina jiz existuje
        /// </summary>
        /// <param name="Oznaceni">Oznceni kontorlovane rabatove skupiny</param>
        /// <returns>True - Existuje, False - Neexistuje</returns>
        public static bool ExistsRabatovaSkupinaOznaceni(string Oznaceni)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Case-insensitive check for adding, so "A1" and "a1" count as the same group.
                back = entity.RabatoveSkupiny.Any(r => r.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
            }
            return back;
        }

        /// <summary>
        /// Metoda zjistuje zda rabatova skupina jiz existuje
        /// </summary>
        /// <param name="Oznaceni">kontorlovane rabatove skupiny</param>
        /// <returns>True - Existuje, False - Neexistuje</returns>
        public static bool ExistsRabatovaSkupinaOznaceni(string Oznaceni, Guid RabatovaSkupinaID)
        {
            bool back;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The edit variant skips the group with the given ID, so keeping its own label is
                // not a duplicate.
                back = entity.RabatoveSkupiny.Any(s => s.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && s.RabatovaSkupinaID.CompareTo(RabatovaSkupinaID) != 0);
            }
            return back;
        }

        /// <summary>
        /// Pridani nove rabatove skupiny
        /// </summary>
        /// <param name="Oznaceni">Oznaceni nove rabatove skipiny</param>
        /// <param name="Rabat">Rabat v procentech</param>
        public void AddRabatovaSkupina(string Oznaceni, Decimal Rabat)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                RabatoveSkupiny rabSk = new RabatoveSkupiny();
                rabSk.RabatovaSkupinaID = Guid.NewGuid();
                rabSk.Oznaceni = Oznaceni;
                // Rabat is stored as given, in percent; no range is enforced here.
                rabSk.Rabat = Rabat;
                entity.RabatoveSkupiny.Add(rabSk);
                entity.SaveChanges();
            }
        }
    }
}
