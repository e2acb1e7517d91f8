/*
 * Models a rectangle whose top edge is a circular arc, with three entered values labelled on the
 * bottom, the side and the overall height. CountRozmery stores the rise of the arc in index 3.
 * From it, it derives the arc length, an angle and the perimeter at indices 4 to 6, and GetObvod
 * returns index 6. DeepCopy clones the shape with new Rozmer entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public class ObloukTvar : Tvar
    {
        public ObloukTvar()
            : base()
        {
            Nazev = "Oblouk";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Rozměr 3", true, false));
            // Steh is built like the inputs, but pocetZadavanychRozmeru is 3 and CountRozmery
            // overwrites it with Rozmery[2] - Rozmery[1].
            Rozmery.Add(new Rozmer("Steh", true, false));
            Rozmery.Add(new Rozmer("Délka oblouku", false, true));
            Rozmery.Add(new Rozmer("Úhel 1", false, true));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 3;
            ID = new Guid("2c22c958-32ce-4475-9cc7-4bbe11dc0ac3");
        }
        protected override DrawingVisual DrawSimpleImage()
        {
            // The arc from (10,60) back to (110,60) has radius 50 over a 100-unit chord. Swept
            // clockwise, it forms a half circle above the rectangle.
            return DrawPolyLineImage(new Point(110, 60),
                                     new LineSegment(new Point(110, 160), true),
                                     new LineSegment(new Point(10, 160), true),
                                     new LineSegment(new Point(10, 60), true),
                                     new ArcSegment(new Point(110, 60), new System.Windows.Size(50, 50), 180, false, SweepDirection.Clockwise, true)
                                     );
        }
        /// <summary>
        /// Vykreslí oblouk s kótami šířky, výšky boku a celkové výšky.
        /// </summary>
        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();
            DrawingContext dc = drw.RenderOpen();

            DrawDimPolyLineImage(dc, new Point(110, 60),
                                     new LineSegment(new Point(110, 160), true),
                                     new LineSegment(new Point(10, 160), true),
                                     new LineSegment(new Point(10, 60), true),
                                     new ArcSegment(new Point(110, 60), new System.Windows.Size(50, 50), 180, false, SweepDirection.Clockwise, true)
                                     );

            // The labels are prepared once and indexed below.
            List<string> texts = PrepareRozmerText(useAlias);
            // rozmer 1
            DrawKota(dc, new System.Drawing.Point(10, 160), 100, texts[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20, false);
            // rozmer 2 - bok
            DrawKota(dc, new System.Drawing.Point(10, 120), 100, texts[1], 55, !Rozmery[1].Zadany, 270, 0, 170, false, 20, false);
            // rozmer 3 - celkova vyska
            DrawKota(dc, new System.Drawing.Point(10, 120), 150, texts[2], 65, !Rozmery[2].Zadany, 270, -1 * 90 - 25, 180, true, 15, false);

            List<PathFigure> hiLines = new List<PathFigure>();
            // Index 2 gets the arc itself rather than a straight edge; indices 3 to 6 add nothing.
            for (int i = 0; i < Rozmery.Count; i++)
            {
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(10, 160), new PathSegment[] { new LineSegment(new Point(110, 160), true) }, false));
                            break;
                        case 1:
                            hiLines.Add(new PathFigure(new Point(110, 60), new PathSegment[] { new LineSegment(new Point(110, 160), true) }, false));
                            break;
                        case 2:
                            hiLines.Add(new PathFigure(new Point(10, 60), new PathSegment[] { new ArcSegment(new Point(110, 60), new System.Windows.Size(50, 50), 180, false, SweepDirection.Clockwise, true) }, false));
                            break;
                        default:
                            break;
                    }
                }
            }
            DrawHiLines(dc, hiLines);

            dc.Close();
            return drw;
        }
        public override void CountRozmery()
        {
            try
            {
                // The rise is the overall height minus the side height. The radius follows from
                // the chord Rozmery[0] and the rise: R = (steh² + (chord/2)²) / (2·steh). A zero
                // rise does not throw: R becomes Infinity and the arc length 2·0·Infinity becomes
                // NaN.
                double steh = Rozmery[2].Hodnota - Rozmery[1].Hodnota;
                double R = (steh * steh + (Rozmery[0].Hodnota / 2) * (Rozmery[0].Hodnota / 2)) / (2 * steh);
                // cosA ends up holding asin(chord/(2R)), the half angle of the arc. For positive
                // inputs chord/(2R) equals chord·steh / (steh² + (chord/2)²), which is at most 1,
                // so Asin stays defined.
                double cosA = Rozmery[0].Hodnota / (2 * R);
                cosA = Math.Asin(cosA);
                Rozmery[3].Hodnota = steh;
                // Example: 100, 100, 150 give steh 50 and R (2500 + 2500) / 100 = 50. Then asin(1)
                // = π/2, the arc length is π·50 = 157.08 and Úhel 1 is 90 + 90 = 180.
                Rozmery[4].Hodnota = 2 * cosA * R;
                Rozmery[4].Hodnota = Math.Round(Rozmery[4].Hodnota, 2); //delka oblouku zaokrouhl ihned
                Rozmery[5].Hodnota = rad2deg(cosA) + 90;
                Rozmery[5].Hodnota = Math.Round(Rozmery[5].Hodnota, 2);
                // Both sides have height Rozmery[1], hence the factor 2, and the rounded arc
                // length is added. The example gives 100 + 200 + 157.08 = 457.08.
                Rozmery[6].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota * 2 + Rozmery[4].Hodnota;
            }
            catch (Exception)
            {
                // Handles failures such as a list shorter than seven entries, not bad numbers; all
                // four derived values become NaN.
                Rozmery[3].Hodnota = Double.NaN;
                Rozmery[4].Hodnota = Double.NaN;
                Rozmery[5].Hodnota = Double.NaN;
                Rozmery[6].Hodnota = Double.NaN;

            }
        }
        public override double GetObvod()
        {
            return Rozmery[6].Hodnota;
        }

        /// <summary>
        /// Builds a fresh instance, copies ID and name, and gives the clone a new Rozmer per entry,
        /// so its values change independently.
        /// </summary>
        public override object DeepCopy()
        {
            var other = new ObloukTvar()
            {
                ID = new System.Guid(this.ID.ToByteArray()),
                Nazev = String.Copy(this.Nazev)
            };

            Rozmer[] arr = new Rozmer[this.Rozmery.Count];
            this.Rozmery.CopyTo(arr);
            other.Rozmery = arr.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return other;
        }
    }
}
