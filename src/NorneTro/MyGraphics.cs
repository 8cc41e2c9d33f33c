using System;

namespace NorneTro
{
    /// <summary>
    /// Draws into PixelBuffer, 4 bytes per pixel in blue, green, red, unused order to match
    /// Format32bppRgb. Width is the pixel count along x and Height the count along y, as
    /// Bitmap(Width, Height) shows.
    /// </summary>
    class MyGraphics
    {
        public struct Screen
        {
            public byte Red;
            public byte Green;
            public byte Blue;
        }

        public Screen[,] Screen1 = new Screen[984, 211];

        public int Width;
        public int Height;

        public byte[] PixelBuffer;

        public int bytes;

        public MyGraphics(int width, int height)
        {
            Width = width;
            Height = height;

            // Example: Width 984 and Height 211 give 830,496 bytes. A fresh buffer is all zero,
            // which is black.
            bytes = Width * Height * 4;

            PixelBuffer = new byte[bytes];
        }


        /// <summary>
        /// Returns a new Bitmap on each call; the caller owns it and should dispose it.
        /// </summary>
        public System.Drawing.Bitmap Image()
        {
            System.Drawing.Bitmap NewBitmap = new System.Drawing.Bitmap(Width, Height, 
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            
            
            System.Drawing.Imaging.BitmapData BitmapData = NewBitmap.LockBits(
                new System.Drawing.Rectangle(0, 0, Width, Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);

            // A single copy works because a 32bpp row has no padding. The bitmap stride therefore
            // equals Width*4, and rows lie back to back as they do in PixelBuffer.
            System.Runtime.InteropServices.Marshal.Copy(PixelBuffer, 0, BitmapData.Scan0, bytes);

            NewBitmap.UnlockBits(BitmapData);
           
            return NewBitmap;
        }

        public void SetPixel(System.Drawing.Color color, int x, int y)
        {
            // Row-major offset: x=10, y=2 with Width 984 gives (2*984+10)*4 = 7912. There is no
            // bounds check. x must be within 0..Height-1 and y within 0..Width-1, otherwise the
            // write lands in another row or throws.
            int index = x*4 + y* Width*4;

            PixelBuffer[index]     =   color.B;
            PixelBuffer[index + 1] =   color.G;
            PixelBuffer[index + 2] =   color.R;
            PixelBuffer[index + 3] = 255;

        }


        public void DrawLine(System.Drawing.Pen pen, int x1, int y1, int x2, int y2)
        {
            int Delta_X, Delta_Y, x, y, startY, endY;
            double Slope;

            // Coordinates past the far edge are pinned to the last row or column. This moves the
            // endpoint and changes that segment's slope. Negative values are not clamped.
            if (y1 >= Height)
                y1 = Height - 1;
            if (y2 >= Height)
                y2 = Height - 1;
            if (x1 >= Width)
                x1 = Width - 1;
            if (x2 >= Width)
                x2 = Width - 1;

            Delta_X = x2 - x1;
            Delta_Y = y2 - y1;

            startY = y1;
            endY = y2;

            if (y2 < y1)
            {
                startY = y2;
                endY = y1;
            }

            // A segment with either y negative is skipped entirely.
            if (y1 >= 0 && y2 >= 0)
            {
                //Take care of special cases
                if (Delta_X == 0)   // Vertical Line
                {
                    for (y = startY; y <= endY; y++)
                    {
                        SetPixel(pen.Color, x1, y);
                    }
                }

                if (Delta_Y == 0)   // Horizontal Line
                {
                    for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                    {
                        SetPixel(pen.Color, x, y1);
                    }
                }

                if (Delta_Y != 0 && Delta_X != 0)    // Not a special case  
                {

                    Slope = (double)Delta_Y / Delta_X;  // Find slope

                    // Shallow lines step x and compute y; steep lines step y and compute x, so
                    // each step sets one pixel, whichever way the line is given.
                    if (System.Math.Abs(Delta_X) >= System.Math.Abs(Delta_Y))            // Find out which slope can be 
                    {                                       // approximated by a constant pixel shift.
                        for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                        {
                            y = (int)System.Math.Round(Slope * (x - x1) + y1);
                            SetPixel(pen.Color, x, y);
                        }
                    }
                    else
                    {
                        for (y = startY; y <= endY; y++)
                        {
                            // Example: (0,0)-(2,6) has Slope 3, and y from 0 to 6 gives x =
                            // 0,0,1,1,1,2,2.
                            x = (int)System.Math.Round((y - y1) / Slope + x1);
                            SetPixel(pen.Color, x, y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same algorithm as DrawLine; keep the three copies in step.
        /// </summary>
        public void DrawGreenLine(int x1, int y1, int x2, int y2)
        {
            int Delta_X, Delta_Y, x, y, startY, endY;
            double Slope;

            if (y1 >= Height)
                y1 = Height - 1;
            if (y2 >= Height)
                y2 = Height - 1;
            if (x1 >= Width)
                x1 = Width - 1;
            if (x2 >= Width)
                x2 = Width - 1;

            Delta_X = x2 - x1;
            Delta_Y = y2 - y1;

            startY = y1;
            endY = y2;

            if (y2 < y1)
            {
                startY = y2;
                endY = y1;
            }

            if (y1 >= 0 && y2 >= 0)
            {
                //Take care of special cases
                if (Delta_X == 0)   // Vertical Line
                {
                    for (y = startY; y <= endY; y++)
                    {
                        SetGreenPixel( x1, y);
                    }
                }

                if (Delta_Y == 0)   // Horizontal Line
                {
                    for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                    {
                        SetGreenPixel(x, y1);
                    }
                }

                if (Delta_Y != 0 && Delta_X != 0)    // Not a special case  
                {

                    Slope = (double)Delta_Y / Delta_X;  // Find slope

                    if (System.Math.Abs(Delta_X) >= System.Math.Abs(Delta_Y))            // Find out which slope can be 
                    {                                       // approximated by a constant pixel shift.
                        for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                        {
                            y = (int)System.Math.Round(Slope * (x - x1) + y1);
                            SetGreenPixel(x, y);
                        }
                    }
                    else
                    {
                        for (y = startY; y <= endY; y++)
                        {
                            x = (int)System.Math.Round((y - y1) / Slope + x1);
                            SetGreenPixel( x, y);
                        }
                    }
                }
            }
        }


        public void DrawRedLine(int x1, int y1, int x2, int y2)
        {
            int Delta_X, Delta_Y, x, y, startY, endY;
            double Slope;

            if (y1 >= Height)
                y1 = Height - 1;
            if (y2 >= Height)
                y2 = Height - 1;
            if (x1 >= Width)
                x1 = Width - 1;
            if (x2 >= Width)
                x2 = Width - 1;

            Delta_X = x2 - x1;
            Delta_Y = y2 - y1;

            startY = y1;
            endY = y2;

            if (y2 < y1)
            {
                startY = y2;
                endY = y1;
            }

            if (y1 >= 0 && y2 >= 0)
            {
                //Take care of special cases
                if (Delta_X == 0)   // Vertical Line
                {
                    for (y = startY; y <= endY; y++)
                    {
                        SetRedPixel(x1, y);
                    }
                }

                if (Delta_Y == 0)   // Horizontal Line
                {
                    for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                    {
                        SetRedPixel(x, y1);
                    }
                }

                if (Delta_Y != 0 && Delta_X != 0)    // Not a special case  
                {

                    Slope = (double)Delta_Y / Delta_X;  // Find slope

                    if (System.Math.Abs(Delta_X) >= System.Math.Abs(Delta_Y))            // Find out which slope can be 
                    {                                       // approximated by a constant pixel shift.
                        for (x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
                        {
                            y = (int)System.Math.Round(Slope * (x - x1) + y1);
                            SetRedPixel(x, y);
                        }
                    }
                    else
                    {
                        for (y = startY; y <= endY; y++)
                        {
                            x = (int)System.Math.Round((y - y1) / Slope + x1);
                            SetRedPixel(x, y);
                        }
                    }
                }
            }
        }

        public void SetGreenPixel(int x, int y)
        {
            int index = x * 4 + y * Width * 4;
    
            // Sets only the green byte and leaves the others. Green drawn over red therefore sets
            // both channels to 255; clear to black first for pure colours.
            PixelBuffer[index + 1] = 255;

        }

        public void SetRedPixel(int x, int y)
        {
            int index = x * 4 + y * Width * 4;

            PixelBuffer[index + 2]  = 255;

        }

        /// <summary>
        /// Fills Height rows of Width pixels, writing every byte of PixelBuffer. The fourth byte is set
        /// to 255, though Format32bppRgb ignores it.
        /// </summary>
        public void Clear(System.Drawing.Color color)
        {

            int i;
            int j;

            int index = 0;

            for (i = 0; i < (Height); i++)
            {


                for (j = 0; j < (Width); j++)
                {

                    PixelBuffer[index] = color.B;
                    PixelBuffer[index + 1] = color.G;
                    PixelBuffer[index + 2] = color.R;
                    PixelBuffer[index + 3] = 255;

                    index = index + 4;

                }
            }
        }
    }
}
