/*
 * Models a rectangle with two entered sides and a derived perimeter at index 2. The constructor
 * fixes that order: CountRozmery writes index 2 and GetObvod reads it. DrawDimImage puts label 0
 * on the bottom edge and label 1 on the right edge. It collects those edges for DrawHiLines when
 * their Zadany is false. ObdelnikRamTvar derives from this class and reuses its drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SeldaNor.DataEng
{
    public class ObdelnikTvar : Tvar
    {
        public ObdelnikTvar()
            : base()
        {
            Nazev = "Obdélník";
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            pocetRozmeru = Rozmery.Count;
            // Only indices 0 and 1 are inputs; the perimeter is valid once CountRozmery has run on
            // both.
            pocetZadavanychRozmeru = 2;
            ID = new Guid("35B8E1BB-93E2-4C58-9206-34BB2748FA35");
            Rozmer r = new Rozmer();
          
        }
        /// <summary>
        /// Nakresli obdelnik bez zdě.
        /// </summary>
        /// <returns></returns>
        protected override DrawingVisual DrawSimpleImage()
        {
            DrawingVisual drw = new DrawingVisual();

            // RenderOpen returns the context that records into drw; the Close below commits it.
            DrawingContext dc = drw.RenderOpen();

            // vypln and obrys fill the Brush and Pen arguments of DrawRectangle, so they set the
            // fill and the outline.
            dc.DrawRectangle(vypln, obrys, new Rect(10, 10, 110, 160));       

            dc.Close();
            return drw;
        }
        /// <summary>
        /// Vykresli nakotovaný obdelník s kótami na hrany.
        /// </summary>
        /// <returns></returns>
        protected override DrawingVisual DrawDimImage(bool useAlias)
        {
            DrawingVisual drw = new DrawingVisual();

            DrawingContext dc = drw.RenderOpen();

            dc.DrawRectangle(vypln, obrys, new Rect(10, 10, 110, 150));          
           
            double angle1 = 270;
            double angle2 = 0;
            // zarovnaniZadanych goes into the slot where the other shapes pass their angle3.
            double zarovnaniZadanych = 170;
            double kotaV = 65;
            // rozmer 1
            DrawKota(dc, new System.Drawing.Point(10, 160), 110, PrepareRozmerText(useAlias)[0], 50, !Rozmery[0].Zadany, 0, 0, 0, false, 20, false);
            // rozmer 2
            DrawKota(dc, new System.Drawing.Point(10,120), 150, PrepareRozmerText(useAlias)[1], kotaV, !Rozmery[1].Zadany, angle1, angle2, zarovnaniZadanych, false, 20, false);

            //hi lines
            List<PathFigure> hiLines = new List<PathFigure>();

            // Only indices 0 and 1 map to an edge; the perimeter at index 2 falls to default and
            // never adds a segment, whatever its flag.
            for (int i = 0; i < Rozmery.Count; i++)
			{
                if (!Rozmery[i].Zadany)
                {
                    switch (i)
                    {
                        case 0:
                            hiLines.Add(new PathFigure(new Point(10, 160), new PathSegment[]{new LineSegment(new Point(120,160), true)}, false));
                            break;
                        case 1:
                            hiLines.Add(new PathFigure(new Point(120, 10), new PathSegment[] { new LineSegment(new Point(120, 160), true) }, false));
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

         /// <summary>
        /// Spočítá zbývající neznámé hodnoty(úhly, obvod atd.) z daných rozměrů.
        /// </summary>
        public override void CountRozmery()
        {
            try
            {
                // Example: 110 and 150 give (110 + 150) * 2 = 520. Double addition does not throw,
                // so a NaN input simply yields NaN. The catch handles failures such as a short
                // list.
                Rozmery[2].Hodnota = (Rozmery[0].Hodnota + Rozmery[1].Hodnota) * 2;
            }
            catch (Exception)
            {
                Rozmery[2].Hodnota = Double.NaN;

            }
        }

        public override double GetObvod()
        {
            return Rozmery[2].Hodnota;
        }

        public override object DeepCopy()
        {
            // The constructor sets the rectangle ID and name, and the initializer overwrites them
            // with copies of this instance's values.
            var other = new ObdelnikTvar()
            {
                 ID = new System.Guid(this.ID.ToByteArray()),
                 Nazev = String.Copy(this.Nazev)
            };

            Rozmer[] arr = new Rozmer[this.Rozmery.Count];
            this.Rozmery.CopyTo(arr);
            // New Rozmer objects keep the clone independent of this instance.
            other.Rozmery = arr.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return other;
        }
    }
}
