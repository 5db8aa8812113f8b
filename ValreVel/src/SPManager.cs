using System;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Acts as the interface between a client side scripting environment and the .NET components.  This interface
/// is set using COM visibility.
/// </summary>
namespace ValreVel
{
    /// <summary>
    /// Exposed to COM for client scripts. Each DoModal, ReBind and RenderSigFromString call
    /// disposes the previous dialog and builds a new one, so bind data and modes never carry over.
    /// </summary>
    [ComVisibleAttribute(true)]
    [Serializable()]
    public sealed class SPManager
    {
        // Capture Dialog
        private DlgCapture _Capture;

        // Error Handling/Reporting
        public int _LastError;
        public string _LastErrorString;
        /// <summary>
        /// Starts at 0 and is copied over the dialog's default of 1, so call SetComPort before the
        /// first capture, rebind or render.
        /// </summary>
        public short comPort;

        /// <summary>
        /// Generalized method for handling exceptions.
        /// </summary>
        /// <param name="ex">Exception instance from which to extract pertinent information.</param>
        private void handleException(Exception ex)
        {
            // Every exception maps to -9007; the detail goes to _LastErrorString as
            // carriage-return separated fields.
            _LastError = -9007;
            _LastErrorString =
                "\rMESSAGE: " +
                ex.Message +
                "\rSOURCE: " +
                ex.Source +
                "\rSTACKTRACE: " +
                ex.StackTrace +
                "\rTARGETSITE: " +
                ex.TargetSite.ToString();
        }


        public int LastError { get { return _LastError; } }
        public string LastErrorString { get { return _LastErrorString; } }

        #region Client Interactivity API

        /// <summary>
        /// Copied into each new dialog; changing it affects only dialogs created afterwards.
        /// </summary>
        public short tabletMode = 6; //Default for HSB

        public delegate void WriteLog(string data);

        /// <summary>
        /// Creates a capture dialog box.
        /// </summary>
        /// <param name="c">The compression mode to use during capture.</param>
        /// <param name="e">The encryption mode to use during capture.</param>
        /// <param name="data">The bind data for the signatures produced using the capture dialog.</param>
        /// <returns>The captured signature string.</returns>
        public string DoModal(int c, int e, string data, string banner, int penWidth)
        {
            if (_Capture != null)
            {
                _Capture.Dispose();
            }
            _Capture = new DlgCapture(data, c, e, banner, penWidth);
            _Capture.TabletMode = tabletMode;
            _Capture.ComPort = comPort;
            // Blocks until the form closes, through OK or the window's close box.
            _Capture.ShowDialog();

            // A form closed after ShowDialog is hidden, not disposed, so SigString and Done still
            // reach it.
            string result = _Capture.SigString;
            _Capture.Done();
            return result;


        }

        /// <summary>
        /// Re-encodes an existing signature with new compression/encryption settings.
        /// </summary>
        /// <param name="data">Raw data to include in the returned signature string.</param>
        /// <param name="sigString">The encrypted and/or compressed signature string.</param>
        /// <returns>An encrypted/compressed signature string.</returns>
        public string ReBind(int cMode, int eMode, int newCMode, int newEMode, string data, string banner, string sigString, int penWidth)
        {
            if (_Capture != null)
            {
                _Capture.Dispose();
            }
            _Capture = new DlgCapture(data, cMode, eMode, banner, penWidth);
            _Capture.TabletMode = tabletMode;
            _Capture.ComPort = comPort;
            return _Capture.ReBind(sigString, newCMode, newEMode);
        }


        /// <summary>
        /// Renders a bitmap representing the current signature and bound data using the
        /// local compression/encryption settings.
        /// </summary>
        /// <param name="sigString">The encrypted/compressed signature.</param>
        /// <param name="sigData">The signature bind data included in the render.</param>
        /// <param name="banner">The filepath to the associated banner.</param>
        /// <param name="compMode">The signature's current compression mode.</param>
        /// <param name="encMode">The signature's current encryption mode.</param>
        /// <param name="penWidth">The current pen-width to use in the render.</param>
        /// <returns>A .BMP image as a byte array.</returns>
        public byte[] RenderSigFromString(string sigString, string sigData, string banner, int compMode, int encMode, int penWidth)
        {
            byte[] image;

            if (_Capture != null)
            {
                _Capture.Dispose();
            }
            _Capture = new DlgCapture(sigData, compMode, encMode, banner, penWidth);
            _Capture.TabletMode = tabletMode;
            _Capture.ComPort = comPort;

            image = null;
            try
            {
                image = _Capture.RenderSigFromString(sigString);
            }
            catch (Exception ex)
            {
                handleException(ex);
            }

            return image;
        }







        /// <summary>
        /// Retrieves the current compression mode from the capture dialog.
        /// </summary>
        /// <returns>Returns the value as an integer.</returns>
        public int GetCompressionMode()
        {
            // Requires an earlier DoModal, ReBind or RenderSigFromString; _Capture is null until
            // then.
            return _Capture.CompressionMode;
        }


        /// <summary>
        /// Retrieves the current encyrption mode from the capture dialog.
        /// </summary>
        /// <returns>Returns the value as an integer.</returns>
        public int GetEncryptionMode()
        {
            return _Capture.EncryptionMode;
        }


        /// <summary>
        /// Sets the compression mode on the capture dialog.
        /// </summary>
        /// <param name="compMode">An integer specifying the compression mode.</param>
        public void SetCompressionMode(int compMode)
        {
            // Changes only the current dialog; the next DoModal, ReBind or RenderSigFromString
            // replaces it with one built from its own arguments.
            _Capture.CompressionMode = compMode;
        }


        /// <summary>
        /// Sets the encryption mode on the capture dialog.
        /// </summary>
        /// <param name="encMode">An integer specifying the encryption mode.</param>
        public void SetEncryptionMode(int encMode)
        {
            _Capture.EncryptionMode = encMode;
        }


        /// <summary>
        /// Sets the width of the pen to be used in capturing and rendering. Overrides the current pen width.
        /// </summary>
        /// <param name="width">An integer specifying the width of the pen to be used in capturing and rendering.</param>
        public void SetImagePenWidth(int width)
        {
            // Applies to the current dialog only; the next call builds a new one from its own
            // penWidth.
            _Capture.ImagePenWidth = width;
        }


        public void SetTabletMode(short mode)
        {
            this.tabletMode = mode;
        }


        public void SetComPort(short port)
        {
            this.comPort = port;
        }
        #endregion
    }

}
