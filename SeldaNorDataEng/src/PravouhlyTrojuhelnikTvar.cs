/*
 * Models a right triangle with two entered legs, Rozmery[0] along the bottom and Rozmery[1] up the
 * right side, as DrawDimImage places them. CountRozmery derives both acute angles, the hypotenuse
 * and the perimeter into indices 2 to 5. GetObvod returns index 5, and DeepCopy clones the shape
 * with new Rozmer entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public class PravouhlyTrojuhelnikTvar : TrojuhelnikTvar
    {
        public PravouhlyTrojuhelnikTvar()
            : base()
        {
            // The base constructor runs first; the name, list, counts and ID set here overwrite
            // any values it gave these members.
            Nazev = "Pravoúhlý trojúhelník";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Úhel 1", false, true));
            Rozmery.Add(new Rozmer("Úhel 2", false, true));
            Rozmery.Add(new Rozmer("Rozměr 3", false, true));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 2;
            ID = new Guid("23b73384-67ca-4e6d-8a52-68dd37e49253");
        }
        protected override DrawingVisual DrawSimpleImage()
        {
            // The path goes from (110,35) down to (110,135) and left to (10,135), so the right
            // angle sits at (110,135).
            return DrawPolyLineImage(new Point(110, 35),
                                        new LineSegment(new Point(110, 135), true),
                                        new LineSegment(new Point(10, 135), true)
                                        );
        }

        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();
            DrawingContext dc = drw.RenderOpen();

            // Ram polyline
            DrawDimPolyLineImage(dc, new Point(110, 35),
                                        new LineSegment(new Point(110, 135), true),
                                        new LineSegment(new Point(20, 135), true)
                                        );

            double angle1 = 270;
            double angle2 = -10; // zarovnani kot sraze 
            double angle3 = 155;
            double kotaV = 50; // napozice y y

            //Rozmery
            DrawKota(dc, new System.Drawing.Point(20, 135), 90, PrepareRozmerText(useAlias)[0], 45, !Rozmery[0].Zadany, 0, 0, 0, false, 20, false);
            DrawKota(dc, new System.Drawing.Point(20, 120), 100, PrepareRozmerText(useAlias)[1], kotaV, !Rozmery[1].Zadany, angle1, angle2, angle3, false, 20, false);
            //uhly
            DrawUhel(dc, new Point(37, 135), new Point(30.0, 122), new System.Windows.Size(10, 11), 45, new Point(40, 120), PrepareRozmerText(useAlias)[2], false, SweepDirection.Counterclockwise, false);
            // Úhel 1 = atan(Rozmery[1]/Rozmery[0]) is the angle at the bottom-left vertex, where
            // its label sits near (37,135). Úhel 2 is labelled at the top vertex.
            DrawUhel(dc, new Point(97, 49), new Point(110.0, 54), new System.Windows.Size(10, 11), 45, new Point(82, 67), PrepareRozmerText(useAlias)[3], false, SweepDirection.Counterclockwise, false);
            //prepona
            DrawKota(dc, new System.Drawing.Point(35, -12), 135, PrepareRozmerText(useAlias)[4], 88, false, 312, angle2, angle3, true, 20, false);

            //Hilines
            List<PathFigure> hiLines = new List<PathFigure>();

            // Only the two legs map to edges; the hypotenuse and the derived values add no
            // segment.
            for (int i = 0; i < Rozmery.Count; i++)
            {
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(20, 135), new PathSegment[] { new LineSegment(new Point(110, 135), true) }, false));
                            break;
                        case 1:
                            hiLines.Add(new PathFigure(new Point(110, 35), new PathSegment[] { new LineSegment(new Point(110, 135), true) }, false));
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
                // Example: legs 30 and 40 give atan(40/30) = 53.13° for Úhel 1 and 90 - 53.13 =
                // 36.87 for Úhel 2. The hypotenuse is sqrt(900 + 1600) = 50 and the perimeter 30 +
                // 40 + 50 = 120. A zero Rozmery[0] gives Infinity and an angle of 90, not an
                // exception.
                double delta = Rozmery[1].Hodnota / Rozmery[0].Hodnota;
                delta = Math.Atan(delta);
                Rozmery[2].Hodnota = rad2deg(delta);
                Rozmery[2].Hodnota = Math.Round(Rozmery[2].Hodnota, 2);
                // Úhel 2 is computed from the already rounded Úhel 1, so the pair adds to 90 at
                // two decimals.
                Rozmery[3].Hodnota = 90 - Rozmery[2].Hodnota;
                Rozmery[3].Hodnota = Math.Round(Rozmery[3].Hodnota, 2);
                Rozmery[4].Hodnota = Math.Round(Math.Sqrt(Rozmery[0].Hodnota * Rozmery[0].Hodnota + Rozmery[1].Hodnota * Rozmery[1].Hodnota), 2);
                Rozmery[5].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota + Rozmery[4].Hodnota;

            }
            catch (Exception)
            {
                // Failures such as a list shorter than six entries reset all four derived values
                // to NaN.
                Rozmery[2].Hodnota = Double.NaN;
                Rozmery[3].Hodnota = Double.NaN;
                Rozmery[4].Hodnota = Double.NaN;
                Rozmery[5].Hodnota = Double.NaN;
            }
        }

        public override double GetObvod()
        {
            return Rozmery[5].Hodnota;
        }
        public override object DeepCopy()
        {
            // The clone is built by both constructors, then receives this shape's ID, name and a
            // new Rozmer for every entry.
            var other = new PravouhlyTrojuhelnikTvar()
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
