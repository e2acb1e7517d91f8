using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SeldaNor.DataEng
{
    public abstract partial class Tvar
    {
        #region Variables

        protected LinearGradientBrush vypln;
        protected SolidColorBrush brStdText, brHiText;
        protected Pen obrys, kota, hiObrys, hiKota;

        public int pocetRozmeru;
        public int pocetZadavanychRozmeru;

        #endregion

        #region Properties

        /// <summary>
        /// Název tvaru
        /// </summary>
        public string Nazev { get; set; }

        /// <summary>
        /// Unikátní ID tvaru
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Obrázek tvaru bez kót.
        /// </summary>
        public RenderTargetBitmap Obrazek
        {
            // Renders a new bitmap on every read.
            get { return GetImage(false, false); }
        }

        /// <summary>
        /// Pole s rozměry tvaru
        /// </summary>
        public List<Rozmer> Rozmery { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Shared pens and brushes: black for normal lines and text, red for highlighted ones.
        /// Outlines are 2 px wide and dimension lines 1 px.
        /// </summary>
        public Tvar()
        {
            vypln = new LinearGradientBrush();

            vypln.StartPoint = new Point(0.0, 0);
            vypln.EndPoint = new Point(1, 1);
            vypln.GradientStops.Add(new GradientStop(Colors.LightSkyBlue, 0.0));
            vypln.GradientStops.Add(new GradientStop(Colors.WhiteSmoke, 0.75));
            vypln.GradientStops.Add(new GradientStop(Colors.LightBlue, 1));

            brStdText = new SolidColorBrush(Colors.Black);
            brHiText = new SolidColorBrush(Colors.Red);

            // The start and end points set here override the earlier ones, and the stops are added
            // to the same brush, so the fill carries six stops.
            vypln.StartPoint = new Point(1, 0);
            vypln.EndPoint = new Point(0, 1);
            vypln.GradientStops.Add(new GradientStop(Colors.LightSkyBlue, 0.0));
            vypln.GradientStops.Add(new GradientStop(Colors.WhiteSmoke, 0.75));
            vypln.GradientStops.Add(new GradientStop(Colors.LightBlue, 1));

            obrys = new Pen(brStdText, 2);
            hiObrys = new Pen(brHiText, 2);
            kota = new Pen(brStdText, 1);
            hiKota = new Pen(brHiText, 1);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Provádí výpočet rozměrů, které závisí na hodnotách ostatních rozměrů
        /// Podkladem jsou hodnoty zadaných rozměrů
        /// </summary>
        public virtual void CountRozmery()
        {
        }

        /// <summary>
        /// Obsahuje algoritmus jakým způsobem se bude určovat výpočet rozvoje
        /// </summary>
        /// <returns>Hodnota obvodu</returns>
        public abstract double GetObvod();

        /// <summary>
        /// Vrátí obrázek tvaru a to včetně popisů os.
        /// </summary>
        public RenderTargetBitmap GetImage(bool koty = false, bool useAlias = false)
        {
            // With dimensions the derived class's DrawDimImage is used, otherwise DrawSimpleImage.
            DrawingVisual drawingVisual = koty ? DrawDimImage(useAlias) : DrawSimpleImage();

            // All shape coordinates are laid out for this 180 × 180 canvas.
            int width = 180;
            int height = 180;

            // Horizontal DPI is 120 and vertical 96, so drawing units are stretched 1.25× across
            // relative to down.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(width, height, 96 * 1.25, 96 * 1.00, PixelFormats.Pbgra32);
            renderTargetBitmap.Render(drawingVisual);

            return renderTargetBitmap;
        }

        /// <summary>
        /// Deep copy obejktu
        /// </summary>
        public abstract object DeepCopy();
        #endregion

        #region Private methods

        /// <summary>
        /// Closed, filled outline drawn onto a context the caller opened and closes.
        /// </summary>
        protected void DrawDimPolyLineImage(DrawingContext drawingContext, Point start, params PathSegment[] segments)
        {
            PathFigure pathFigure = new PathFigure(start, segments, true);
            var geometry = new PathGeometry(new PathFigure[] { pathFigure });
            drawingContext.DrawGeometry(vypln, obrys, geometry);
        }

        protected void DrawDimPolyLineImage(DrawingContext drawingContext, Point start, PathSegment[] segments, Brush brVypln, Pen pCara)
        {
            PathFigure pathFigure = new PathFigure(start, segments, true);
            var geometry = new PathGeometry(new PathFigure[] { pathFigure });
            drawingContext.DrawGeometry(brVypln, pCara, geometry);
        }

        /// <summary>
        /// Draws the figures as outlines only, with the 2 px red pen and no fill. The transform
        /// group is empty, so the coordinates are used as given.
        /// </summary>
        protected void DrawHiLines(DrawingContext drawingContext, List<PathFigure> RedLines)
        {
            TransformGroup transformGroup = new TransformGroup();
            var geometry = new PathGeometry(RedLines, FillRule.EvenOdd, transformGroup);
            drawingContext.DrawGeometry(null, hiObrys, geometry);
        }

        /// <summary>
        /// Nakreslí kótu a text ke kótě. Text je standardně umístěn doleva od kóty. Konstruktor okna je možné chápat jako 180 x 180 pixelů.
        /// </summary>
        /// <param name="drawingContext">Vykreslovací kontext</param>
        /// <param name="start">Vykreslovací offset v (0,0) v kontextu okna</param>
        /// <param name="length">Délka vykreslené kóty v pixelech.</param>
        /// <param name="text">Text vedle kóty. Pokud je klíčem. např "[RozmerA]". Před vykreslením se nahradí hodnotou proměnné A</param>
        /// <param name="textoffset">Offset textu. Jedná se o posun textu v ose x nebo y v závislosti na vlastnosti alternative. 
        /// pro alternative 0 se jedná o osu x od levého horního rohu</param>
        /// <param name="hilight">Pokud je true,pak Text na kótě je rudý jinak černý</param>
        /// <param name="rotangle">Úhel o který se gemetry rotuje před vykreslením</param>
        /// <param name="alternative">pokud pro třetí kótu trojúhelníku.</param>
        /// <param name="lenpomcara">Delka vodorovne pomocne cary</param>
        /// <param name="hilightline">pokud je true, kota a jeji pomocna cara je cervena</param>
        protected void DrawKota(DrawingContext drawingContext, System.Drawing.Point start, double length, string text, double textoffset, bool hilight = false,
            double rotangle = 0.0, double translX = 0.0, double translY = 0.0, bool alternative = false, double lenpomcara = 20.0,
            bool hilightline = false)
        {
            // Text size in drawing units. The alternative layout also uses it to lift the text
            // above the line.
            const int TEXTSIZE = 9;

            // The two extension lines start at start.Y and at start.X and start.X + length, each
            // going down lenpomcara units.
            PathSegment[] segments = new PathSegment[]
            {
                new LineSegment(new Point(start.X, start.Y + lenpomcara), true),
            };
            PathFigure pathfig1 = new PathFigure(new Point(start.X, start.Y), segments, false);
            PathSegment[] segments1 = new PathSegment[]
            {
            new LineSegment(new Point(start.X + length, start.Y + lenpomcara), true),
            };
            PathFigure pathfig2 = new PathFigure(new Point(start.X + length, start.Y), segments1, false);
            PathFigure pathfig3, pathfig4, pathfig5;

            // By default the dimension line sits 5 units above the end of the extension lines. In
            // the alternative layout it sits 5 units below start.Y, with the arrowheads built the
            // same way.
            if (!alternative)
            {
                PathSegment[] segments2 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X + length, start.Y + lenpomcara-5), true),
                };
                pathfig3 = new PathFigure(new Point(start.X, start.Y + lenpomcara - 5), segments2, false);

                PathSegment[] segments3 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X+5, start.Y+lenpomcara-8), true),
                    new LineSegment(new Point(start.X+5, start.Y+lenpomcara-2), true),
                };
                // Closed triangles 5 wide and 6 high, which DrawGeometry fills as arrowheads at
                // both ends.
                pathfig4 = new PathFigure(new Point(start.X, start.Y + lenpomcara - 5), segments3, true);

                PathSegment[] segments4 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X+length-5, start.Y+lenpomcara-8), true),
                    new LineSegment(new Point(start.X+length-5, start.Y+lenpomcara-2), true),
                };
                pathfig5 = new PathFigure(new Point(start.X + length, start.Y + lenpomcara - 5), segments4, true);
            }
            else
            {
                PathSegment[] segments2 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X + length, start.Y + 5), true),
                };
                pathfig3 = new PathFigure(new Point(start.X, start.Y + 5), segments2, false);

                PathSegment[] segments3 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X+5, start.Y+8), true),
                    new LineSegment(new Point(start.X+5, start.Y+2), true),
                };
                pathfig4 = new PathFigure(new Point(start.X, start.Y + 5), segments3, true);

                PathSegment[] segments4 = new PathSegment[]
                {
                    new LineSegment(new Point(start.X+length-5, start.Y+8), true),
                    new LineSegment(new Point(start.X+length-5, start.Y+2), true),
                };
                pathfig5 = new PathFigure(new Point(start.X + length, start.Y + 5), segments4, true);
            }

            // Rotation about the origin (not about start) followed by translation. This is why the
            // calls in the derived classes pair each angle with a compensating shift.
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children = new TransformCollection()
            {
                new RotateTransform(rotangle),
                new TranslateTransform(translX, translY)
            };

            PathGeometry geometry = new PathGeometry(new PathFigure[] { pathfig1, pathfig2, pathfig3 }, FillRule.EvenOdd, transformGroup);
            // The line colour follows hilightline and the text colour follows hilight, so the two
            // can differ.
            drawingContext.DrawGeometry(hilightline ? brHiText : brStdText, hilightline ? hiKota : kota, geometry);

            geometry = new PathGeometry(new PathFigure[] { pathfig4, pathfig5 }, FillRule.EvenOdd, transformGroup);
            drawingContext.DrawGeometry(hilightline ? brHiText : brStdText, hilightline ? hiKota : kota, geometry);

            FormattedText formattedText =
                new FormattedText(
                    text,
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Segoe"),
                    TEXTSIZE,
                    hilight ? brHiText : brStdText,
                    1);
            // The text gets the same transform as the lines, and Pop removes it so that later
            // drawing is not affected.
            drawingContext.PushTransform(transformGroup);
            if (!alternative)
            {
                // textoffset is the x position in untransformed coordinates; y is tied to the
                // dimension line's position.
                drawingContext.DrawText(formattedText, new Point(textoffset, start.Y + (lenpomcara - 20) + 3));
            }
            else
            {
                drawingContext.DrawText(formattedText, new Point(textoffset, start.Y + 3 - TEXTSIZE));
            }
            drawingContext.Pop();
        }

        /// <summary>
        /// Nakreslí oblouk úhlu od bodu arcStart do bodu arcEnd a text úhlu na pozici textPos.
        /// </summary>
        /// <param name="hilight">Pokud je true, pak text úhlu je rudý jinak černý</param>
        /// <param name="hilightline">Pokud je true, oblouk je červený</param>
        protected void DrawUhel(DrawingContext drawingContext, Point arcStart, Point arcEnd, Size arcSize, double rotationAngle, Point textPos, string text,
            bool hilight = false, SweepDirection SweepDirection = SweepDirection.Counterclockwise, bool hilightline = false)
        {
            const int TEXTSIZE = 9;

            PathFigure pathFigure = new PathFigure(arcStart, new PathSegment[] { new ArcSegment(arcEnd, arcSize, rotationAngle, false, SweepDirection, true) }, false);
            drawingContext.DrawGeometry(null, hilightline ? hiKota : kota, new PathGeometry(new PathFigure[] { pathFigure }));

            FormattedText formattedText =
                new FormattedText(
                    text,
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Segoe"),
                    TEXTSIZE,
                    hilight ? brHiText : brStdText,
                    1);
            drawingContext.DrawText(formattedText, textPos);
        }

        /// <summary>
        /// Vykreslí tvar podle úsečky definované bodem start a segmenty, zahrnuje standardní vykreslovací kontext.  
        /// </summary>
        /// <param name="start">Vykreslovací offset v (0,0) v kontextu okna</param>
        /// <param name="segments">Série bodu, úseček nebo oblouků kreslených na sobě od poslední koncové pozice (včetně)</param>
        /// <returns>Obrázek tvaru.</returns>
        protected DrawingVisual DrawPolyLineImage(Point start, params PathSegment[] segments)
        {
            DrawingVisual dwgVisual = new DrawingVisual();
            DrawingContext drawingContext = dwgVisual.RenderOpen();
            // Closed figure, so the path always returns to the start point and is filled.
            PathFigure pathFigure = new PathFigure(start, segments, true);
            var geometry = new PathGeometry(new PathFigure[] { pathFigure });
            drawingContext.DrawGeometry(vypln, obrys, geometry);
            drawingContext.Close();

            return dwgVisual;
        }

        /// <summary>
        /// Replaces Rozmery with n blank dimensions and sets pocetRozmeru to match.
        /// </summary>
        protected virtual void InitRozmery(int n)
        {
            pocetRozmeru = n;
            Rozmery = new List<Rozmer>(pocetRozmeru);
            for (int i = 0; i < pocetRozmeru; i++)
            {
                Rozmery.Add(new Rozmer());
            }
        }

        /// <summary>
        /// Prepare rozměr alias or title text array. Use alias if set and not title.
        /// </summary>
        /// <returns>String array arbitary size.</returns>
        protected List<string> PrepareRozmerText(bool useAlias)
        {
            // One text per dimension at the same index, so callers can read texts[i] for
            // Rozmery[i].
            List<string> rozmerText = new List<string>(Rozmery.Count);
            for (int i = 0; i < Rozmery.Count; i++)
            {
                string text = useAlias ? Rozmery[i].Alias : Rozmery[i].Nazev;
                // A null alias or name becomes an empty string.
                rozmerText.Add(text ?? string.Empty);
            }
            return rozmerText;
        }

        /// <summary>
        /// Convert radian to degree.
        /// </summary>
        /// <param name="rad">Input angle in radians</param>
        /// <returns>Output angle in degrees</returns>
        protected double rad2deg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }

        /// <summary>
        /// Vykreslí tvar s kótami. tvto kóty se zobrazují červeně. Vykreslovací kontext obrazu je 180 x 180.
        /// </summary>
        protected abstract DrawingVisual DrawDimImage(bool useAlias);

        /// <summary>
        /// Vykreslí základní tvar určený potomkem. Vykreslovací kontext obrazu je 180 x 180.
        /// </summary>
        protected abstract DrawingVisual DrawSimpleImage();
        #endregion
    }
}
