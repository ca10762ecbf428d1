/*
 * Draws a list of boxed floats as bars in a PictureBox: one thick red line per value, black axes,
 * and optional value labels. Assigning DataArray runs CalcSize, which reads the control's current
 * Width and Height and the two axis letters. From these it sets the pixels per unit in Step and
 * picks the origin corner. The Paint handler then calls DrawGraph, which draws with that stored
 * scale. Changing Xaxis, Yaxis or the control's size after assigning data does not rescale
 * anything until DataArray is assigned again, and no setter here requests a repaint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
namespace Fenroza.com.Zebra7.UserControls

{
    class zBarGraph : PictureBox
    {
        /// <summary>
        /// Boxed float values, one per bar; null means nothing is drawn.
        /// </summary>
        private ArrayList? FDataArray;
        private bool FShowValue;
        /// <summary>
        /// Direction from the origin along which successive bars are placed, one slot apart.
        /// </summary>
        private string FXaxis = "R"; // R:right, L:left, T:top, B:bottom
        /// <summary>
        /// Direction in which a bar grows with its value; screen Y increases downward, so "B" makes
        /// bars extend toward the bottom edge.
        /// </summary>
        private string FYaxis = "B"; // R,L,T,B
        /// <summary>
        /// Pen width used for each bar line.
        /// </summary>
        private int FBarWidth = 10;
        /// <summary>
        /// Corner point, set by CalcSize, where both axes and every bar start.
        /// </summary>
        private PointF origin = new PointF(0, 0);
        /// <summary>
        /// Horizontal (X) and vertical (Y) pixels per step; depending on the axis letters, one
        /// spaces the bars and the other scales the values.
        /// </summary>
        private PointF FStep = new PointF(1, 1);
        public zBarGraph()
        {
            MyInitialize();
        }
        private void MyInitialize()
        {
            // Hooks painting so that every repaint redraws the graph from the stored data.
            this.Paint += new PaintEventHandler(this.zBarGraph_Paint);
        }

        public ArrayList? DataArray
        {
            get
            {
                return FDataArray;
            }
            set {
                // Going through SetDataArray is what recomputes Step and origin; setting
                // FDataArray alone would keep the old scale.
                SetDataArray(value); 
            }
        }

        public string Xaxis
        {
            get
            {
                return FXaxis;
            }
            set
            {
                FXaxis = value;
            }
        }

        public string Yaxis
        {
            get
            {
                return FYaxis;
            }
            set
            {
                FYaxis = value;
            }
        }

        public int BarWidth
        {
            get
            {
                return FBarWidth;
            }
            set
            {
                FBarWidth = value;
            }
        }

        public bool ShowValue
        {
            get
            {
                return FShowValue;
            }
            set
            {
                FShowValue = value;
            }
        }

        /// <summary>
        /// Can be set directly, but CalcSize overwrites both components on the next DataArray
        /// assignment.
        /// </summary>
        public PointF Step
        {
            get
            {
                return FStep;
            }
            set
            {
                FStep = value;
            }
        }

        private void SetDataArray(ArrayList? al)
        {
            FDataArray = al;
           
            CalcSize();
        }

        /// <summary>
        /// Can only shrink the horizontal step: keeps the smaller of Step.X and pp.X and leaves
        /// Step.Y alone. With Step.X 18, pp.X 12 gives 12, while pp.X 25 keeps 18.
        /// </summary>
        public void AdjustStep(PointF pp)
        {
            FStep.X = ((FStep.X < pp.X) ? FStep.X : pp.X);
        }

        /// <summary>
        /// Finds the largest value and the count, then divides the control's size so the whole
        /// range fits in 90 percent of it, with one spare slot.
        /// </summary>
        private void CalcSize()
        {
            PointF max = new PointF(0, 0);
            // The list must hold boxed floats. Without a list there is nothing to scale.
            if (FDataArray == null)
            {
                return;
            }
            // This is an unboxing cast, so an element that is not a boxed float (a boxed int or
            // double, for instance) throws InvalidCastException. max.Y starts at 0, so negative
            // values never lower it.
            foreach (float fl in FDataArray)
            {
                max.Y = ((max.Y > fl) ? max.Y : fl);
            }
            max.X = FDataArray.Count;

            // Horizontal category axis: width is split over count + 1 slots and height over max +
            // 1 value units. Width 200, 9 values, largest 19 and Height 100 give Step.X = 200 / 10
            // * 0.9 = 18 and Step.Y = 100 / 20 * 0.9 = 4.5. An empty list gives Width * 0.9 and
            // Height * 0.9.
            if (FXaxis == "R" || FXaxis == "L")
            {
                FStep.X = (this.Width / (max.X + 1)) * 0.9f;
                FStep.Y = (this.Height / (max.Y + 1)) * 0.9f;
            }
            else
            {
                // Vertical category axis (T or B): the roles swap, so width scales the values and
                // height spaces the bars.
                FStep.X = (this.Width / (max.Y + 1)) * 0.9f;
                FStep.Y = (this.Height / (max.X + 1)) * 0.9f;

            }

            // The origin sits 10 percent in from the edges opposite the directions the axes run;
            // with R and B it is (0.1 * Width, 0.1 * Height). Any pair not listed, such as R with
            // L or two equal letters, leaves origin as it was, which is (0, 0) on first use.
            if ((FXaxis == "R" && FYaxis == "B") || (FXaxis == "B" && FYaxis == "R"))
            {
                origin.X = this.Width * 0.1f;
                origin.Y = this.Height * 0.1f;
            }
            else if ((FXaxis == "R" && FYaxis == "T") || (FXaxis == "T" && FYaxis == "R"))
            {
                origin.X = this.Width * 0.1f;
                origin.Y = this.Height * 0.9f;
            }
            else if ((FXaxis == "L" && FYaxis == "T") || (FXaxis == "T" && FYaxis == "L"))
            {
                origin.X = this.Width * 0.9f;
                origin.Y = this.Height * 0.9f;
            }
            else if ((FXaxis == "L" && FYaxis == "B") || (FXaxis == "B" && FYaxis == "L"))
            {
                origin.X = this.Width * 0.9f;
                origin.Y = this.Height * 0.1f;
            }
        }

        /// <summary>
        /// Draws each axis from the origin to the control edge in the direction its letter names,
        /// using the same four pairings as CalcSize; any other pairing draws no axes.
        /// </summary>
        private void DrawAxis(Graphics gg)
        {
            using Pen p = new Pen(Color.Black);
            if ((FXaxis == "R" && FYaxis == "B") || (FXaxis == "B" && FYaxis == "R"))
            {
                gg.DrawLine(p, origin, new PointF(this.Width, origin.Y));
                gg.DrawLine(p, origin, new PointF(origin.X, this.Height));
            }
            else if ((FXaxis == "R" && FYaxis == "T") || (FXaxis == "T" && FYaxis == "R"))
            {
                gg.DrawLine(p, origin, new PointF(this.Width, origin.Y));
                gg.DrawLine(p, origin, new PointF(origin.X, 0));
            }
            else if ((FXaxis == "L" && FYaxis == "T") || (FXaxis == "T" && FYaxis == "L"))
            {
                gg.DrawLine(p, origin, new PointF(0, origin.Y));
                gg.DrawLine(p, origin, new PointF(origin.X, 0));
            }
            else if ((FXaxis == "L" && FYaxis == "B") || (FXaxis == "B" && FYaxis == "L"))
            {
                gg.DrawLine(p, origin, new PointF(0, origin.Y));
                gg.DrawLine(p, origin, new PointF(origin.X, this.Height));
            }
        }

        /// <summary>
        /// Clears to white, then draws value i at (i + 1) steps from the origin along the category
        /// axis, as a line of length value * step along the value axis. With R and B, steps 18 and
        /// 4.5 and origin (20, 10), the value 4 at index 0 runs from (38, 10) to (38, 28).
        /// </summary>
        private void DrawGraph(Graphics gg)
        {
            // With no data, nothing is cleared or drawn.
            if (FDataArray == null)
            {
                return;
            }
            gg.Clear(Color.White);

            for (int i = 0; i < FDataArray.Count; ++i)
            {
                float x0 = origin.X, y0 = origin.Y;
                float x1 = origin.X, y1 = origin.Y;
                // Only the eight perpendicular pairings move the endpoints; with any other pairing
                // both ends stay at the origin, giving a zero-length line.
                if (FXaxis == "R" && FYaxis == "B")
                {
                    x0 += FStep.X * (i + 1);
                    y0 += (0);
                    x1 += FStep.X * (i + 1);
                    y1 += ((float)FDataArray[i] * FStep.Y);
                }
                else if (FXaxis == "R" && FYaxis == "T")
                {
                    // For L and T the offsets are subtracted, because those directions run toward
                    // smaller screen coordinates.
                    x0 += FStep.X * (i + 1);
                    y0 += (0);
                    x1 += FStep.X * (i + 1);
                    y1 += (-(float)FDataArray[i] * FStep.Y);
                }
                else if (FXaxis == "L" && FYaxis == "T")
                {
                    x0 += (-FStep.X * (i + 1));
                    y0 += (0);
                    x1 += (-FStep.X * (i + 1));
                    y1 += (-(float)FDataArray[i] * FStep.Y);
                }
                else if (FXaxis == "L" && FYaxis == "B")
                {
                    x0 += (-FStep.X * (i + 1));
                    y0 += (0);
                    x1 += (-FStep.X * (i + 1));
                    y1 += ((float)FDataArray[i] * FStep.Y);
                }
                else if (FXaxis == "T" && FYaxis == "R")
                {
                    x0 += (0);
                    y0 += (-FStep.Y * (i + 1));
                    x1 += ((float)FDataArray[i] * FStep.X);
                    y1 += (-FStep.Y * (i + 1));
                }
                else if (FXaxis == "B" && FYaxis == "R")
                {
                    x0 += (0);
                    y0 += (FStep.Y * (i + 1));
                    x1 += ((float)FDataArray[i] * FStep.X);
                    y1 += (FStep.Y * (i + 1));
                }
                else if (FXaxis == "T" && FYaxis == "L")
                {
                    x0 += (0);
                    y0 += (-FStep.Y * (i + 1));
                    x1 += (-(float)FDataArray[i] * FStep.X);
                    y1 += (-FStep.Y * (i + 1));
                }
                else if (FXaxis == "B" && FYaxis == "L")
                {
                    x0 += (0);
                    y0 += (FStep.Y * (i + 1));
                    x1 += (-(float)FDataArray[i] * FStep.X);
                    y1 += (FStep.Y * (i + 1));
                }

                using Pen p = new Pen(Color.Red);
                // The width is read on every paint, so a changed BarWidth shows on the next
                // repaint.
                p.Width = FBarWidth;
                gg.DrawLine(p, x0, y0, x1, y1);

                // The axes are redrawn after each bar, so no bar line covers them.
                DrawAxis(gg);

                if (FShowValue)
                {
                    // The label is the boxed float's own ToString, so it follows the current
                    // culture's number format.
                    DrawValue(gg, FDataArray[i].ToString(), x0, y0, x1, y1);
                }
            }
        }

        /// <summary>
        /// Places the label at the bar's far end (x1, y1) and pulls it back inside the control
        /// where it would overflow.
        /// </summary>
        private void DrawValue(Graphics gg, string atai, float x0, float y0, float x1, float y1)
        {
            using Font f = new Font("ＭＳ ゴシック", 9);
            SizeF s = gg.MeasureString(atai, f);

            using SolidBrush brush = new SolidBrush(Color.Black);

            float x, y;
            x = x1;
            y = y1;

            // If either axis runs right, the label moves left by its width only when it would pass
            // the right edge. If either runs left, the label is put left of the end unless that
            // would start below 0.
            if (FXaxis == "R" || FYaxis == "R")
            {
                if ((x1 + s.Width) > this.Width)
                {
                    x = x1 - s.Width;
                }
            }
            else if (FXaxis == "L" || FYaxis == "L")
            {
                x = x1 - s.Width;
                if (x < 0)
                {
                    x = x1;
                }
            }

            // Whatever the orientation, the label moves up by its height when it would pass the
            // bottom edge.
            if ((y1 + s.Height) > this.Height)
            {
                y = y1 - s.Height;
            }

            gg.DrawString(atai, f, brush, x, y);
        }


        private void zBarGraph_Paint(object? sender, PaintEventArgs e)
        {
            DrawGraph(e.Graphics);
        }

    }
}
