// Stand-in for Topaz.SigPlusNET, the signature pad's Windows Forms control. The pad is a device and
// no package registry serves its library, so this control takes the pen from the mouse, keeps the
// strokes on the pad's 240x64 LCD grid and encodes them as signature strings. The LCD and tablet
// set-up calls only keep their values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Topaz
{
    public class SigPlusNET : Control
    {
        private const int LCDWidth = 240;
        private const int LCDHeight = 64;
        private const int TagLength = 32;

        public event EventHandler PenDown;
        public event EventHandler PenUp;

        // The signature held, in LCD coordinates, and the stroke the pen is drawing (null between strokes)
        private readonly List<List<Point>> strokes = new List<List<Point>>();
        private List<Point> stroke;
        private bool penIsDown;
        private Rectangle? sigWindow;
        private readonly Dictionary<short, Rectangle> hotSpots = new Dictionary<short, Rectangle>();
        private readonly Dictionary<short, int> hotSpotPoints = new Dictionary<short, int>();

        private int tabletState;
        private int compressionMode;
        private int encryptionMode;
        private MemoryStream keyData = new MemoryStream();
        private byte[] key = SHA256.Create().ComputeHash(new byte[0]);

        private int imageXSize = LCDWidth;
        private int imageYSize = LCDHeight;
        private int imagePenWidth = 1;
        private int imageFileFormat;
        private int justifyMode;
        private int displayPenWidth = 1;

        // Device settings: kept, nothing more
        private int lcdCaptureMode;
        private Rectangle lcdWindow;
        private int[] lcdTabletMap;
        private bool translateBitmapEnable;
        private short tabletType;
        private short tabletComPort;
        private short tabletXStart, tabletYStart, tabletXStop, tabletYStop;
        private short tabletLogicalXSize, tabletLogicalYSize;

        public SigPlusNET()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Pen

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (tabletState != 1 || e.Button != MouseButtons.Left)
            {
                return;
            }
            penIsDown = true;
            stroke = null;
            AddPoint(e.Location);
            PenDown?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (penIsDown && tabletState == 1)
            {
                AddPoint(e.Location);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!penIsDown || e.Button != MouseButtons.Left)
            {
                return;
            }
            penIsDown = false;
            stroke = null;
            PenUp?.Invoke(this, EventArgs.Empty);
        }

        // Counts the point in every hotspot it falls in, and records it when it lies in the sig window.
        private void AddPoint(Point client)
        {
            var point = new Point(client.X * LCDWidth / Math.Max(1, ClientSize.Width),
                                  client.Y * LCDHeight / Math.Max(1, ClientSize.Height));
            foreach (var spot in hotSpots.Where(s => s.Value.Contains(point)))
            {
                hotSpotPoints.TryGetValue(spot.Key, out int count);
                hotSpotPoints[spot.Key] = count + 1;
            }
            if (sigWindow.HasValue && !sigWindow.Value.Contains(point))
            {
                stroke = null;
                return;
            }
            if (stroke == null)
            {
                stroke = new List<Point>();
                strokes.Add(stroke);
            }
            stroke.Add(point);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float scaleX = (float)ClientSize.Width / LCDWidth;
            float scaleY = (float)ClientSize.Height / LCDHeight;
            using (var pen = new Pen(ForeColor, displayPenWidth))
            {
                foreach (var s in strokes)
                {
                    DrawStroke(e.Graphics, pen, s.Select(p => new PointF(p.X * scaleX, p.Y * scaleY)).ToArray());
                }
            }
        }

        private static void DrawStroke(Graphics graphics, Pen pen, PointF[] points)
        {
            if (points.Length > 1)
            {
                graphics.DrawLines(pen, points);
            }
            else
            {
                using (var brush = new SolidBrush(pen.Color))
                {
                    graphics.FillRectangle(brush, points[0].X, points[0].Y, pen.Width, pen.Width);
                }
            }
        }

        #endregion

        #region Tablet, signature window and hotspots

        public void SetTabletState(int state) => tabletState = state;

        /// <summary>
        /// Here coords is ignored and the rectangle is always read in LCD units, whereas the Topaz
        /// control uses coords to choose the coordinate system of the rectangle.
        /// </summary>
        public void SetSigWindow(short coords, short x, short y, short width, short height) =>
            sigWindow = new Rectangle(x, y, width, height);

        public void ClearSigWindow(short coords) => sigWindow = null;

        /// <summary>
        /// As in SetSigWindow, coords is ignored here and the hotspot is always in LCD units.
        /// </summary>
        public void KeyPadAddHotSpot(short index, short coords, short x, short y, short width, short height) =>
            hotSpots[index] = new Rectangle(x, y, width, height);

        public int KeyPadQueryHotSpot(short index)
        {
            hotSpotPoints.TryGetValue(index, out int count);
            return count;
        }

        public void ClearTablet()
        {
            strokes.Clear();
            stroke = null;
            hotSpotPoints.Clear();
            Invalidate();
        }

        public int NumberOfTabletPoints() => strokes.Sum(s => s.Count);

        public int GetNumberOfStrokes() => strokes.Count;

        #endregion

        #region Signature strings

        public void SetSigCompressionMode(int mode) => compressionMode = mode;

        public int GetSigCompressionMode() => compressionMode;

        public void SetEncryptionMode(int mode) => encryptionMode = mode;

        public int GetEncryptionMode() => encryptionMode;

        public void AutoKeyStart() => keyData = new MemoryStream();

        public void AutoKeyAddData(string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            keyData.Write(bytes, 0, bytes.Length);
        }

        public void AutoKeyFinish()
        {
            using (var sha = SHA256.Create())
            {
                key = sha.ComputeHash(keyData.ToArray());
            }
        }

        // Layout: compression mode, encryption mode (Int32 each), the stroke data (deflated when
        // compression is above 0, then AES-encrypted behind its IV when encryption is above 0), and
        // an HMAC-SHA256 tag over all before it, keyed by the auto key and the encryption mode.
        public string GetSigString()
        {
            var body = new MemoryStream();
            using (var writer = new BinaryWriter(body))
            {
                writer.Write(strokes.Count);
                foreach (var s in strokes)
                {
                    writer.Write(s.Count);
                    foreach (var p in s)
                    {
                        writer.Write((short)p.X);
                        writer.Write((short)p.Y);
                    }
                }
            }
            byte[] data = body.ToArray();
            if (compressionMode > 0)
            {
                data = Deflate(data);
            }
            if (encryptionMode > 0)
            {
                using (var aes = Aes.Create())
                {
                    aes.Key = ModeKey();
                    data = aes.IV.Concat(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)).ToArray();
                }
            }
            byte[] signed = BitConverter.GetBytes(compressionMode).Concat(BitConverter.GetBytes(encryptionMode)).Concat(data).ToArray();
            return BitConverter.ToString(signed.Concat(SignatureTag(signed)).ToArray()).Replace("-", "");
        }

        // Replaces the strokes held; a string that is not hex, was made under other modes or with
        // another key leaves none.
        public void SetSigString(string sigString)
        {
            strokes.Clear();
            stroke = null;
            Invalidate();
            byte[] bytes = FromHex(sigString);
            if (bytes == null || bytes.Length < 8 + TagLength
                || BitConverter.ToInt32(bytes, 0) != compressionMode || BitConverter.ToInt32(bytes, 4) != encryptionMode)
            {
                return;
            }
            byte[] signed = bytes.Take(bytes.Length - TagLength).ToArray();
            if (!SignatureTag(signed).SequenceEqual(bytes.Skip(signed.Length)))
            {
                return;
            }
            byte[] data = signed.Skip(8).ToArray();
            if (encryptionMode > 0)
            {
                using (var aes = Aes.Create())
                {
                    aes.Key = ModeKey();
                    aes.IV = data.Take(16).ToArray();
                    data = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                }
            }
            if (compressionMode > 0)
            {
                data = Inflate(data);
            }
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    var s = new List<Point>();
                    for (int points = reader.ReadInt32(); points > 0; points--)
                    {
                        s.Add(new Point(reader.ReadInt16(), reader.ReadInt16()));
                    }
                    strokes.Add(s);
                }
            }
        }

        private byte[] ModeKey()
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(key.Concat(BitConverter.GetBytes(encryptionMode)).ToArray());
            }
        }

        private byte[] SignatureTag(byte[] signed)
        {
            using (var hmac = new HMACSHA256(ModeKey()))
            {
                return hmac.ComputeHash(signed);
            }
        }

        private static byte[] Deflate(byte[] data)
        {
            var output = new MemoryStream();
            using (var deflate = new DeflateStream(output, CompressionMode.Compress))
            {
                deflate.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        private static byte[] Inflate(byte[] data)
        {
            var output = new MemoryStream();
            using (var deflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                deflate.CopyTo(output);
            }
            return output.ToArray();
        }

        private static byte[] FromHex(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
            {
                return null;
            }
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return null;
                }
            }
            return bytes;
        }

        #endregion

        #region Signature image

        public void SetImageXSize(int size) => imageXSize = size;

        public void SetImageYSize(int size) => imageYSize = size;

        public void SetImagePenWidth(int width) => imagePenWidth = width;

        /// <summary>
        /// The value is only kept, since no method here writes an image file, which is where the
        /// Topaz control applies this format.
        /// </summary>
        public void SetImageFileFormat(int format) => imageFileFormat = format;

        public void SetJustifyMode(int mode) => justifyMode = mode;

        // Justify mode 0 draws at the recorded positions; any other mode scales the signature to fill
        // the image, keeping its proportions, centred.
        public Image GetSigImage()
        {
            var image = new Bitmap(imageXSize, imageYSize);
            var all = strokes.SelectMany(s => s).ToList();
            float scale = 1, offsetX = 0, offsetY = 0;
            if (justifyMode != 0 && all.Count > 0)
            {
                int minX = all.Min(p => p.X), minY = all.Min(p => p.Y);
                int width = Math.Max(1, all.Max(p => p.X) - minX), height = Math.Max(1, all.Max(p => p.Y) - minY);
                scale = Math.Min((float)(imageXSize - imagePenWidth) / width, (float)(imageYSize - imagePenWidth) / height);
                offsetX = (imageXSize - width * scale) / 2 - minX * scale;
                offsetY = (imageYSize - height * scale) / 2 - minY * scale;
            }
            using (var graphics = Graphics.FromImage(image))
            using (var pen = new Pen(Color.Black, imagePenWidth))
            {
                graphics.Clear(Color.White);
                foreach (var s in strokes)
                {
                    DrawStroke(graphics, pen, s.Select(p => new PointF(p.X * scale + offsetX, p.Y * scale + offsetY)).ToArray());
                }
            }
            return image;
        }

        #endregion

        #region LCD and tablet set-up

        /// <summary>
        /// Returns true and draws nothing, whereas the Topaz control sends the refresh to the pad's
        /// LCD.
        /// </summary>
        public bool LCDRefresh(byte mode, int x, int y, int width, int height) => true;

        /// <summary>
        /// The bitmap is ignored and true is returned, whereas the Topaz control sends the graphic
        /// to the pad's screen.
        /// </summary>
        public bool LCDSendGraphic(int dest, byte mode, int x, int y, Bitmap bitmap) => true;

        /// <summary>
        /// Always 240x64, the grid the strokes are kept on, whereas the Topaz control reports the
        /// LCD size of the connected pad.
        /// </summary>
        public Size LCDGetLCDSize() => new Size(LCDWidth, LCDHeight);

        public void LCDSetWindow(int x, int y, int width, int height) => lcdWindow = new Rectangle(x, y, width, height);

        public void LCDSetTabletMap(int mode, int xSize, int ySize, int xStart, int yStart, int xStop, int yStop) =>
            lcdTabletMap = new[] { mode, xSize, ySize, xStart, yStart, xStop, yStop };

        public void SetLCDCaptureMode(int mode) => lcdCaptureMode = mode;

        public void SetTranslateBitmapEnable(bool enable) => translateBitmapEnable = enable;

        public void SetTabletType(short type) => tabletType = type;

        public void SetTabletComPort(short port) => tabletComPort = port;

        public void SetTabletXStart(short value) => tabletXStart = value;

        public void SetTabletYStart(short value) => tabletYStart = value;

        public void SetTabletXStop(short value) => tabletXStop = value;

        public void SetTabletYStop(short value) => tabletYStop = value;

        public void SetTabletLogicalXSize(short value) => tabletLogicalXSize = value;

        public void SetTabletLogicalYSize(short value) => tabletLogicalYSize = value;

        public void SetDisplayPenWidth(int width)
        {
            displayPenWidth = width;
            Invalidate();
        }

        #endregion
    }
}
