/*
 * Holds the data edited for one wing shape: a list of KERozmer dimensions, a group identifier and
 * name, and the shape itself. The constructors give an empty list, eight fresh placeholders, or a
 * field-by-field copy of another instance's dimensions. PrepData writes the edited dimensions back
 * into TvarKridla.Rozmery. DeepCopy() builds a copy whose shape is deep-copied and whose Rozmery
 * are rebuilt from that copied shape's dimensions, padded to eight.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SeldaNor.DataEng;
using System.Linq;

namespace MelraTo
{
    /// <summary>
    /// Třída obsahující potřebné data pro uživatelské rozhraní dialogu KridloEditWindow.
    /// Klasa obsahuje hlavně kolekci rozměrů Rozmery, skupinu do které dialog náleží Skupina a název této skupiny.
    /// </summary>
    public class KridloEditData
    {
        ///<summary>Vektor s názvy, aliasy, hodnotami a priznaky rozměrů.</summary>
        public List<KERozmer> Rozmery { get; set; }
        ///<summary>Skupina dialogu.</summary>
        public Guid Skupina { get; set; }
        ///<summary>Název skupiny dialogu.</summary>
        public String SkupinaNazev { get; set; }
        ///<summary>Tvar křídla.</summary>
        public Tvar TvarKridla { get; set; }

        ///<summary>Výchozí konstruktor.</summary>
        public KridloEditData()
        {
            // The list starts empty with capacity eight, and TvarKridla stays null until set.
            Rozmery = new List<KERozmer>(8);
            Skupina = Guid.Empty;
            SkupinaNazev = String.Empty;
        }

        ///<summary>Konstruktor s tvarem křídla.</summary>
        public KridloEditData(Tvar aTvarKridla)
        {
            Rozmery = new List<KERozmer>(8);
            TvarKridla = aTvarKridla;
            Skupina = Guid.Empty;
            SkupinaNazev = String.Empty;
            for (int i = 0; i < 8; i++)
            {
                // Each placeholder starts with OrigHodnota at -1.0, as set by the KERozmer
                // constructor.
                Rozmery.Add(new KERozmer());
            }
        }

        ///<summary>Kopírovací konstruktor. Jen první úroveň.</summary>
        public KridloEditData(KridloEditData ked)
        {
            // With a null argument every property keeps its default, so Rozmery stays null.
            if (ked != null)
            {
                Rozmery = new List<KERozmer>(8);
                Skupina = ked.Skupina;
                SkupinaNazev = ked.SkupinaNazev;
                TvarKridla = ked.TvarKridla;
                // If ked.Rozmery is null, the lifted comparison is false, so the loop does not run
                // and the list stays empty; TvarKridla is shared, not copied.
                for (int i = 0; i < ked.Rozmery?.Count; i++)
                {
                    Rozmery.Add(new KERozmer()
                    {
                        Alias = ked.Rozmery[i].Alias,
                        Hodnota = ked.Rozmery[i].Hodnota,
                        MaxHodnota = ked.Rozmery[i].MaxHodnota,
                        MinHodnota = ked.Rozmery[i].MinHodnota,
                        Nazev = ked.Rozmery[i].Nazev,
                        OrigHodnota = ked.Rozmery[i].OrigHodnota,
                        Zadany = ked.Rozmery[i].Zadany,
                        Vypocitany = ked.Rozmery[i].Vypocitany
                    });
                }
            }
        }

        ///<summary>Přepíše příslušné rozměry v TvarKridla.
        ///může to být i více rozměrů než je v Rozmery</summary>
        public void PrepData()
        {
            // Only the shorter count is copied: 8 edited against 6 in the shape copies indexes 0
            // to 5. The shape then holds the same KERozmer objects as Rozmery.
            for(int i = 0; i < (Rozmery.Count > TvarKridla.Rozmery.Count ? TvarKridla.Rozmery.Count : Rozmery.Count); i++)
                TvarKridla.Rozmery[i] = Rozmery[i];
        }

        ///<summary>Metoda k dladění
        ///</summary>
        public void Show(String par = "")
        {
            Trace.WriteLine("Rozmery: num = " + par);
            // The loop runs over a fixed eight, so Rozmery needs at least eight entries whenever
            // the shape has a dimension list.
            for (int j = 0; j < 8; j++)
                if (TvarKridla?.Rozmery != null)
                    Trace.WriteLine(String.Format("Rozmer[{0}] = {1}", j, Rozmery[j].Hodnota) +
                            (j < TvarKridla.Rozmery.Count ?
                            String.Format("  TvarKridla.Rozmery[{0}] = {1}", j, TvarKridla.Rozmery[j].Hodnota) :
                            String.Empty)
                        );
        }

        ///<summary>Hluboké kopírování objektu přes jeho obalovači prostředek.</summary> 
        public void DeepCopy(KridloEditData ked)
        {
            Skupina = new Guid(ked.Skupina.ToByteArray());
            SkupinaNazev = String.Copy(ked.SkupinaNazev);
            TvarKridla = (Tvar)ked.TvarKridla.DeepCopy();
        }

        ///<summary>Hluboké kopírování objektu přes jeho obalovači prostředek.</summary> 
        public KridloEditData DeepCopy()
        {
            KridloEditData ked = new KridloEditData();

            ked.Skupina = new Guid(Skupina.ToByteArray());
            ked.SkupinaNazev = String.Copy(SkupinaNazev);
            // The new instance owns a separate Tvar, so later edits to it do not reach the source
            // shape.
            ked.TvarKridla = (Tvar)TvarKridla.DeepCopy();
            ked.Rozmery = new List<KERozmer>(8);

            KERozmer[] rca = new KERozmer[8];
            // Cast requires every dimension of the shape to be a KERozmer, and CopyTo requires at
            // most eight of them.
            ked.TvarKridla.Rozmery.Cast<KERozmer>()
                        .Select(s => new KERozmer()
                        {
                            Alias = s.Alias,
                            Hodnota = s.Hodnota,
                            Nazev = s.Nazev,
                            Vypocitany = s.Vypocitany,
                            Zadany = s.Zadany,
                            MaxHodnota = s.MaxHodnota,
                            MinHodnota = s.MinHodnota,
                            OrigHodnota = s.OrigHodnota
                        })
                        .ToList()
                        .CopyTo(rca, 0);

            // ked.Rozmery was just created empty, so i is 8. A shape with 5 dimensions fills
            // rca[0..4] with copies and rca[5..7] with new placeholders.
            int i = 8 - ked.Rozmery.Count;
            for (int j = ked.TvarKridla.Rozmery.Count; j < i; j++)
                rca[j] = new KERozmer();

            // The result always has eight entries.
            ked.Rozmery = rca.ToList<KERozmer>();

            return ked;
        }
    }
}
