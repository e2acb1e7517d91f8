/*
 * Models a half-arch shape from two entered values, a chord width and an arch height, and derives
 * the arc length, a half angle and the perimeter from them. CountRozmery writes the computed
 * values into fixed slots of Rozmery, and GetObvod reads the perimeter slot back. The two drawing
 * methods render a sketch on the 180 by 180 canvas through the shared Tvar helpers. Computed
 * values are only current after CountRozmery has run on the present inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SeldaNor.DataEng
{
    public partial class PulobloukTvar : Tvar
    {
        /// <summary>
        /// Slots 0 and 1 are entered and the last three are computed. The index order must stay
        /// fixed, because CountRozmery, DrawDimImage and GetObvod address the slots by position.
        /// </summary>
        public PulobloukTvar() : base()
        {
            Nazev = "Půloblouk";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 1"));
            Rozmery.Add(new Rozmer(aNazev: "Rozměr 2"));
            Rozmery.Add(new Rozmer(aNazev: "Délka oblouku", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Úhel 1", aZadany: false, aVypocitany: true));
            Rozmery.Add(new Rozmer(aNazev: "Obvod", aZadany: false, aVypocitany: true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 2;
            ID = new Guid("ba125cad-2e45-419d-8416-56b4963e3844");
        }

        protected override DrawingVisual DrawSimpleImage()
        {
            Point start = new Point(10, 115);
            // The arc ends are 100 apart and the radius is 50, so the chord equals the diameter
            // and the figure is an exact half circle centred on (60,115). DrawPolyLineImage closes
            // the figure, and that closing edge is the chord.
            var segments = new PathSegment[]
            {
                new ArcSegment(new Point(110, 115), new Size(50, 50), 180, false, SweepDirection.Clockwise, true)
            };

            return DrawPolyLineImage(start, segments);
        }

        /// <summary>
        /// Vykreslí půloblouk s kótou tětivy a výšky oblouku.
        /// </summary>
        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();
            DrawingContext dc = drw.RenderOpen();

            DrawDimPolyLineImage(dc, new Point(10, 115),
                                     new ArcSegment(new Point(110, 115), new Size(50, 50), 180, false, SweepDirection.Clockwise, true)
                                     );

            // Each label turns red when its slot is not entered. The second dimension is rotated
            // 270 degrees and shifted so it stands vertical beside the arch.
            List<string> texts = PrepareRozmerText(useAlias);
            // rozmer 1 - tetiva
            DrawKota(dc, new System.Drawing.Point(10, 115), 100, texts[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20, false);
            // rozmer 2 - vyska oblouku
            DrawKota(dc, new System.Drawing.Point(10, 120), 50, texts[1], 15, !Rozmery[1].Zadany, 270, 0, 185, false, 20, false);

            List<PathFigure> hiLines = new List<PathFigure>();
            // Only slot 0 gets a highlight line, drawn along the chord. Slot 1 and the computed
            // slots fall to the default branch and add nothing.
            for (int i = 0; i < Rozmery.Count; i++)
            {
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(10, 115), new PathSegment[] { new LineSegment(new Point(110, 115), true) }, false));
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
            // Double arithmetic does not throw here. A zero height makes r infinite and the arc
            // NaN through the formulas themselves, not through the catch block.
            try
            {
                // r is the circle radius from chord c and height h: r = (h² + (c/2)²) / 2h. With c
                // = 100 and h = 50, r = 50 and alfa = asin(1) = π/2, which is half the central
                // angle. That gives an arc of 157.08, Úhel 1 = 90 and Obvod = 257.08.
                double r = ((Rozmery[1].Hodnota * Rozmery[1].Hodnota) + ((Rozmery[0].Hodnota / 2) * (Rozmery[0].Hodnota / 2))) / (2 * Rozmery[1].Hodnota);
                double alfa = Rozmery[0].Hodnota / (2 * r);
                alfa = Math.Asin(alfa);
                Rozmery[2].Hodnota = 2 * alfa * r;
                Rozmery[2].Hodnota = Math.Round(Rozmery[2].Hodnota, 2);

                Rozmery[3].Hodnota = rad2deg(alfa);
                Rozmery[3].Hodnota = Math.Round(Rozmery[3].Hodnota, 2);

                // The perimeter adds the already rounded arc length to the chord.
                Rozmery[4].Hodnota = Rozmery[0].Hodnota + Rozmery[2].Hodnota;
            }
            catch (Exception)
            {
                Rozmery[2].Hodnota = double.NaN;
                Rozmery[3].Hodnota = double.NaN;
                Rozmery[4].Hodnota = double.NaN;
            }
        }

        public override double GetObvod()
        {
            return Rozmery[4].Hodnota;
        }

        /// <summary>
        /// The new list is built from copies of the Rozmer objects, so changing a dimension's value
        /// on the copy leaves the source as it is.
        /// </summary>
        public override object DeepCopy()
        {
            // The constructor already builds the default slots, and they are replaced below. The
            // Guid rebuilt from its bytes equals the source ID.
            PulobloukTvar newShape = new PulobloukTvar()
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
