/*
 * Models a triangle entered as three side lengths and computes its three angles and its perimeter.
 * CountRozmery uses the law of cosines for two angles and takes the third as what remains of 180
 * degrees. It writes the results into fixed slots of Rozmery, which GetObvod and the dimensioned
 * drawing read. The drawings place the apex above a horizontal base on the 180 by 180 canvas, with
 * a dimension for each side and a red highlight for each side that is not entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public class TrojuhelnikTvar : Tvar
    {
        /// <summary>
        /// Slots 0 to 2 hold the entered sides, slots 3 to 5 the angles and slot 6 the perimeter.
        /// The other methods address these positions directly.
        /// </summary>
        public TrojuhelnikTvar() : base()
        {
            Nazev = "Trojúhelník";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 1"));
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 2"));
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 3"));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 1", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 2", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 3", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Obvod", aZadany: false, aVypocitany: true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 3;
            ID = new Guid("BFE32850-BAC2-4A4E-8F83-C4955F762BD0");
        }

        protected override DrawingVisual DrawSimpleImage()
        {
            // The apex sits at (60,35) above a 100-wide base at y 135. The edge back to the apex
            // comes from the closed figure built in DrawPolyLineImage.
            Point start = new Point(60, 35);
            var segments = new LineSegment[]
            {
                new LineSegment(new Point(110, 135), true),
                new LineSegment(new Point(10, 135), true)
            };

            return DrawPolyLineImage(start, segments);
        }

        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual dwgVisual = new DrawingVisual();
            DrawingContext drawingContext = dwgVisual.RenderOpen();

            // The dimensioned outline is the simple one shifted 10 to the right. All dimension,
            // angle and highlight coordinates below use this shifted outline.
            Point start = new Point(70, 35);
            var segments = new LineSegment[]
            {
                new LineSegment(new Point(120, 135), true),
                new LineSegment(new Point(20, 135), true)
            };
            DrawDimPolyLineImage(drawingContext, start, segments);

            double textSize = 15;
            // The side dimensions are rotated 296.5 and 63.5 degrees, close to each side's incline
            // of about 63.43 degrees (the arctangent of 100 rise over 50 run). Their length of 110
            // is near the side length √(50² + 100²) ≈ 111.8. textSize is passed as the
            // extension-line length of the third dimension.
            List<string> texts = PrepareRozmerText(useAlias);
            DrawKota(drawingContext, new System.Drawing.Point(20, 135), 100, texts[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20);
            DrawKota(drawingContext, new System.Drawing.Point(20, 135), 110, texts[1], 55, !Rozmery[1].Zadany, 296.5, -125, 85, true, 16);
            DrawKota(drawingContext, new System.Drawing.Point(20, 135), 110, texts[2], 55, !Rozmery[2].Zadany, 63.5, 195, -50, true, textSize);

            // uhly
            DrawUhel(drawingContext, new Point(35, 135), new Point(28, 120), new Size(12, 11), 60, new Point(38, 120), texts[3], SweepDirection: SweepDirection.Counterclockwise);
            // Together with the arc before it, these mark the two base corners and the apex with
            // the texts of slots 3 to 5. hilight stays at its default of false, so the angle text
            // is always black.
            DrawUhel(drawingContext, new Point(105, 135), new Point(113, 120), new Size(12, 11), 60, new Point(75, 120), texts[4], SweepDirection: SweepDirection.Clockwise);
            DrawUhel(drawingContext, new Point(63, 52), new Point(77, 52), new Size(10, 11), 60, new Point(58, 63), texts[5], SweepDirection: SweepDirection.Counterclockwise);

            // čáry
            List<PathFigure> redLines = new List<PathFigure>();
            // Each side that is not entered gets a red overlay along its edge of the shifted
            // outline. Angle and perimeter slots fall to the default branch.
            for (int n = 0; n < Rozmery.Count; n++)
            {
                if (Rozmery[n].Zadany == false)
                {
                    switch (n)
                    {
                        case 0: // rozměr 1
                            redLines.Add(new PathFigure(new Point(20, 135), new LineSegment[]{new LineSegment(new Point(120, 135), true)}, false));
                            break;

                        case 1: // rozměr 2
                            redLines.Add(new PathFigure(new Point(20, 135), new LineSegment[]{new LineSegment(new Point(70, 35), true)}, false));
                            break;

                        case 2: // rozměr 3
                            redLines.Add(new PathFigure(new Point(120, 135), new LineSegment[]{new LineSegment(new Point(70, 35), true)}, false));
                            break;

                        default:
                            break;
                    }
                }
            }
            DrawHiLines(drawingContext, redLines);

            // Closing the context commits the drawing into the visual before GetImage renders it.
            drawingContext.Close();
            return dwgVisual;
        }

        public override void CountRozmery()
        {
            try
            {
                // By the law of cosines, alfa is the angle between sides 0 and 1, opposite side 2.
                // For sides 3, 4 and 5 the cosine is (9 + 16 − 25) / 24 = 0, so Úhel 1 = 90.
                double alfa = ((Rozmery[0].Hodnota * Rozmery[0].Hodnota) + (Rozmery[1].Hodnota * Rozmery[1].Hodnota) - (Rozmery[2].Hodnota * Rozmery[2].Hodnota)) / (2 * Rozmery[0].Hodnota * Rozmery[1].Hodnota);
                // Sides that cannot form a triangle, such as 1, 1 and 5, give a cosine outside
                // [−1, 1]. Math.Acos then returns NaN instead of throwing, so the angles become
                // NaN while the perimeter is still summed.
                alfa = Math.Acos(alfa);
                Rozmery[3].Hodnota = rad2deg(alfa);
                Rozmery[3].Hodnota = Math.Round(Rozmery[3].Hodnota, 2);

                // beta is the angle between sides 0 and 2, opposite side 1. In the example the
                // cosine is (9 + 25 − 16) / 30 = 0.6, and acos gives 53.13 degrees.
                double beta = ((Rozmery[0].Hodnota * Rozmery[0].Hodnota) + (Rozmery[2].Hodnota * Rozmery[2].Hodnota) - (Rozmery[1].Hodnota * Rozmery[1].Hodnota)) / (2 * Rozmery[0].Hodnota * Rozmery[2].Hodnota);
                beta = Math.Acos(beta);
                Rozmery[4].Hodnota = rad2deg(beta);
                Rozmery[4].Hodnota = Math.Round(Rozmery[4].Hodnota, 2);

                // The third angle is computed from the already rounded first two; in the example
                // it is 180 − 143.13 = 36.87.
                Rozmery[5].Hodnota = 180 - (Rozmery[3].Hodnota + Rozmery[4].Hodnota);
                Rozmery[5].Hodnota = Math.Round(Rozmery[5].Hodnota, 2);

                // This is the plain sum of the three sides, 12 for the 3, 4, 5 example.
                Rozmery[6].Hodnota = Rozmery[0].Hodnota + Rozmery[1].Hodnota + Rozmery[2].Hodnota;
            }
            catch (Exception)
            {
                Rozmery[3].Hodnota = double.NaN;
                Rozmery[4].Hodnota = double.NaN;
                Rozmery[5].Hodnota = double.NaN;
                Rozmery[6].Hodnota = double.NaN;
            }
        }

        public override double GetObvod()
        {
            // Returns the perimeter stored by the last CountRozmery, or the initial 0 before any
            // call.
            return Rozmery[6].Hodnota;
        }

        public override object DeepCopy()
        {
            // The default slots from the constructor are replaced by new Rozmer objects mapped
            // from this shape's list. Changing a value on the copy therefore leaves the source
            // unchanged, and the rebuilt ID equals the source ID.
            TrojuhelnikTvar newShape = new TrojuhelnikTvar()
            {
                ID = new Guid(ID.ToByteArray()),
                Nazev = string.Copy(Nazev)
            };
            Rozmer[] rozmery = new Rozmer[Rozmery.Count];
            Rozmery.CopyTo(rozmery);
            newShape.Rozmery = rozmery.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return newShape;
        }
    }
}
