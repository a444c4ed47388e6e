using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PatternGenerator.WinformExtensions
{
    /// <summary>
    /// Represents a bitmap which can be modified.
    /// </summary>
    public class ExtendedBitmap : IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Provide initialize a CloneBitmap instance by specifing an existing bitmap.
        /// </summary>
        /// <param name="bmp">Format of the bmp must be Format32bppArgb </param>
        public ExtendedBitmap(Bitmap bmp)
        {
            //32bits per pixel. 
            if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
            {
                throw new BadImageFormatException(NortaZaStrings.strSupportOnly32BitPng);
            }
            _disposed = false;
            _Bitmap = bmp;
            // The rectangle is fixed at construction and is the area every LockBits call covers.
            _BitmapRectangle=new Rectangle(0,0,_Bitmap.Width,_Bitmap.Height);
            _Graphics = null;
            // Opacity starts at 1 because the pixels have not been capped yet.
            _Opacity = 1f;
        }

        /// <summary>
        /// The finalizer passes false, so the managed Graphics and Bitmap are not touched during
        /// finalization.
        /// </summary>
        ~ExtendedBitmap()
        {
            Dispose(false);
        }

        /// <summary>
        /// Creates a copy of this bitmap with the same opacity.
        /// </summary>
        public ExtendedBitmap Clone()
        {
            Bitmap bitmapCopy = new Bitmap(Bitmap);
            ExtendedBitmap clone = new ExtendedBitmap(bitmapCopy);
            // The copied pixels already carry this instance's cap, so only the stored value is
            // copied. Reapplying the cap would be redundant.
            clone._Opacity = _Opacity;
            return clone;
        }

        #region " Properties "

        /// <summary>
        /// Gets or sets the current opacity.
        /// </summary>     
        public float Opacity
        {
            get { return _Opacity; }
            set
            {
                float _newOpacity = value;
                // Opacity is clamped to [0.01, 1], and any value outside that range is stored as
                // the nearest bound.
                if (_newOpacity < 0.01f)
                    _newOpacity = 0.01f;
                if (_newOpacity > 1)
                    _newOpacity = 1;
                //Changed.
                if (_Opacity != _newOpacity)
                {
                    ChangeOpacity(_newOpacity);
                }
            }
        }

        /// <summary>
        /// Gets the bitmasp of cloned image.
        /// </summary>
        public Bitmap Bitmap
        {
            get { return _Bitmap; }            
        }

        /// <summary>
        /// Gets the rectangle of cloned image.
        /// </summary>
	    public Rectangle BitmapRectangle
	    {
		    get {return _BitmapRectangle;}
	    }

        /// <summary>
        /// Gets the Graphics context of cloned image.
        /// </summary>
        public Graphics Graphics
        {
            get
            {
                // The surface is created on first use and cached. Later calls return the same
                // object until it is released.
                if (_Graphics == null)
                {
                    if (_Bitmap != null)
                    {
                        _Graphics = Graphics.FromImage(_Bitmap);
                    }
                }
                return _Graphics;
            }
            set
            {
                // Assigning null disposes the cached surface and clears it, so the next get
                // creates a new one. Any non-null value is ignored.
                if (value == null)
                {
                    if (_Graphics != null)
                    {
                        _Graphics.Dispose();
                    }
                    _Graphics = null;
                }
            }
        }
        #endregion

        #region " Opcaity "
        /// <summary>
        /// Caps every pixel's alpha at 255 * opacity. It only ever lowers alpha, so raising Opacity
        /// later does not bring back alpha that an earlier call already cut.
        /// </summary>
        private void ChangeOpacity(float newOpacity)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                // Stride times height covers every row of the locked buffer. At 4 bytes per pixel,
                // a step of 4 from a fixed start always lands on the same channel.
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                uint maxAlpha;
                // Opacity is turned into a whole percentage, and the cap is computed in integers.
                // For example, 0.5 gives blend 50 and 255 * 50 / 100 = 127.
                uint blend = (uint)(newOpacity * 100);
                // In memory, Format32bppArgb pixels are stored as B, G, R, A on little-endian
                // Windows, so offset 3 is alpha.
                for (int i = 3; i < byteCount; i += 4)//alpha component of each 32bppargb pixel.
                {
                    maxAlpha = 255;
                    maxAlpha *= blend;
                    maxAlpha /= 100;
                    if (bmArray[i] > (byte)maxAlpha)
                    {
                        bmArray[i] = (byte)maxAlpha;
                    }
                }
                // The edited copy has to be written back before UnlockBits, or the changes are
                // lost.
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);//save changes.
                _Bitmap.UnlockBits(bmData);
                // The stored opacity changes only after the pixels have been rewritten. The setter
                // relies on this to skip a second pass when the value is the same.
                _Opacity = newOpacity;
            }
            else
            { }
        }
        #endregion

        /// <summary>
        /// Draws a black border around the bitmap.
        /// </summary>
        public void DrawBitmapWithBorder()
        {
            // This uses its own surface, separate from the cached Graphics. Each 10-pixel pen is
            // centred on an edge line, so about 5 pixels of it fall inside the image along every
            // side.
            Graphics borderGraphics = Graphics.FromImage(_Bitmap);
            borderGraphics.DrawLine(new Pen(Brushes.Black, 10f), new Point(0, 0), new Point(0, _Bitmap.Height));
            borderGraphics.DrawLine(new Pen(Brushes.Black, 10f), new Point(0, 0), new Point(_Bitmap.Width, 0));
            borderGraphics.DrawLine(new Pen(Brushes.Black, 10f), new Point(0, _Bitmap.Height), new Point(_Bitmap.Width, _Bitmap.Height));
            borderGraphics.DrawLine(new Pen(Brushes.Black, 10f), new Point(_Bitmap.Width, 0), new Point(_Bitmap.Width, _Bitmap.Height));
        }

        #region " Filter "

        /// <summary> 
        /// Provides an increased RGB value.
        /// </summary>
        /// <param name="bIncrease">Whether Increase or not.</param>
        /// <param name="delta">Increase offset. </param>
        public void FilterRGB(bool bIncrease, byte delta)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 

                // Offsets 0, 1 and 2 (B, G, R) are shifted and offset 3 (alpha) is left alone.
                for (int i = 0; i < byteCount; i++)
                {
                    if (i % 4 == 3)
                    {
                        //skip alpha filter
                    }
                    else if (bIncrease)
                    {
                        // Byte arithmetic wraps and does not saturate. For example, 250 + 10 gives
                        // 4, and 5 - 10 gives 251.
                        bmArray[i] += delta;
                    }
                    else
                    {
                        bmArray[i] -= delta;
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Provides an increased R value.
        /// </summary>
        /// <param name="bIncrease">Whether Increase or not.</param>
        /// <param name="delta">Increase offset. </param>
        public void FilterR(bool bIncrease, byte delta)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 

                // Offset 2 of each B, G, R, A group is the red byte.
                for (int i = 2; i < byteCount; i += 4)
                {
                    if (bIncrease)
                    {
                        bmArray[i] += delta;
                    }
                    else
                    {
                        bmArray[i] -= delta;
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Provides an increased G value.
        /// </summary>
        public void FilterG(bool bIncrease, byte delta)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 

                // Offset 1 of each B, G, R, A group is the green byte.
                for (int i = 1; i < byteCount; i += 4)
                {
                    if (bIncrease)
                    {
                        bmArray[i] += delta;
                    }
                    else
                    {
                        bmArray[i] -= delta;
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Provides an increased B value.
        /// </summary>
        public void FilterB(bool bIncrease, byte delta)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                // Offset 0 of each B, G, R, A group is the blue byte.
                for (int i = 0; i < byteCount; i += 4)
                {
                    if (bIncrease)
                    {
                        bmArray[i] += delta;
                    }
                    else
                    {
                        bmArray[i] -= delta;
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Set alpha.
        /// </summary> 
        public void FillA(byte value)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                // Only the alpha byte is replaced, so the colour channels keep their values.
                for (int i = 3; i < byteCount; i += 4)
                {
                    bmArray[i] = value;
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Set R.
        /// </summary> 
        public void FillR(byte value)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                for (int i = 2; i < byteCount; i += 4)
                {
                    bmArray[i] = value;
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Set G.
        /// </summary> 
        public void FillG(byte value)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                for (int i = 1; i < byteCount; i += 4)
                {
                    bmArray[i] = value;
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Set B.
        /// </summary> 
        public void FillB(byte value)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int byteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                byte[] bmArray = new byte[byteCount];//save 32bits
                Marshal.Copy(pIntBits, bmArray, 0, byteCount);//copy 
                for (int i = 0; i < byteCount; i += 4)
                {
                    bmArray[i] = value;
                }
                System.Runtime.InteropServices.Marshal.Copy(bmArray, 0, pIntBits, byteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }

        /// <summary> 
        /// Fill Image Area with target value.
        /// </summary> 
        public void FillARGB(byte A, byte R, byte G, byte B)
        {
            if (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical |
                _Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                BitmapData bmData = _Bitmap.LockBits(_BitmapRectangle, ImageLockMode.ReadWrite, _Bitmap.PixelFormat);
                IntPtr pIntBits = bmData.Scan0;//get image address ptr ,alpha value if 32bpppargb;32bitsper pixel if 32bpppALpha
                int intByteCount = Math.Abs(bmData.Stride) * _Bitmap.Height;
                // The byte count is divided into whole 32-bit pixels, 4 bytes each.
                intByteCount /= 4;
                int[] intARGB = new int[intByteCount];//save 32bits
                // The value is packed as A<<24 | R<<16 | G<<8 | B. For example, A=255, R=16, G=32,
                // B=48 gives 0xFF102030. Written as a little-endian int, this becomes bytes B, G,
                // R, A, which matches the pixel layout. When A is 128 or more the int is negative,
                // but the bits are the same.
                int intValue = A;
                intValue <<= 8;
                intValue |= R;
                intValue <<= 8;
                intValue |= G;
                intValue <<= 8;
                intValue |= B;
                // Every element is overwritten in the loop below.
                Marshal.Copy(pIntBits, intARGB, 0, intByteCount);//copy 
                for (int i = 0; i < intByteCount; i += 1)
                {
                    intARGB[i] = intValue;
                }
                System.Runtime.InteropServices.Marshal.Copy(intARGB, 0, pIntBits, intByteCount);
                _Bitmap.UnlockBits(bmData);
            }
        }
        #endregion

        #region " Dispose "
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources used
            Dispose(true);
            //Tell the garbage collector that the object doesn't require any cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!_disposed)
            {
                //Explicit call
                if (disposing)
                {
                    // The Graphics is disposed before the Bitmap it draws on.
                    if (_Graphics != null)
                    {
                        _Graphics.Dispose();
                    }
                    if (_Bitmap != null)
                    {
                        _Bitmap.Dispose();
                    }
                }
                _disposed = true;
            }
        }
        #endregion

        private float _Opacity;
        private Bitmap _Bitmap;
	    private Rectangle _BitmapRectangle;        
        private Graphics _Graphics;

    }//ExtendedBitmap class.
}
