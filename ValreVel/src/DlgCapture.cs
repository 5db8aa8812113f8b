/*
 * Drives a signature pad through the SigPlusNET control. It shows a capture form, draws the pad's
 * LCD with buttons and a signing window, and turns pen strokes into a signature string bound to
 * caller data. On Load, workInitiate connects and builds the LCD bitmaps and geometry, then
 * workRefresh pushes them to the pad. A pen lift on the OK hotspot leads to workOK, which stores
 * SigString and closes; a lift on the Clear hotspot leads to workCancel, which redraws. ReBind and
 * RenderSigFromString reuse the same control without showing the form, to re-encode a stored
 * string or render it as BMP bytes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ValreVel.Properties;

namespace ValreVel
{
    public partial class DlgCapture : Form
    {
        #region Constructors

        /// <summary>
        /// Construct the main capture form.
        /// </summary>
        public DlgCapture()
        {
            // Program.Main uses this constructor. The modes are read from the control straight
            // into the fields, so the property setters do not run. bannerPath stays empty here,
            // which makes workInitiate use the built-in background.
            InitializeComponent();
            sigPlusNET1.SetTabletState(1);
            compressionMode = sigPlusNET1.GetSigCompressionMode();
            encryptionMode = sigPlusNET1.GetEncryptionMode();
        }

        public DlgCapture(string bindData, int compMode, int encMode, string bannerPath, int penWidth)
        {
            InitializeComponent();

            // InitializeComponent must run first, because these setters push the modes straight
            // into sigPlusNET1, which it creates. The pen width and banner path are only stored
            // here; RenderSigFromString and workInitiate apply them later.
            this.CompressionMode = compMode;
            this.EncryptionMode = encMode;
            this.BindData = "";
            this.BindData = bindData;
            this.imagePenWidth = penWidth;
            this.bannerPath = bannerPath;
        }

        #endregion

        #region Class Fields

        // The LCD compression mode to be used in signature capture
        private int compressionMode;
        /// <summary>
        /// The getter returns only the stored field. workOK, ReBind and RenderSigFromString also
        /// set modes on the control directly, so afterwards the control can hold a different mode
        /// than this field.
        /// </summary>
        public int CompressionMode
        {
            get
            {
                return compressionMode;
            }
            set
            {
                compressionMode = value;
                sigPlusNET1.SetSigCompressionMode(value);
            }
        }

        private int encryptionMode = 1;
        public int EncryptionMode
        {
            get
            {
                return encryptionMode;
            }
            set
            {
                encryptionMode = value;
                sigPlusNET1.SetEncryptionMode(value);

            }
        }

        private int imagePenWidth = 1;
        /// <summary>
        /// Setting this changes both the saved-image and the on-screen pen width on the control.
        /// The constructor only stores the field.
        /// </summary>
        public int ImagePenWidth
        {
            get
            {
                return imagePenWidth;
            }
            set
            {
                imagePenWidth = value;
                sigPlusNET1.SetImagePenWidth(value);
                sigPlusNET1.SetDisplayPenWidth(value);
            }
        }

        /// <summary>
        /// Both are read only on an instance's first connection, while m_bConnected is still false.
        /// SPManager sets them through the properties before ShowDialog, so they are in place when
        /// Load runs.
        /// </summary>
        private short tabletMode = 6;
        private short comPort = 1;

        // The data that is bound to the signatures created by this instance
        private string bindData = "";
        public string BindData
        {
            get
            {
                return bindData;
            }
            set
            {
                bindData = value;
            }
        }

        // The signature that was most recently captured
        private string sigString = "UNSIGNED";
        /// <summary>
        /// Stays "UNSIGNED" unless workOK runs, so a dialog closed any other way reports no
        /// signature.
        /// </summary>
        public string SigString
        {
            get
            {
                return sigString;
            }
            set
            {
                sigString = value;
            }
        }

        public short TabletMode
        {
            get
            {
                return tabletMode;
            }
            set
            {
                tabletMode = value;
            }
        }

        public short ComPort
        {
            get
            {
                return comPort;
            }
            set
            {
                comPort = value;
            }
        }

        // LCD Bitmaps
        private LCDBitmap mcb_ok;
        private LCDBitmap mcb_sign;
        private LCDBitmap mcb_clear;
        private LCDBitmap mcb_please;
        private LCDBitmap mcb_bmp3;
        private LCDBitmap mcb_ok_b;
        private LCDBitmap mcb_clear_b;
        private string bannerPath = "";

        // LCD Parameters and Attributes
        private int m_LCDXSize;
        private int m_LCDYSize;
        private int m_LCDXStart;
        private int m_LCDYStart;
        private int m_LCDXStop;
        private int m_LCDYStop;

        // LCD Signature Area
        private int m_SigWindowXPos;
        private int m_SigWindowYPos;
        private int m_SigWindowXSize;
        private int m_SigWindowYSize;

        // Tablet Parameters
        private short m_TabletXStart;
        private short m_TabletXStop;
        private short m_TabletYStart;
        private short m_TabletYStop;
        private short m_TabletLogicalXSize;
        private short m_TabletLogicalYSize;
        /// <summary>
        /// Set by workInitiate, ReBind, RenderSigFromString or GetConnected. While it is false,
        /// workCancel does nothing.
        /// </summary>
        private bool m_bConnected;

        #endregion

        #region Methods

        /// <summary>
        /// SPManager.DoModal calls this after the dialog returns; it leaves LCD capture mode and
        /// turns the tablet off.
        /// </summary>
        public void Done()
        {
            // Clear screen
            sigPlusNET1.LCDRefresh(0, 0, 0, 240, 64);
            sigPlusNET1.SetLCDCaptureMode(1);
            sigPlusNET1.SetTabletState(0);
        }


        /// <summary>
        /// Close the dialog.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            workOK();
            Close();
        }


        /// <summary>
        /// Clear the signature area.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            workCancel();
        }

        private void sigPlusNET1_PenDown(object sender, EventArgs e)
        {
            workPenDown();
        }

        private void sigPlusNET1_PenUp(object sender, EventArgs e)
        {
            workPenUp();
        }

        /// <summary>
        /// After this call, the first-connection branches in workInitiate, ReBind and
        /// RenderSigFromString are skipped, so the tablet type and COM port are not sent to the
        /// control.
        /// </summary>
        public bool GetConnected()
        {
            m_bConnected = true;
            return true;
        }

        /// <summary>
        /// Must run before workRefresh, which reads the position and size fields of mcb_ok and
        /// mcb_clear without a null check.
        /// </summary>
        private void workInitiate(string bannerPath)
        {
            if (!m_bConnected)
            {
                sigPlusNET1.SetTabletType(this.TabletMode);
                sigPlusNET1.SetTabletComPort(comPort);
                m_bConnected = true;
            }
            sigPlusNET1.SetTabletState(1);
            // Create bitmap controls to use
            System.Drawing.Bitmap bmp1;         // please sign
            System.Drawing.Bitmap bmp2;         // signature area
            System.Drawing.Bitmap bmp3;         // logo, banner, or default background for sig-capture page
            System.Drawing.Bitmap bmp4;         // ok btn
            System.Drawing.Bitmap bmp5;         // clear btn
            System.Drawing.Bitmap bmpInv_1;     // ok btn, inverted
            System.Drawing.Bitmap bmpInv_2;     // clear btn, inverted

            bmp3 = new System.Drawing.Bitmap(Resources.bmp_Default_Bkgrnd);
            bmp1 = new System.Drawing.Bitmap(Resources.bmp_Please_Sign);
            bmp2 = new System.Drawing.Bitmap(Resources.bmp_SigArea);
            bmp4 = new System.Drawing.Bitmap(Resources.bmp_OK_Btn);
            bmp5 = new System.Drawing.Bitmap(Resources.bmp_Reset_Btn);
            bmpInv_1 = new System.Drawing.Bitmap(Resources.bmp_OK_Btn_Inverted);
            bmpInv_2 = new System.Drawing.Bitmap(Resources.bmp_Reset_Btn_Inverted);

            #region LCD Bitmap Definitions
            // An empty path keeps the built-in background. Any other value is kept as a file path
            // that LCDBitmap.WriteBMP opens on each write.
            if (bannerPath == "")
            {
                // banner
                mcb_bmp3 = new LCDBitmap(0, 0, 320, 135, bmp3);
            }
            else
            {
                // With a path, the 320 by 160 size is kept as passed. The Bitmap-based constructor
                // used for every other image ignores its size arguments and takes the image's own
                // width and height, which later become the OK and Clear hotspot sizes.
                mcb_bmp3 = new LCDBitmap(0, 0, 320, 160, bannerPath);

            }
            // page title
            mcb_please = new LCDBitmap(4, 20, 234, 20, bmp1);
            // signature area
            mcb_sign = new LCDBitmap(0, 0, 319, 60, bmp2);
            // ok btn
            mcb_ok = new LCDBitmap(177, 4, 20, 10, bmp4);
            // clear btn
            mcb_clear = new LCDBitmap(15, 4, 20, 10, bmp5);
            // ok btn being pushed
            mcb_ok_b = new LCDBitmap(177, 4, 20, 10, bmpInv_1);
            // clear btn being pushed
            mcb_clear_b = new LCDBitmap(15, 4, 20, 10, bmpInv_2);
            #endregion
            #region Variable Initializations
            // Signature window definition
            m_SigWindowXPos = 2;
            // The window starts at row 24 and is 40 rows tall, so it ends at row 64, the bottom of
            // the 64-row LCD used here.
            m_SigWindowYPos = 24;
            m_SigWindowXSize = 240;
            m_SigWindowYSize = 40;

            // LCD parameter initializations
            sigPlusNET1.LCDGetLCDSize();
            // The LCD is taken as 240 by 64 pixels. Its map spans 100 to 1900 across (1800 units)
            // and 0 to 700 down.
            m_LCDXSize = 240;
            m_LCDYSize = 64;
            m_LCDXStart = 100;
            m_LCDYStart = 0;
            m_LCDXStop = 1900;
            m_LCDYStop = 700;

            // Tablet parameter initializations
            m_TabletXStart = 400;
            m_TabletXStop = 2400;
            m_TabletYStart = 350;
            m_TabletYStop = 1050;
            // The logical sizes equal the tablet spans: 2400 - 400 = 2000 and 1050 - 350 = 700.
            m_TabletLogicalXSize = 2000;
            m_TabletLogicalYSize = 700;

            sigPlusNET1.SetTranslateBitmapEnable(false);
            #endregion
        }

        /// <summary>
        /// Prepares the pad for a fresh signature. It re-applies the tablet map, discards captured
        /// points, blanks the LCD, draws the signature area and both buttons, registers OK as
        /// hotspot 0 and Clear as hotspot 1, then opens the signing window. Load and each Clear
        /// call it.
        /// </summary>
        private void workRefresh()
        {

            sigPlusNET1.LCDSetTabletMap(0, m_LCDXSize, m_LCDYSize, m_LCDXStart, m_LCDYStart, m_LCDXStop, m_LCDYStop);
            sigPlusNET1.SetTabletXStart(m_TabletXStart);
            sigPlusNET1.SetTabletYStart(m_TabletYStart);
            sigPlusNET1.SetTabletXStop(m_TabletXStop);
            sigPlusNET1.SetTabletYStop(m_TabletYStop);
            sigPlusNET1.SetTabletLogicalXSize(m_TabletLogicalXSize);
            sigPlusNET1.SetTabletLogicalYSize(m_TabletLogicalYSize);

            // Drops earlier points, so after a Clear NumberOfTabletPoints counts from zero again.
            sigPlusNET1.ClearTablet();

            #region LCD
            // clear screen
            sigPlusNET1.LCDRefresh(2, 0, 0, m_LCDXSize, m_LCDYSize);

            // write static background images
            if (mcb_sign != null) { mcb_sign.WriteBMP(0, 2, ref sigPlusNET1); }
            if (mcb_ok != null) { mcb_ok.WriteBMP(0, 2, ref sigPlusNET1); }
            if (mcb_clear != null) { mcb_clear.WriteBMP(0, 2, ref sigPlusNET1); }

            // add important hotspots
            sigPlusNET1.KeyPadAddHotSpot(0, 1, (short)mcb_ok.m_iX, (short)mcb_ok.m_iY, (short)mcb_ok.m_iXSize, (short)mcb_ok.m_iYSize);
            sigPlusNET1.KeyPadAddHotSpot(1, 1, (short)mcb_clear.m_iX, (short)mcb_clear.m_iY, (short)mcb_clear.m_iXSize, (short)mcb_clear.m_iYSize);
            #endregion
            #region LCDCapture
            // activate capture mode
            sigPlusNET1.SetLCDCaptureMode(2);
            // The same rectangle becomes the LCD window and signature window 1, which
            // ClearSigWindow(1) in workOK and workPenUp refers to.
            sigPlusNET1.LCDSetWindow(m_SigWindowXPos, m_SigWindowYPos, m_SigWindowXSize, m_SigWindowYSize);
            sigPlusNET1.SetSigWindow(1, (short)m_SigWindowXPos, (short)m_SigWindowYPos, (short)m_SigWindowXSize, (short)m_SigWindowYSize);

            // finalize update
            sigPlusNET1.SetTabletState(1);
            #endregion
        }

        /// <summary>
        /// The bind data is added with encryption mode 0. The chosen compression and encryption are
        /// then set again before GetSigString, so the returned string uses this instance's modes.
        /// The method closes the form itself, so a pen lift on OK ends the dialog without the
        /// form's button.
        /// </summary>
        private void workOK()
        {
            sigPlusNET1.ClearSigWindow(1);
            // No points means nothing was signed since the last clear, and SigString gets the same
            // "UNSIGNED" marker a dialog closed without OK reports.
            if (sigPlusNET1.NumberOfTabletPoints() > 0)
            {
                sigPlusNET1.SetSigCompressionMode(this.CompressionMode);

                sigPlusNET1.SetEncryptionMode(0);
                sigPlusNET1.AutoKeyStart();
                sigPlusNET1.AutoKeyAddData(this.BindData);
                sigPlusNET1.AutoKeyFinish();

                sigPlusNET1.SetSigCompressionMode(this.CompressionMode);
                sigPlusNET1.SetEncryptionMode(this.EncryptionMode);
                this.SigString = sigPlusNET1.GetSigString();
            }
            else
            {
                this.SigString = "UNSIGNED";
            }
            // reset mode
            sigPlusNET1.SetLCDCaptureMode(1);
            Close();
        }

        private void workCancel()
        {
            if (m_bConnected)
            {
                workRefresh();
            }
        }

        /// <summary>
        /// Runs on each pen lift. A lift on OK with points accepts the signature; a lift on OK with
        /// no points blanks the LCD for 750 ms as feedback and redraws. A lift on Clear shows the
        /// pressed Clear image and redraws through workCancel.
        /// </summary>
        private void workPenUp()
        {
            if (sigPlusNET1.KeyPadQueryHotSpot(0) > 0)
            {
                if (sigPlusNET1.NumberOfTabletPoints() > 0)
                {
                    mcb_ok.RefreshBMP(1, ref sigPlusNET1);
                    mcb_sign.RefreshBMP(2, ref sigPlusNET1);
                    workOK();
                }
                else
                {
                    // use timer to show ok as being pushed
                    sigPlusNET1.LCDRefresh(0, 0, 0, 240, 64);
                    // Sleep blocks the UI thread, so the form does not respond during these 750
                    // ms.
                    System.Threading.Thread.Sleep(750);
                    // re-write all captured buttons
                    sigPlusNET1.ClearTablet();
                    // Here, unlike in workRefresh, the banner is drawn first, and the signature
                    // area and buttons are drawn over it.
                    if(mcb_bmp3 != null)
                    {
                        mcb_bmp3.WriteBMP(0, 2, ref sigPlusNET1);
                    }
                    mcb_sign.WriteBMP(0, 2, ref sigPlusNET1);
                    mcb_ok.WriteBMP(0, 2, ref sigPlusNET1);
                    mcb_clear.WriteBMP(0, 2, ref sigPlusNET1);
                }
            }
            if (sigPlusNET1.KeyPadQueryHotSpot(1) > 0)
            {
                // button being pushed
                mcb_clear_b.WriteBMP(0, 2, ref sigPlusNET1);
                workCancel();
            }
            // clear signature window
            sigPlusNET1.ClearSigWindow(1);
        }

        private void workPenDown()
        {

        }

        /// <summary>
        /// Re-encodes an existing string. The bind data is added and the string is loaded under the
        /// constructor's modes. Only if the string holds strokes is it read back under newComp and
        /// newEnc; otherwise the result stays "UNSIGNED".
        /// </summary>
        public string ReBind(string sigData, int newComp, int newEnc)
        {
            string newSignature = "UNSIGNED";

            if (!m_bConnected)
            {
                sigPlusNET1.SetTabletType(tabletMode);
                sigPlusNET1.SetTabletComPort(comPort);
                m_bConnected = true;
            }

            // First, bind signature and all data from OLD component to NEW component
            sigPlusNET1.AutoKeyStart();
            sigPlusNET1.AutoKeyAddData(this.BindData);
            sigPlusNET1.AutoKeyFinish();

            // Next, set compression/encryption to new settings
            sigPlusNET1.SetSigCompressionMode(this.CompressionMode);
            sigPlusNET1.SetEncryptionMode(this.EncryptionMode);

            sigPlusNET1.SetSigString(sigData);

            // Verify signature exists and rebind
            if (sigPlusNET1.GetNumberOfStrokes() > 0)
            {
                sigPlusNET1.SetSigCompressionMode(newComp);
                sigPlusNET1.SetEncryptionMode(newEnc);
                newSignature = sigPlusNET1.GetSigString();
            }

            return newSignature;
        }
        
        /// <summary>
        /// Returns null when the string has no strokes; an exception from any step is passed on
        /// to the caller.
        /// </summary>
        public byte[] RenderSigFromString(string sigString)
        {
            System.Drawing.Image sigImage = null;
            byte[] imageBytes = null;

            // SPManager never shows the instance it renders with, so Load never runs and the
            // tablet type and COM port are first set here.
            if (!m_bConnected)
            {
                sigPlusNET1.SetTabletType(this.TabletMode);
                sigPlusNET1.SetTabletComPort(comPort);
                m_bConnected = true;
            }
            try
            {
                // The image is 240 by 64, the same as the LCD size used in workInitiate.
                int xSize = 240;
                int ySize = 64;

                // As in workOK, the bind data is added with encryption off. The constructor's
                // modes are set again before the string is loaded, so it is decoded with the modes
                // the caller passed.
                sigPlusNET1.SetSigCompressionMode(this.CompressionMode);
                sigPlusNET1.SetEncryptionMode(0);
                sigPlusNET1.AutoKeyStart();
                sigPlusNET1.AutoKeyAddData(this.BindData);
                sigPlusNET1.AutoKeyFinish();

                sigPlusNET1.SetSigCompressionMode(this.CompressionMode);
                sigPlusNET1.SetEncryptionMode(this.EncryptionMode);
                sigPlusNET1.SetSigString(sigString);

                string data = string.Format("SigString from Plugin: {0}\rSigString from DLL: {1}",sigString,sigPlusNET1.GetSigString());

                // *** GetSigImage() method only works off of data that is already loaded (SetSigString) ***
                if (sigPlusNET1.GetNumberOfStrokes() > 0)
                {
                    sigPlusNET1.SetImageFileFormat(0);
                    sigPlusNET1.SetImageXSize(xSize);
                    sigPlusNET1.SetImageYSize(ySize);
                    // Uses the penWidth given to the constructor, or the one set since.
                    sigPlusNET1.SetImagePenWidth(this.ImagePenWidth);
                    sigPlusNET1.SetJustifyMode(5); // (1 = none | 2 = UL | 3 = UC | 4 = UR | 5 = MUL | 6 = MUC | 7 = MUR | 8 = LL | 9 = LC | 10 = LR

                    // Position the signature within the bounderies of BMPOutputSize
                    sigImage = sigPlusNET1.GetSigImage();
                }

                if (sigImage != null)
                {
                    // Both the image and the stream are disposed here; only the copied byte array
                    // leaves the method.
                    using (sigImage)
                    using (MemoryStream imageStream = new MemoryStream())
                    {
                        sigImage.Save(imageStream, System.Drawing.Imaging.ImageFormat.Bmp);
                        imageBytes = imageStream.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                // SPManager reports it through LastError.
                throw;
            }

            return imageBytes; // ***NOTE: THIS RETURNS THE IMAGE WITHOUTH ADDING A BANNER ***
        }

        #endregion

        /// <summary>
        /// Load runs when ShowDialog is called, after SPManager has set TabletMode and ComPort, so
        /// workInitiate sees them.
        /// </summary>
        private void DlgCapture_Load(object sender, EventArgs e)
        {
            workInitiate(this.bannerPath);
            workRefresh();
        }

        private void DlgCapture_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Do Nothing
        }


    }
}
