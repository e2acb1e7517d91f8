/*
 * Models a four-sided segment with a straight bottom, two vertical sides of possibly different
 * height and an arched top. The arched top is set by Steh, which is used as the arc's rise over
 * its chord. The four entered slots feed CountRozmery, which finds the chord across the top, the
 * arc radius and length, two angles and the perimeter. GetObvod reads the perimeter slot, and the
 * drawing methods sketch the shape on the 180 by 180 canvas with dimension lines and red
 * highlights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public partial class SegmentTvar : Tvar
    {
        /// <summary>
        /// Slots 0 to 3 are entered (width, left side, right side, Steh) and slots 4 to 7 are
        /// computed. CountRozmery, DrawDimImage and GetObvod use these positions directly.
        /// </summary>
        public SegmentTvar() : base()
        {
            Nazev = "Segment";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 1"));
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 2"));
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 3"));
            Rozmery.Add(new Rozmer(aNazev: "Steh"));
            Rozmery.Add(new Rozmer(aNazev: "Délka oblouku", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 1", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 2", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Obvod", aZadany: false, aVypocitany: true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 4;
            ID = new Guid("5061ea10-f474-4326-b8b6-69b3e6e80bc4");
        }

        protected override DrawingVisual DrawSimpleImage()
        {
            // The outline runs 150 down the right side, 100 across the bottom and 100 up the left
            // side. A radius-150 arc then returns to the start, so the two unequal sides are
            // joined by the arched top.
            Point start = new Point(110, 10);
            var segments = new PathSegment[]
            {
                new LineSegment(new Point(110, 160), true),
                new LineSegment(new Point(10, 160), true),
                new LineSegment(new Point(10, 60), true),
                new ArcSegment(new Point(110, 10), new Size(150, 150), 90, false, SweepDirection.Clockwise, true)
            };

            return DrawPolyLineImage(start, segments);
        }

        /// <summary>
        /// Vykreslí segment s kótami šířky, obou boků a stehu oblouku.
        /// </summary>
        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();
            DrawingContext dc = drw.RenderOpen();

            DrawDimPolyLineImage(dc, new Point(110, 10),
                                     new LineSegment(new Point(110, 160), true),
                                     new LineSegment(new Point(10, 160), true),
                                     new LineSegment(new Point(10, 60), true),
                                     new ArcSegment(new Point(110, 10), new Size(150, 150), 90, false, SweepDirection.Clockwise, true)
                                     );

            // Each label turns red when its slot is not entered. Both side dimensions are rotated
            // 270 degrees and shifted so they stand vertical. The Steh dimension uses the
            // alternative layout with a short extension length of 10.
            List<string> texts = PrepareRozmerText(useAlias);
            // rozmer 1
            DrawKota(dc, new System.Drawing.Point(10, 160), 100, texts[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20, false);
            // rozmer 2 - levy bok
            DrawKota(dc, new System.Drawing.Point(20, 120), 100, texts[1], 55, !Rozmery[1].Zadany, 270, -1 * 90 - 25, 181, true, 15, false);
            // rozmer 3 - pravy bok
            DrawKota(dc, new System.Drawing.Point(10, 120), 150, texts[2], 65, !Rozmery[2].Zadany, 270, 0, 170, false, 20, false);
            // steh
            DrawKota(dc, new System.Drawing.Point(10, 60), 20, texts[3], 35, !Rozmery[3].Zadany, 0, 35, -20, true, 10, false);

            List<PathFigure> hiLines = new List<PathFigure>();
            // Highlight lines exist only for the width, the left side and the right side. Steh and
            // the computed slots add nothing.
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
                            hiLines.Add(new PathFigure(new Point(10, 60), new PathSegment[] { new LineSegment(new Point(10, 160), true) }, false));
                            break;
                        case 2:
                            hiLines.Add(new PathFigure(new Point(110, 10), new PathSegment[] { new LineSegment(new Point(110, 160), true) }, false));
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
                // vzdalenost is the right side minus the left side, i.e. the vertical offset
                // between the chord ends; it is negative when the left side is taller. a is the
                // chord under the arc, found by Pythagoras. r then follows from the chord and Steh
                // by the same circle-segment formula.
                double vzdalenost = Rozmery[2].Hodnota - Rozmery[1].Hodnota;
                double a = Math.Sqrt((Rozmery[0].Hodnota * Rozmery[0].Hodnota) + (vzdalenost * vzdalenost));
                double r = ((Rozmery[3].Hodnota * Rozmery[3].Hodnota) + ((a / 2) * (a / 2))) / (2 * Rozmery[3].Hodnota);
                double alfa = a / (2 * r);
                // alfa is half the central angle. Worked case: width 100, left 100, right 150 and
                // Steh 10 give vzdalenost 50, a ≈ 111.80, r = 161.25, alfa ≈ 20.28 degrees and an
                // arc of 114.17.
                alfa = Math.Asin(alfa);
                Rozmery[4].Hodnota = 2 * alfa * r;
                Rozmery[4].Hodnota = Math.Round(Rozmery[4].Hodnota, 2);

                // beta is the chord's tilt from the horizontal, to which 90 is added. In the case
                // above beta ≈ 26.57 degrees, so Úhel 1 = 136.85.
                double beta = Math.Asin(vzdalenost / a);
                Rozmery[5].Hodnota = rad2deg(alfa + beta) + 90;
                Rozmery[5].Hodnota = Math.Round(Rozmery[5].Hodnota, 2);

                // gama is the chord's angle against the vertical, so Úhel 2 = 20.28 + 63.43 =
                // 83.72 in the same case. When both sides are equal, beta is 0 and gama is 90
                // degrees, so both angles become alfa plus 90.
                double gama = Math.Acos(vzdalenost / a);
                Rozmery[6].Hodnota = rad2deg(alfa + gama);
                Rozmery[6].Hodnota = Math.Round(Rozmery[6].Hodnota, 2);

                // This sums all four edges using the rounded arc; in the case above, 100 + 100 +
                // 150 + 114.17 = 464.17.
                Rozmery[7].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota + Rozmery[2].Hodnota + Rozmery[4].Hodnota;
            }
            catch (Exception)
            {
                Rozmery[2].Hodnota = double.NaN;
                Rozmery[3].Hodnota = double.NaN;
                Rozmery[7].Hodnota = double.NaN;
            }
        }

        public override double GetObvod()
        {
            // Returns whatever the last CountRozmery stored. Before any call this is the initial
            // 0.
            return Rozmery[7].Hodnota;
        }

        public override object DeepCopy()
        {
            // A fresh instance already has default slots. The mapped list replaces them with new
            // Rozmer objects that carry the name, value, both flags and the alias, so editing the
            // copy leaves this shape's values unchanged. The ID rebuilt from its bytes equals the
            // source ID.
            SegmentTvar newShape = new SegmentTvar()
            {
                ID = new Guid(ID.ToByteArray()),
                Nazev = string.Copy(Nazev)
            };
            Rozmer[] rozmery = new Rozmer[Rozmery.Count];
            // CopyTo only copies references into the array; the new objects come from the Select.
            Rozmery.CopyTo(rozmery);
            newShape.Rozmery = rozmery.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return newShape;
        }
    }
}
