using System;
using System.Linq;

using System.Windows.Forms;
using Topaz;

namespace ValreVel
{
    // Our bitmap structure is fairly simple.  It describes a bitmap using 5 variables (Size[XY] Cord[XY] and strBMPLocation).
    // The strBMPLocation variable is optional.  It is only used when sending bitmaps to the computer
    // in order to write them as a .bmp file.  The LCDBitmap class also contains a number of functions to assist
    // in the writing of LCDBitmaps to the tablet.
    /// <summary>
    /// Wrapper for LCD bitmaps.  
    /// </summary>
    class LCDBitmap
    {
        #region Fields                   // Fields are generally more efficient than properties

        // Variables
        public string m_strBMPLocation;      // Data for the LCDBitmap as a file pathway
        public int m_iX;                     // x-coordinate for display
        public int m_iY;                     // y-coordinate for display
        public int m_iXSize;                 // x size of hotspot
        public int m_iYSize;                 // y size of hotspot
        public Int64 m_bmpHandle;            // used for microsoft device context (not used here)
        public System.Drawing.Bitmap m_Bitmap;  // Data for the LCDBitmap as a Bitmap

        #endregion

        #region Constructors

        // Constructor
        public LCDBitmap()
        {
            // An empty path makes WriteBMP use m_Bitmap; a null path would take the file branch.
            m_strBMPLocation = "";
            m_iX = 0; m_iY = 0; m_iXSize = 0; m_iYSize = 0;
            m_bmpHandle = 0;
            m_Bitmap = null;
        }

        /// <summary>
        /// Needs a non-null bmp; xs and ys are ignored and the size is read from the image, so
        /// hotspots match the picture.
        /// </summary>
        public LCDBitmap(int x, int y, int xs, int ys, System.Drawing.Bitmap bmp)
        {
            m_iX = x;
            m_iY = y;
            m_iXSize = bmp.Width;
            m_iYSize = bmp.Height;
            m_Bitmap = bmp;
            m_strBMPLocation = "";
            m_bmpHandle = 0;
        }

        /// <summary>
        /// The file is not opened here; WriteBMP loads it on each call and releases it again, and
        /// the sizes stay as passed.
        /// </summary>
        public LCDBitmap(int x, int y, int xs, int ys, string strBmp)
        {
            m_iX = x;
            m_iY = y;
            m_iXSize = xs;
            m_iYSize = ys;
            m_Bitmap = null;
            m_strBMPLocation = strBmp;
            m_bmpHandle = 0;
        }

        #endregion        

        /// <summary>
        /// Set the local bitmap as a hotspot (e.g. buttons)
        /// </summary>
        /// <param name="index">Index of hotspot.</param>
        /// <param name="coords">Specify false for processing on laptop, true for local pad (normally true)./</param>
        /// <param name="sigplus">An initialized instance of the Topaz.SigPlusNET class.</param>
        /// <param name="isLCD">Specify true for the LCD, false for the sigcap display (normally true).</param>
        public void SetAsHotspot(int index, int coords, ref SigPlusNET sigplus, bool isLCD)
        {
            // Off the LCD the hotspot is moved 5 down, e.g. a button at y 4 becomes y 9.
            if (isLCD)
            {
                sigplus.KeyPadAddHotSpot((short)index, (short)coords, (short)m_iX, (short)m_iY, (short)m_iXSize, (short)m_iYSize);
            }
            else
            {
                sigplus.KeyPadAddHotSpot((short)index, (short)coords, (short)m_iX, (short)(m_iY + 5), (short)m_iXSize, (short)m_iYSize);
            }
        }

        /// <summary>
        /// Read a bitmap from a compiled resource file.
        /// </summary>
        /// <param name="resource">Resource specifier.</param>
        /// <returns>Return type 0, always.</returns>
        public int LoadBitmap(UInt32 resource)
        {
            return 0;
        }

        /// <summary>
        /// Reload a portion of the LCD.
        /// </summary>
        /// <param name="Mode">Sets the active display.</param>
        /// <param name="sigplus">An initialized instance of the Topaz.SigPlusNET class.</param>
        /// <returns>1 on success, 0 on failure.</returns>
        public int RefreshBMP(int Mode, ref SigPlusNET sigplus)
        {
            // Mode is cast to byte; the control's bool result becomes 1 or 0.
            if (sigplus.LCDRefresh((byte)Mode, m_iX, m_iY, m_iXSize, m_iYSize) == false)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Write the bitmap to the LCD screen
        /// </summary>
        /// <param name="Dest">Target display.</param>
        /// <param name="Mode">Active display.</param>
        /// <param name="sigplus">An initialized instance of the Topaz.SigPlusNET class.</param>
        /// <returns>1 on success, 0 on failure.</returns>
        public int WriteBMP(int Dest, int Mode, ref SigPlusNET sigplus)
        {
            // A file path wins over m_Bitmap. A missing or unreadable file throws from the Bitmap
            // constructor rather than returning 0.
            if (m_strBMPLocation != "")
            {
                using (System.Drawing.Bitmap LocalBMP = new System.Drawing.Bitmap(m_strBMPLocation))
                {
                    if (sigplus.LCDSendGraphic(Dest, (byte)Mode, m_iX, m_iY, LocalBMP) == false)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            else
            {
                if (sigplus.LCDSendGraphic(Dest, (byte)Mode, m_iX, m_iY, m_Bitmap) == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

    }
}
