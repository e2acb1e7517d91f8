/*
 * Models a rectangle with its top-left corner cut off by a slanted edge. Four entered values sit
 * on the bottom (0), top (1), left (2) and right (3) edges, as the edge segments in DrawDimImage
 * show. From them CountRozmery derives the slanted edge, two corner angles and the perimeter at
 * indices 4 to 7, and GetObvod returns index 7. DeepCopy clones the shape with new Rozmer entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public class PetiuhelnikTvar : Tvar
    {
        public PetiuhelnikTvar()
            : base()
        {
            Nazev = "Pětiúhelník";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Rozměr 3", true, false));
            Rozmery.Add(new Rozmer("Rozměr 4", true, false));
            Rozmery.Add(new Rozmer("Rozměr 5", false, true));
            Rozmery.Add(new Rozmer("Úhel 1", false, true));
            Rozmery.Add(new Rozmer("Úhel 2", false, true));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            pocetRozmeru = Rozmery.Count;
            // Four inputs lead the list; CountRozmery reads indices 0 to 3 and writes 4 to 7.
            pocetZadavanychRozmeru = 4;
            ID = new Guid("4faaf7e9-9447-4ba0-9229-ddab47aa0a26");
        }
        protected override DrawingVisual DrawSimpleImage()
        {
            // The outline runs from (60,10) along the top, down the right side, across the bottom
            // and up to (10,60). The slanted edge lies between (10,60) and the starting point.
            return DrawPolyLineImage(new Point(60, 10),
                                     new LineSegment(new Point(110, 10), true),
                                     new LineSegment(new Point(110, 160), true),
                                     new LineSegment(new Point(10, 160), true),
                                     new LineSegment(new Point(10, 60), true)
                                     );
        }

        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();
            DrawingContext dc = drw.RenderOpen();

            // Ram polyline
            DrawDimPolyLineImage(dc, new Point(60, 20),
                                     new LineSegment(new Point(120, 20), true),
                                     new LineSegment(new Point(120, 160), true),
                                     new LineSegment(new Point(20, 160), true),
                                     new LineSegment(new Point(20, 60), true)
                                     );

            double angle1 = 270;
            double angle2 = 0;
            double angle3 = 180;
            double kotaV = 65;

            //Rozmery
            DrawKota(dc, new System.Drawing.Point(20, 160), 100, PrepareRozmerText(useAlias)[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20.0, false);
            // Label 2 starts at the top-left (20,20) with second angle -15 and the flag true.
            // Label 3 runs the full right height, 140, with angle2 0.
            DrawKota(dc, new System.Drawing.Point(20, 20), 100, PrepareRozmerText(useAlias)[2], 55, !Rozmery[2].Zadany, angle1, -15, angle3, true, 15.0, false);
            DrawKota(dc, new System.Drawing.Point(20, 120), 140, PrepareRozmerText(useAlias)[3], kotaV, !Rozmery[3].Zadany, angle1, angle2, angle3, false, 20.0, false);
            //Rozmery neplatne v druhe polovine obrazku
            DrawKota(dc, new System.Drawing.Point(60, 10), 60, PrepareRozmerText(useAlias)[1], 70, !Rozmery[1].Zadany, 0, 0, 0, true, 10.0, false);
            // The slanted edge label is tilted by adding 45: angle1 + 45 = 315 and -1*90 - 30 + 45
            // = -75. Unlike the inputs, it passes a fixed false where they pass !Zadany.
            DrawKota(dc, new System.Drawing.Point(20, 100), 57, PrepareRozmerText(useAlias)[4], 30, false, angle1+45, -1 * 90 - 30 + 45, -7, true, 15.0, false);

            //uhly
            DrawUhel(dc, new Point(20.0, 25.0 + 50), new Point(29, 49), new System.Windows.Size(10, 10), 0, new Point(40, 60), PrepareRozmerText(useAlias)[5], false, SweepDirection.Counterclockwise, false);
            // Úhel 2 (index 6) is labelled at the top end of the slanted edge and sweeps
            // clockwise. Úhel 1, at the left end, sweeps counterclockwise.
            DrawUhel(dc, new Point(75.0, 20), new Point(52, 28), new System.Windows.Size(10, 10), 0, new Point(75, 35), PrepareRozmerText(useAlias)[6], false, SweepDirection.Clockwise, false);

            //Hilines
            List<PathFigure> hiLines = new List<PathFigure>();

            // Each input index 0 to 3 maps to one straight edge of the outline drawn above;
            // derived indices 4 to 7 add nothing.
            for (int i = 0; i < Rozmery.Count; i++)
            {
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(20, 160), new PathSegment[] { new LineSegment(new Point(120, 160), true) }, false));
                            break;
                        case 1:
                            hiLines.Add(new PathFigure(new Point(60, 20), new PathSegment[] { new LineSegment(new Point(120, 20), true) }, false));
                            break;
                        case 2:
                            hiLines.Add(new PathFigure(new Point(20, 160), new PathSegment[] { new LineSegment(new Point(20, 60), true) }, false));
                            break;
                        case 3:
                            hiLines.Add(new PathFigure(new Point(120, 160), new PathSegment[] { new LineSegment(new Point(120, 20), true) }, false));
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
                // The slanted edge spans the horizontal gap Rozmery[0] - Rozmery[1] and the
                // vertical gap Rozmery[3] - Rozmery[2]. Its length comes from Pythagoras on those
                // gaps, rounded to 2 places.
                Rozmery[4].Hodnota = Math.Sqrt((Rozmery[3].Hodnota - Rozmery[2].Hodnota) * (Rozmery[3].Hodnota - Rozmery[2].Hodnota) + (Rozmery[0].Hodnota - Rozmery[1].Hodnota) * (Rozmery[0].Hodnota - Rozmery[1].Hodnota));
                Rozmery[4].Hodnota = Math.Round(Rozmery[4].Hodnota, 2);
                // Úhel 1 is atan(vertical/horizontal) + 90°. Example: 100, 50, 100, 140 give a
                // horizontal gap of 50 and a vertical gap of 40. The slanted edge is sqrt(4100) =
                // 64.03 and Úhel 1 is 38.66 + 90 = 128.66.
                double delta = (Rozmery[3].Hodnota - Rozmery[2].Hodnota) / (Rozmery[0].Hodnota - Rozmery[1].Hodnota);
                delta = Math.Atan(delta);
                Rozmery[5].Hodnota = rad2deg(delta + Math.PI / 2);
                Rozmery[5].Hodnota = Math.Round(Rozmery[5].Hodnota, 2);
                // Úhel 2 uses the inverted ratio, so for positive gaps the two angles add to 270
                // before rounding; the example gives 141.34. A zero gap does not throw: the
                // division gives ±Infinity, Atan returns ±π/2, and the angle becomes 180 or 0. Two
                // zero gaps give NaN.
                double delta2 = Math.Atan((Rozmery[0].Hodnota - Rozmery[1].Hodnota) / (Rozmery[3].Hodnota - Rozmery[2].Hodnota));
                Rozmery[6].Hodnota = rad2deg(delta2 + Math.PI / 2);
                Rozmery[6].Hodnota = Math.Round(Rozmery[6].Hodnota, 2);
                // The perimeter adds the rounded slanted edge to the four inputs; the example
                // gives 100 + 50 + 100 + 140 + 64.03 = 454.03.
                Rozmery[7].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota + Rozmery[2].Hodnota + Rozmery[3].Hodnota + Rozmery[4].Hodnota;
            }
            catch (Exception)
            {
                // Reached by failures such as a list shorter than eight entries; all four derived
                // values become NaN.
                Rozmery[4].Hodnota = Double.NaN;
                Rozmery[5].Hodnota = Double.NaN;
                Rozmery[6].Hodnota = Double.NaN;
                Rozmery[7].Hodnota = Double.NaN;

            }
        }

        public override double GetObvod()
        {
            return Rozmery[7].Hodnota;
        }

        public override object DeepCopy()
        {
            // Both the clone's constructor and the copied ID, name and new Rozmer entries apply,
            // so the clone shares no Rozmer objects with this shape.
            var other = new PetiuhelnikTvar()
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
