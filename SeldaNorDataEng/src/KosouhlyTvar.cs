/*
 * Models a four-sided shape from three entered dimensions, drawn with vertical left and right
 * edges, a horizontal bottom and a slanted top. The constructor fixes the order of Rozmery, and
 * the other members rely on it. CountRozmery fills indices 3 to 5 from 0 to 2, and GetObvod reads
 * index 5. DrawDimImage puts label i on the matching edge and passes edges 0 to 2 to DrawHiLines
 * when their Zadany is false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Linq;

namespace SeldaNor.DataEng
{
    public class KosouhlyTvar : Tvar
    {
        public KosouhlyTvar()
            : base()
        {
            Nazev = "Kosoúhlý";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Rozměr 3", true, false));
            Rozmery.Add(new Rozmer("Úhel 1", false, true));
            Rozmery.Add(new Rozmer("Rozměr 4", false, true));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            // pocetRozmeru follows the list length, six. The three inputs must come first because
            // CountRozmery reads indices 0 to 2 and writes 3 to 5.
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 3;
            ID = new Guid("f5dacd57-8809-4b1f-aafe-e90da6a2453c");
        }
        protected override DrawingVisual DrawSimpleImage()
        {
            return DrawPolyLineImage(new Point(20, 60),
                                     new LineSegment(new Point(120, 10), true),
                                     new LineSegment(new Point(120, 160), true),
                                     new LineSegment(new Point(20, 160), true)
                                     );
        }

        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();

            DrawingContext dc = drw.RenderOpen();

            // Ram polyline
            DrawDimPolyLineImage(dc, new Point(20, 61),
                                     new LineSegment(new Point(120, 11), true),
                                     new LineSegment(new Point(120, 161), true),
                                     new LineSegment(new Point(20, 161), true)
                                     );

            //Rozmery - kratsi hrany
            DrawKota(dc, new System.Drawing.Point(20, 161), 100, PrepareRozmerText(useAlias)[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20.0, false);

            //Rozmery-delsi hrany
            double angle1 = 270;
            double angle2 = 0;
            double angle3 = 181;
            double kotaV = 65;
            double kotapos1 = 15; //zadane
            // Both vertical labels start at (20,120). Index 1 uses length 100, a second angle of
            // -115 (-1*90-25) and kotapos1. Index 2 uses length 150, angle2 0 and position 20.0.
            DrawKota(dc, new System.Drawing.Point(20,120), 100, PrepareRozmerText(useAlias)[1], 55, !Rozmery[1].Zadany, angle1, -1 * 90-25, angle3, true, kotapos1, false);
            DrawKota(dc, new System.Drawing.Point(20,120), 150, PrepareRozmerText(useAlias)[2], kotaV, !Rozmery[2].Zadany, angle1, angle2, angle3, false, 20.0, false);
            
            //uhly
            DrawUhel(dc, new Point(20.0, 71), new Point(28, 57), new System.Windows.Size(10, 11), 120, new Point(33, 65), PrepareRozmerText(useAlias)[3], false, SweepDirection.Counterclockwise,false);

            //prepona
            DrawKota(dc, new System.Drawing.Point(20, -9), 90+20, PrepareRozmerText(useAlias)[4], 55, false, -26, 0, 63, true, kotapos1, false);

            //Hilines
            List<PathFigure> hiLines = new List<PathFigure>();

            // Only the three inputs map to an edge: 0 the bottom, 1 the left side, 2 the right
            // side. Derived indices fall to default and add nothing.
            for (int i = 0; i < Rozmery.Count; i++)
            {
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(20, 161), new PathSegment[]{new LineSegment(new Point(120,161), true)}, false));
                            break;
                        case 1:
                            hiLines.Add(new PathFigure(new Point(20, 60), new PathSegment[] { new LineSegment(new Point(20, 160), true) }, false));
                            break;
                        case 2:
                            hiLines.Add(new PathFigure(new Point(120, 10), new PathSegment[] { new LineSegment(new Point(120, 160), true) }, false));
                            break;
                       
                        default:
                            break;
                    }

                }
            }

            DrawHiLines(dc, hiLines);

            // Close commits the recorded drawing to drw; returning before it would leave the
            // visual without content.
            dc.Close();
            return drw;
            
        }

        public override void CountRozmery()
        {
            try
            {
                // Rozmery[0] acts as the distance between the parallel edges Rozmery[1] and
                // Rozmery[2]. Example: 100, 100, 150 give atan(50/100) = 26.57°, plus 90 for Úhel
                // 1 = 116.57. The slanted edge is sqrt(50² + 100²) = 111.80 and the perimeter 100
                // + 100 + 150 + 111.80 = 461.80. A zero Rozmery[0] does not throw, because double
                // division yields Infinity or NaN.
                double delta = (Rozmery[2].Hodnota - Rozmery[1].Hodnota) / Rozmery[0].Hodnota;
                delta = Math.Atan(delta);
                Rozmery[3].Hodnota = rad2deg(delta + Math.PI / 2);
                Rozmery[3].Hodnota = Math.Round(Rozmery[3].Hodnota, 2);
                Rozmery[4].Hodnota = Math.Round(Math.Sqrt((Rozmery[2].Hodnota - Rozmery[1].Hodnota) * (Rozmery[2].Hodnota - Rozmery[1].Hodnota) + Rozmery[0].Hodnota * Rozmery[0].Hodnota), 2);
                Rozmery[5].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota + Rozmery[2].Hodnota + Rozmery[4].Hodnota;
            }
            catch (Exception)
            {
                // Handles failures such as a list shorter than six entries; the derived values
                // become NaN and the inputs are left as they were.
                Rozmery[3].Hodnota = Double.NaN;
                Rozmery[4].Hodnota = Double.NaN;
                Rozmery[5].Hodnota = Double.NaN;

            }
        }

        /// <summary>
        /// Returns whatever CountRozmery last wrote, or the value DeepCopy copied in.
        /// </summary>
        public override double GetObvod()
        {
            return Rozmery[5].Hodnota;
        }

        /// <summary>
        /// The new shape gets the same ID and name, and a new list that holds copies of the Rozmer
        /// items.
        /// </summary>
        public override object DeepCopy()
        {
            // The constructor has already built a full Rozmery list. The initializer copies ID and
            // Nazev, and the list is replaced below.
            var other = new KosouhlyTvar()
            {
                ID = new System.Guid(this.ID.ToByteArray()),
                Nazev = String.Copy(this.Nazev)
            };

            Rozmer[] arr = new Rozmer[this.Rozmery.Count];
            this.Rozmery.CopyTo(arr);
            // Each entry becomes a new Rozmer carrying Nazev, Hodnota, Zadany, Vypocitany and
            // Alias, so changing the clone's values leaves this shape untouched.
            other.Rozmery = arr.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return other;
        }
    }
}
