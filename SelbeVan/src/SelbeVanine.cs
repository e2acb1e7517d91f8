/*
 * Wraps data access for Vlastnosti, Podskupiny and Varianty records through the SeldaNorEntities
 * context, plus a reflection-driven bulk insert into a SQLite table. Each entity method opens its
 * own context in a using block, runs one query or one change and disposes the context, so these
 * methods share no state and can be called in any order. ExistsVariantaKlic can test a key before
 * AddVarianta or EditVarianta. DeleteVarianta removes dependent rows before the variant itself,
 * and CopyVarianta clones a variant with its parts, data rows, property links and values inside
 * one database transaction. BulkInsert bypasses the context and works on a raw connection string,
 * such as the one GetConnectionString returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        private const String conn_str = "connection string";

        /// <summary>
        /// None of the methods shown keep a context or connection past their own call, so Dispose
        /// only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provider connection string of the "SeldaNorEntities" entry of the application config.
        /// </summary>
        public static string GetConnectionString()
        {
            return new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(System.Configuration.ConfigurationManager.ConnectionStrings["SeldaNorEntities"].ConnectionString).ProviderConnectionString;
        }

        /// <summary>
        /// Inserts the rows into the table in one transaction, on its own connection. Columns are
        /// the scalar properties of T that the table has; values go in as parameters.
        /// </summary>
        public static void BulkInsert<T>(string connStr, string table, IEnumerable<T> rows)
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(connStr))
            {
                conn.Open();
                var sloupce = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (var info = new System.Data.SQLite.SQLiteCommand("PRAGMA table_info([" + table + "])", conn))
                using (var reader = info.ExecuteReader())
                    while (reader.Read()) sloupce.Add(reader.GetString(1));
                // Keeps only readable and writable properties that the table has and whose type
                // IsScalar accepts. For example, T with Id, Name and Tags (List<string>) against
                // columns id and name yields Id and Name, and the command becomes INSERT INTO [t]
                // ([Id], [Name]) VALUES (@p0, @p1).
                var props = typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && sloupce.Contains(p.Name) && IsScalar(p.PropertyType)).ToList();
                using (var tran = conn.BeginTransaction())
                using (var cmd = new System.Data.SQLite.SQLiteCommand(string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", table,
                    string.Join(", ", props.Select(p => "[" + p.Name + "]")), string.Join(", ", props.Select((p, i) => "@p" + i))), conn, tran))
                {
                    // Parameters are created once and only their values change per row. Parameter
                    // i always pairs with props[i], because both lists are built from the same
                    // ordered props list.
                    for (int i = 0; i < props.Count; i++) cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@p" + i));
                    foreach (T row in rows)
                    {
                        // A null property value is sent as DBNull.Value so the column receives SQL
                        // NULL.
                        for (int i = 0; i < props.Count; i++) cmd.Parameters[i].Value = props[i].GetValue(row) ?? DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                    // Nothing is committed until every row has been inserted. An empty rows
                    // sequence commits an empty transaction.
                    tran.Commit();
                }
            }
        }

        private static bool IsScalar(Type t)
        {
            // Unwraps Nullable<T> first, so int? and DateTime? count as scalar just like int and
            // DateTime.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Guid) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(byte[]);
        }

        #region Vlastnosti
        public List<Vlastnosti> GetVlastnostiList()
        {
            List<Vlastnosti> vlist = new List<Vlastnosti>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Loads every Vlastnosti row, sorted by Nazev, and materializes it before the
                // context is disposed.
                vlist = entity.Vlastnosti.OrderBy(v => v.Nazev).ToList();
            }
            return vlist;
        }

        public List<Vlastnosti> GetVlastnostiTypList(int p)
        {
            List<Vlastnosti> vlist = new List<Vlastnosti>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Filters on the Typ column equal to p, sorted by Nazev.
                vlist = entity.Vlastnosti.Where(v => v.Typ.Value == p).OrderBy(v => v.Nazev).ToList();
            }
            return vlist;
        }

        public List<Vlastnosti> GetAvailableVlastnostiTypList(Guid pskup)
        {
            List<Vlastnosti> vlist = new List<Vlastnosti>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Follows the link rows of the given subgroup to their Vlastnosti and keeps only
                // those whose Typ equals 4. No sort is applied.
                vlist = entity.Vlastnosti2PodskupinySkupin.Where(vps => vps.PodskupinaSkupiny == pskup).Select(v => v.Vlastnosti).Where(v => v.Typ == 4).ToList();
            }
            return vlist;
        }

        public static bool ExistsVlastnostNazev(String nazev)
        {
            bool ret;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Both sides are lowercased before comparing, so "Barva" and "barva" count as the
                // same name.
                ret = entity.Vlastnosti.Any(v => v.Nazev.ToLower().CompareTo(nazev.ToLower()) == 0);
            }
            return ret;
        }

        /// <summary>
        /// Does not check for an existing name itself; ExistsVlastnostNazev is the separate check.
        /// The new row gets a fresh Guid key.
        /// </summary>
        public void AddVlastnost(string nazev,int typ)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Vlastnosti vlnst = new Vlastnosti();
                vlnst.VlastnostID = Guid.NewGuid();
                vlnst.Nazev = nazev;
                vlnst.Typ = typ;
                entity.Vlastnosti.Add(vlnst);
                entity.SaveChanges();
            }
        }
        #endregion

        #region Podskupiny
        public List<Podskupiny> GetPodskupinyList()
        {
            List<Podskupiny> vlist = new List<Podskupiny>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Subgroups are sorted by Klic, not by name.
                vlist = entity.Podskupiny.OrderBy(p => p.Klic).ToList();
            }
            return vlist;
        }

        public List<Vlastnosti> GetVlastnostiPodskupinyNotAssignedList(Guid PodskupinaSkupinyID)
        {
            List<Vlastnosti> vlist = new List<Vlastnosti>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Set difference: every Vlastnosti row minus those linked to the given subgroup
                // through Vlastnosti2PodskupinySkupin, sorted by Nazev.
                vlist = entity.Vlastnosti.Except(entity.Vlastnosti2PodskupinySkupin.Where(v => v.PodskupinaSkupiny.CompareTo(PodskupinaSkupinyID) == 0).Select(va=>va.Vlastnosti)).OrderBy(vx => vx.Nazev).ToList();
            }
            return vlist;
        }
        #endregion

        #region Varianty

        public static bool ExistsVariantaKlic(string Oznaceni, Guid VariantaID)
        {
            bool ret;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Guid.Empty stands for a variant that has no row yet, so there is nothing to
                // exclude. Otherwise the variant's own row is excluded, so keeping its key
                // unchanged during an edit is not reported as a clash. For example, editing
                // variant A with key X1 returns true only if some other variant has key x1.
                if (!VariantaID.Equals(Guid.Empty))
                {
                    ret = entity.Varianty.Any(v => v.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && v.VariantaID.CompareTo(VariantaID) != 0);
                }
                else
                {
                    ret = entity.Varianty.Any(v => v.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
                }
            }
            return ret;
        }

        public void AddVarianta(string nazev, string klic, string poznamka)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Varianty varianta = new Varianty();
                varianta.VariantaID = Guid.NewGuid();
                varianta.Nazev = nazev;
                varianta.Klic = klic;
                varianta.Poznamka = poznamka;
                entity.Varianty.Add(varianta);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// VariantaID must name an existing variant. FirstOrDefault returns null otherwise, and the
        /// first assignment then throws. The key is not checked for duplicates here.
        /// </summary>
        public void EditVarianta(Guid VariantaID, string nazev, string klic, string poznamka)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Varianty var = entity.Varianty.Where(va => va.VariantaID.CompareTo(VariantaID) == 0).FirstOrDefault();
                var.Nazev = nazev;
                var.Klic = klic;
                var.Poznamka = poznamka;
                entity.SaveChanges();
            }
        }

        public void DeleteVarianta(Guid VariantaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {

                // Dependent rows are gathered from the variant's navigation collections before
                // anything is removed.
                Varianty var = entity.Varianty.Where(va => va.VariantaID.CompareTo(VariantaID) == 0).FirstOrDefault();
                List<Dily2Varianty> d2vlist = var.Dily2Varianty.ToList();
                List<Vlastnosti2Varianty> v2vlist = var.Vlastnosti2Varianty.ToList();
                List<Zakaznici2Varianty> z2vlist = var.Zakaznici2Varianty.ToList();
                // DataVarianty rows hang off this variant's Dily2Varianty rows through
                // DilVarianty, so they are found by the part-link IDs and removed first, ahead of
                // the part links they reference.
                List<DataVarianty> dvlist = entity.DataVarianty.Where(w => entity.Dily2Varianty.Where(wv => wv.Varianta.Equals(VariantaID)).Select(s => s.Dily2VariantyID).Contains(w.DilVarianty)).ToList();
                entity.DataVarianty.RemoveRange(dvlist);
                entity.Dily2Varianty.RemoveRange(d2vlist);
                entity.Vlastnosti2Varianty.RemoveRange(v2vlist);
                entity.Zakaznici2Varianty.RemoveRange(z2vlist);
                // The first SaveChanges writes all dependent deletions before the variant row is
                // removed in a second SaveChanges. The variant is therefore deleted only after no
                // link rows point to it.
                entity.SaveChanges();
                entity.Varianty.Remove(var);
                entity.SaveChanges();
            }
        }

        public void CopyVarianta(string nazev, string klic, string poznamka, Guid VariantaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {

                // The source is loaded before the transaction starts. Its navigation collections
                // are read inside the try block.
                Varianty var = entity.Varianty.Where(va => va.VariantaID.CompareTo(VariantaID) == 0).FirstOrDefault();

                using (var dbContextTransaction = entity.Database.BeginTransaction())
                {
                    try
                    {
                        var newvar = new Varianty();
                        newvar.VariantaID = Guid.NewGuid();
                        newvar.Nazev = nazev;
                        newvar.Klic = klic;
                        newvar.Poznamka = poznamka;

                        entity.Varianty.Add(newvar);

                        //Copying Dily2Varianty
                        List<Dily2Varianty> d2vlist = new List<Dily2Varianty>(var.Dily2Varianty.Count());
                        // Loads the data rows of all source parts in one query, so the per-part
                        // loop below filters them in memory instead of querying once per part.
                        List<DataVarianty> old_dvnlist = entity.DataVarianty.Where(w => entity.Dily2Varianty.Where(ws => ws.Varianta.Equals(VariantaID)).Select(s => s.Dily2VariantyID).ToList().Contains(w.DilVarianty)).ToList();
                        // The values that the source's data rows and property links point to load
                        // in one round trip as well.
                        List<Guid> old_hodIDs = old_dvnlist.Select(o => o.HodnotaVlastnosti).Concat(var.Vlastnosti2Varianty.Select(v => v.HodnotaVlastnosti)).ToList();
                        List<HodnotyVlastnosti> old_hvnlist = entity.HodnotyVlastnosti.Where(w => old_hodIDs.Contains(w.HodnotaVlastnostiID)).ToList();
                        // Each value is copied under a new key, so the copy never shares a value
                        // with the source; a row without a value (Guid.Empty) stays without one.
                        Func<Guid, Guid> copyHodnota = hodID => {
                            HodnotyVlastnosti ohv = old_hvnlist.FirstOrDefault(o => o.HodnotaVlastnostiID == hodID);
                            if (ohv == null)
                                return Guid.Empty;
                            HodnotyVlastnosti hnew = new HodnotyVlastnosti();
                            hnew.HodnotaVlastnostiID = Guid.NewGuid();
                            hnew.Hodnota = ohv.Hodnota;
                            hnew.Vlastnost = ohv.Vlastnost;
                            entity.HodnotyVlastnosti.Add(hnew);
                            return hnew.HodnotaVlastnostiID;
                        };
                        // 1000 is only the initial list capacity, not a limit.
                        List<DataVarianty> dvnlist = new List<DataVarianty>(1000);
                        var.Dily2Varianty.ToList().ForEach(d => {
                            // Each copied part link gets a new key and points to the new variant,
                            // while Dil and Mnozstvi keep the source's values.
                            Dily2Varianty dnew = new Dily2Varianty();
                            dnew.Dily2VariantyID = Guid.NewGuid();
                            dnew.Dil = d.Dil;
                            dnew.Varianta = newvar.VariantaID;
                            // The source's time stamp keeps the parts in their order.
                            dnew.TimeStmp = d.TimeStmp;
                            dnew.Mnozstvi = d.Mnozstvi;
                            d2vlist.Add(dnew);

                            // Picks the data rows belonging to this source part, matched by the
                            // old part-link ID. Each copy then points to dnew's new ID instead.
                            List<DataVarianty> old_dvlist = old_dvnlist.Where(o => o.DilVarianty == d.Dily2VariantyID).ToList();
                            old_dvlist.ForEach(od => {
                                DataVarianty oldd = od;
                                DataVarianty newd = new DataVarianty();
                                newd.DataVariantyID = Guid.NewGuid();
                                newd.DilVarianty = dnew.Dily2VariantyID;
                                newd.Vlastnost = oldd.Vlastnost;
                                newd.HodnotaVlastnosti = copyHodnota(oldd.HodnotaVlastnosti);
                                dvnlist.Add(newd);
                            });

                        });
                        // The new rows are only queued here; nothing reaches the database before
                        // the SaveChanges below.
                        entity.Dily2Varianty.AddRange(d2vlist);
                        entity.DataVarianty.AddRange(dvnlist);

                        //Copying Vlastnosti2Varianty
                        List<Vlastnosti2Varianty> v2vlist = new List<Vlastnosti2Varianty>(var.Vlastnosti2Varianty.Count());
                        var.Vlastnosti2Varianty.ToList().ForEach(v => {
                            Vlastnosti2Varianty vnew = new Vlastnosti2Varianty();
                            vnew.Vlastnosti2VariantyID = Guid.NewGuid();
                            vnew.Varianta = newvar.VariantaID;
                            vnew.Vlastnost = v.Vlastnost;
                            vnew.HodnotaVlastnosti = copyHodnota(v.HodnotaVlastnosti);
                            v2vlist.Add(vnew);
                        });
                        entity.Vlastnosti2Varianty.AddRange(v2vlist);
                        // One SaveChanges writes the new variant, part links, data rows, values
                        // and property links together inside the open transaction.
                        entity.SaveChanges();

                        // The transaction is committed only after SaveChanges succeeds, so a
                        // failed save leaves nothing behind.
                        dbContextTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        // A failure anywhere in the copy, including a missing source variant, ends
                        // here, and no new variant, part or value row stays in the database; the
                        // caller gets the exception.
                        dbContextTransaction.Rollback();
                        throw;
                    }

                }
            }
        }

        #endregion
    }
}
