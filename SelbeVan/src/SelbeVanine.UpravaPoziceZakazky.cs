/*
 * Edits a stored order position in one of two ways. EditPoziceZakazky writes the new values
 * straight into the position row and its eight leaf dimension rows. EditPoziceZakazkyTech writes
 * only the label directly and stores the other fields as change rows measured against an original
 * snapshot. Both methods first delete the position's handle and dorn rows, then rebuild them from
 * the given lists or from one default row. In the technical edit, the change rows are bulk
 * inserted after the entity context closes, with dimension rows first and their IDs carried in
 * data rows coded by GetVstupVal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        #region Poptavky+Nabidky+Zakazky 

        #region Zakazky

        /// <summary>
        /// Overwrites the position identified by pozice.PoziceID and replaces its handle and dorn
        /// rows. The position row and its eight dimension rows must exist, and pozice.Kridla must
        /// hold at least eight leaves; otherwise a NullReferenceException or an out-of-range error
        /// is thrown.
        /// </summary>
        public void EditPoziceZakazky(PoziceZakazkyStore pozice, List<PoziceZakazekKliky> kliky, List<PoziceZakazekDorny> dorny)
        {
            using (var entity = new SeldaNorEntities())
            {
                #region smazat dorny a kliky

                // Old rows are removed and saved at once, before any new row is added, so the
                // rebuilt set never mixes with the previous one. These deletions stay committed
                // even if a later step throws.
                if (entity.PoziceZakazekKliky.Any(w => w.PoziceZakazky.Equals(pozice.PoziceID)))
                {
                    var kliks = entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(pozice.PoziceID)).ToList();
                    entity.PoziceZakazekKliky.RemoveRange(kliks);
                    entity.SaveChanges();
                }

                if (entity.PoziceZakazekDorny.Any(w => w.PoziceZakazky.Equals(pozice.PoziceID)))
                {
                    var dorn = entity.PoziceZakazekDorny.Where(w => w.PoziceZakazky.Equals(pozice.PoziceID)).ToList();
                    entity.PoziceZakazekDorny.RemoveRange(dorn);
                    entity.SaveChanges();
                }

                #endregion

                // FirstOrDefault returns null when no row matches, and the next line then throws
                // before the final SaveChanges, leaving only the deletions above saved.
                var pz = entity.PoziceZakazek.Where(p => p.PoziceZakazkyID.Equals(pozice.PoziceID)).FirstOrDefault();

                pz.Oznaceni = pozice.Oznaceni;
                pz.Poznamka = pozice.Poznamka;
                // HotSestava and Otvirani are dereferenced for their IDs, so both must be
                // non-null.
                pz.HotovaSestava = pozice.HotSestava.HSestavaID;
                pz.Otvirani = pozice.Otvirani.OtviraniID;
                pz.SmerOtvirani = pozice.SmerOtvirani;
                pz.Mnozstvi = (int)pozice.Mnozstvi;
                pz.Dorn = pozice.Dorn;
                pz.Barva = pozice.Barva;
                pz.Zamykatelny = pozice.Zamykatelny;
                pz.Krytky = pozice.Krytky;
                pz.Klika = pozice.Klika;
                pz.KlikaID = pozice.KlikaID;

                #region refresh kliky a sloupce

                //kliky
                // As in AddPoziceZakazky, the default first-leaf handle row needs a handle ID: a
                // position without a handle keeps none.
                if (kliky.Count < 1 && !pz.KlikaID.Equals(Guid.Empty))
                {
                    var newPzkl = new PoziceZakazekKliky();
                    newPzkl.PoziceZakazkyKlikaID = Guid.NewGuid();
                    newPzkl.PoziceZakazky = pz.PoziceZakazkyID;
                    newPzkl.Klika = pz.KlikaID;
                    // The default handle row is stored with Kridlo 0 and the default dorn row with
                    // Kridlo 1; list entries keep whatever Kridlo they carry.
                    newPzkl.Kridlo = 0;
                    entity.PoziceZakazekKliky.Add(newPzkl);
                }
                else
                {
                    // List entries are copied field by field into new rows with fresh IDs and this
                    // position's ID, so the passed objects themselves are not added to the
                    // context.
                    kliky.ForEach((k) =>
                    {
                        var newkl = new PoziceZakazekKliky()
                        {
                            PoziceZakazkyKlikaID = Guid.NewGuid(),
                            PoziceZakazky = pz.PoziceZakazkyID,
                            Klika = k.Klika,
                            Kridlo = k.Kridlo
                        };
                        entity.PoziceZakazekKliky.Add(newkl);
                    });
                }

                //dorny
                if (dorny.Count < 1)
                {
                    // Unlike the handle default, this dorn row is added whenever the list is
                    // empty, whatever pz.Dorn holds.
                    var newPzd = new PoziceZakazekDorny();
                    newPzd.PoziceZakazkyDornID = Guid.NewGuid();
                    newPzd.PoziceZakazky = pz.PoziceZakazkyID;
                    newPzd.Dorn = pz.Dorn;
                    newPzd.Kridlo = 1;
                    entity.PoziceZakazekDorny.Add(newPzd);
                }
                else
                {
                    dorny.ForEach((d) =>
                    {
                        var newd = new PoziceZakazekDorny()
                        {
                            PoziceZakazkyDornID = Guid.NewGuid(),
                            PoziceZakazky = pz.PoziceZakazkyID,
                            Dorn = d.Dorn,
                            Kridlo = d.Kridlo
                        };
                        entity.PoziceZakazekDorny.Add(newd);
                    });
                }

                //rozmery
                for (int i = 0; i < 8; i++)
                {
                    // Index i of pozice.Kridla maps to the row whose PoradiKridla is i + 1, so
                    // index 0 updates leaf 1 and index 7 updates leaf 8. A missing row leaves
                    // rozmery null, and the next line throws.
                    var rozmery = pz.RozmeryPoziceZakazek.Where(r => r.PoradiKridla == i + 1).FirstOrDefault();
                    // Casting a double to decimal throws OverflowException for NaN, infinity or
                    // values beyond decimal's range.
                    rozmery.Rozmer1 = (decimal)pozice.Kridla[i].Rozmer1;
                    rozmery.Rozmer2 = (decimal)pozice.Kridla[i].Rozmer2;
                    rozmery.Rozmer3 = (decimal)pozice.Kridla[i].Rozmer3;
                    rozmery.Rozmer4 = (decimal)pozice.Kridla[i].Rozmer4;
                    rozmery.Rozmer5 = (decimal)pozice.Kridla[i].Rozmer5;
                    rozmery.Rozmer6 = (decimal)pozice.Kridla[i].Rozmer6;
                    rozmery.Rozmer7 = (decimal)pozice.Kridla[i].Rozmer7;
                    rozmery.Rozmer8 = (decimal)pozice.Kridla[i].Rozmer8;
                }

                #endregion

                // One save commits the field edits, the new handle and dorn rows and the dimension
                // updates together.
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Technical edit. origPozice must be the snapshot of the position before editing, since
        /// every recorded change is measured against it. Its Kridla list needs at least as many
        /// entries as pozice.Kridla.
        /// </summary>
        public void EditPoziceZakazkyTech(PoziceZakazkyStore pozice, PoziceZakazkyStore origPozice, List<PoziceZakazekKliky> kliky, List<PoziceZakazekDorny> dorny)
        {
            using (var entity = new SeldaNorEntities())
            {
                #region smazat dorny a kliky

                if (entity.PoziceZakazekKliky.Any(w => w.PoziceZakazky.Equals(pozice.PoziceID)))
                {
                    var kliks = entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(pozice.PoziceID)).ToList();
                    entity.PoziceZakazekKliky.RemoveRange(kliks);
                    entity.SaveChanges();
                }

                if (entity.PoziceZakazekDorny.Any(w => w.PoziceZakazky.Equals(pozice.PoziceID)))
                {
                    var dorn = entity.PoziceZakazekDorny.Where(w => w.PoziceZakazky.Equals(pozice.PoziceID)).ToList();
                    entity.PoziceZakazekDorny.RemoveRange(dorn);
                    entity.SaveChanges();
                }

                #endregion

                // All existing change rows for the position are dropped, so each call replaces the
                // recorded changes rather than adding to them.
                var chanes = entity.PoziceZakazekDataZmeny.Where(p => p.PoziceZakazek.Equals(pozice.PoziceID)).ToList();
                // Dimension change rows are found through the GUID stored in each data-change
                // row's Hodnota, so they must be collected before the data-change rows are
                // removed; the two removals then go out with the SaveChanges below.
                // The GUIDs are taken out of the loaded rows first: a query can hold a list of
                // values, not of entities.
                var chaneHodnoty = chanes.Select(pd => pd.Hodnota).ToList();
                var chanerozm = entity.PoziceZakazekRozmeryZmeny.Where(p => chaneHodnoty.Contains(p.PoziceZakazekRozmeryZmenyID)).ToList();
                entity.PoziceZakazekDataZmeny.RemoveRange(chanes);
                entity.PoziceZakazekRozmeryZmeny.RemoveRange(chanerozm);

                // As in the plain edit, this row must exist. Only the label is written to it; the
                // other values go into change rows after the save.
                var pz = entity.PoziceZakazek.Where(p => p.PoziceZakazkyID.Equals(pozice.PoziceID)).FirstOrDefault();

                pz.Oznaceni = pozice.Oznaceni;

                #region refresh kliky a sloupce

                //kliky
                if (kliky.Count < 1)
                {
                    // Unlike the plain edit, the default first-leaf handle row is only added when the
                    // item has a handle.
                    if (pozice.Klika)
                    {
                        var newPzkl = new PoziceZakazekKliky();
                        newPzkl.PoziceZakazkyKlikaID = Guid.NewGuid();
                        newPzkl.PoziceZakazky = pz.PoziceZakazkyID;
                        newPzkl.Klika = pozice.KlikaID;
                        newPzkl.Kridlo = 0;
                        entity.PoziceZakazekKliky.Add(newPzkl);
                    }
                }
                else
                {
                    kliky.ForEach((k) =>
                    {
                        var newkl = new PoziceZakazekKliky()
                        {
                            PoziceZakazkyKlikaID = Guid.NewGuid(),
                            PoziceZakazky = pz.PoziceZakazkyID,
                            Klika = k.Klika,
                            Kridlo = k.Kridlo
                        };
                        entity.PoziceZakazekKliky.Add(newkl);
                    });
                }

                //dorny
                if (dorny.Count < 1)
                {
                    // The default dorn row is gated by the same pozice.Klika flag as the default
                    // handle row and copies pozice.Dorn.
                    if (pozice.Klika)
                    {
                        var newPzd = new PoziceZakazekDorny();
                        newPzd.PoziceZakazkyDornID = Guid.NewGuid();
                        newPzd.PoziceZakazky = pz.PoziceZakazkyID;
                        newPzd.Dorn = pozice.Dorn;
                        newPzd.Kridlo = 1;
                        entity.PoziceZakazekDorny.Add(newPzd);
                    }
                }
                else
                {
                    dorny.ForEach((d) =>
                    {
                        var newd = new PoziceZakazekDorny()
                        {
                            PoziceZakazkyDornID = Guid.NewGuid(),
                            PoziceZakazky = pz.PoziceZakazkyID,
                            Dorn = d.Dorn,
                            Kridlo = d.Kridlo
                        };
                        entity.PoziceZakazekDorny.Add(newd);
                    });
                }

                #endregion

                // This save commits the change-row deletions, the label and the rebuilt handle and
                // dorn rows. The new change rows are written afterwards, outside this context.
                entity.SaveChanges();
            }

            //ať to vám zůstane takhle divně složitě
            List<PoziceZakazekDataZmeny> dataToAdd = new List<PoziceZakazekDataZmeny>();

            // Each call gets the position ID, the original and edited value of one field, and a
            // code. The codes 2001 to 2012 lie below the 20101-and-up range that GetVstupVal
            // builds for dimensions.
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.HotSestava.HSestavaID, pozice.HotSestava.HSestavaID, 2001);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.TypSestavy, pozice.TypSestavy, 2002);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Otvirani.OtviraniID, pozice.Otvirani.OtviraniID, 2003);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.SmerOtvirani, pozice.SmerOtvirani, 2004);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Mnozstvi, pozice.Mnozstvi, 2005);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Dorn, pozice.Dorn, 2006);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Barva, pozice.Barva, 2007);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Zamykatelny, pozice.Zamykatelny, 2008);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Krytky, pozice.Krytky, 2009);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Klika, pozice.Klika, 2010);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.Poznamka, pozice.Poznamka, 2011);
            AddChangedDataPozice(ref dataToAdd, pozice.PoziceID, origPozice.KlikaID, pozice.KlikaID, 2012);

            //z nějakýho důvodu nebylo možný měnit nic jinýho než Hodnota... tak to řeším
            List<PoziceZakazekRozmeryZmeny> rozmeryToAdd = new List<PoziceZakazekRozmeryZmeny>();

            string connectionString = GetConnectionString();

            // Each changed dimension adds to both lists: one row in rozmeryToAdd with the new
            // value and one entry in dataToAdd pointing at it.
            AddChangedDataRozmery(ref dataToAdd, ref rozmeryToAdd, pozice, origPozice);

            // Dimension change rows are inserted before the data change rows whose Hodnota holds
            // their IDs. An empty list skips its bulk insert.
            if (rozmeryToAdd.Count > 0)
                BulkInsert<PoziceZakazekRozmeryZmeny>(connectionString, "PoziceZakazekRozmeryZmeny", rozmeryToAdd);

            if (dataToAdd.Count > 0)
                BulkInsert<PoziceZakazekDataZmeny>(connectionString, "PoziceZakazekDataZmeny", dataToAdd);
        }

        private void AddChangedDataRozmery(ref List<PoziceZakazekDataZmeny> data, ref List<PoziceZakazekRozmeryZmeny> rozmerydata, PoziceZakazkyStore pozice, PoziceZakazkyStore origPozice)
        {
            // Walks the leaves up to pozice.Kridla.Count and compares each of the eight dimensions
            // by exact double inequality, so any difference counts as a change. For example, leaf
            // index 1 with only Rozmer2 changed adds one pair of rows coded 20202.
            for (int i = 0; i < pozice.Kridla.Count; i++)
            {
                if (pozice.Kridla[i].Rozmer1 != origPozice.Kridla[i].Rozmer1)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer1, i, 1);
                if (pozice.Kridla[i].Rozmer2 != origPozice.Kridla[i].Rozmer2)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer2, i, 2);
                if (pozice.Kridla[i].Rozmer3 != origPozice.Kridla[i].Rozmer3)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer3, i, 3);
                if (pozice.Kridla[i].Rozmer4 != origPozice.Kridla[i].Rozmer4)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer4, i, 4);
                if (pozice.Kridla[i].Rozmer5 != origPozice.Kridla[i].Rozmer5)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer5, i, 5);
                if (pozice.Kridla[i].Rozmer6 != origPozice.Kridla[i].Rozmer6)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer6, i, 6);
                if (pozice.Kridla[i].Rozmer7 != origPozice.Kridla[i].Rozmer7)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer7, i, 7);
                if (pozice.Kridla[i].Rozmer8 != origPozice.Kridla[i].Rozmer8)
                    AddChangedRozmerToLists(ref data, ref rozmerydata, pozice.PoziceID, pozice.Kridla[i].Rozmer8, i, 8);
            }
        }

        /// <summary>
        /// Builds a linked pair: a dimension change row holding the new value as decimal, and a
        /// data change row for the position whose Hodnota is that row's new GUID and whose Vstup
        /// encodes leaf and dimension.
        /// </summary>
        private void AddChangedRozmerToLists(ref List<PoziceZakazekDataZmeny> data, ref List<PoziceZakazekRozmeryZmeny> rozmerydata, Guid PoziceID, double Rozmer, int i, int RozmerIdx)
        {
            PoziceZakazekRozmeryZmeny rozm = new PoziceZakazekRozmeryZmeny();
            rozm.PoziceZakazekRozmeryZmenyID = Guid.NewGuid();
            // The cast throws OverflowException for NaN, infinity or values outside decimal's
            // range.
            rozm.Hodnota = (decimal)Rozmer;

            rozmerydata.Add(rozm);

            PoziceZakazekDataZmeny chg = new PoziceZakazekDataZmeny();
            chg.PoziceZakazekDataZmenyID = Guid.NewGuid();
            chg.PoziceZakazek = PoziceID;
            //(i + 1) každý křídlo, idx (počínaje 1, 2, 3) pro výšku, šířku a množství
            chg.Vstup = GetVstupVal(i, RozmerIdx);
            chg.Hodnota = rozm.PoziceZakazekRozmeryZmenyID;

            data.Add(chg);
        }

        public int GetVstupVal(int i, int v)
        {
            // Leaf index i is 0-based, so i = 0 and v = 3 give 20000 + 100 + 3 = 20103. The
            // callers here pass v from 1 to 8, so each leaf owns its own hundred.
            return 20000 + ((i + 1) * 100) + v;
        }
        #endregion
        #endregion
    }
}
