/*
 * Draws the emulated machine's video memory into its window as a two-colour picture, scaled to a
 * square size taken from settings. Start reads the size and colours, sizes the window and
 * subscribes to the video memory's DrawScreen event. On each event the inverted video bytes are
 * wrapped in a 1-bit bitmap and painted straight onto the window handle. Stop unsubscribes and
 * drops the machine reference, and Configure rereads the settings only while the plugin is
 * running.
 */
using System;

using Orao.Net.Emulator;
using Orao.Net.Plugins;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Orao.Net;

namespace VRAMRenderer
{
    public class CVRAMRender : Orao.Net.Plugins.IOraoPlugIn
    {
        private CComputer orao;
        private Bitmap canvas;

        public Color BackColor = Color.Black;
        public Color ForeColor = Color.Lime;

        int res = 512;

        private bool isPluginRunning;




        #region IOraoPlugIn Members

        void IOraoPlugIn.Start(CComputer orao)
        {

            try
            {
                // The stored value goes through ToString and then int.Parse, so a non-numeric
                // setting throws into the catch below, and the window sizing and colour reads
                // after it are skipped for this start.
                res = int.Parse(CUtil.Instance.GetSetting("VRAMRenderer.Resolution", 512).ToString());

                // Ukoliko je monitor manji od 800, onda ne smijemo imati 768 rendering jer to prelazi ekran (vidi mi se window title bar na taj način!!)
                if (Screen.PrimaryScreen.WorkingArea.Height < 799 && res == 768)
                {
                    res = 512;
                }

                orao.Window.Width = res;
                orao.Window.Height = res;
                BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(CUtil.Instance.GetSetting("VRAMRenderer.BackColor", Color.Black.ToArgb())));
                ForeColor = Color.FromArgb(Convert.ToInt32(CUtil.Instance.GetSetting("VRAMRenderer.ForeColor", Color.Lime.ToArgb())));
                orao.Window.Parent.BackColor = Color.FromArgb(Convert.ToInt32(CUtil.Instance.GetSetting("VRAMRenderer.BorderBackColor", Color.Black.ToArgb())));
            }
            catch (Exception ex) { MessageBox.Show(orao.Window, "Greška: " + ex.ToString(), "Greška", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
            // This sits after the try, so a failed settings read still starts the plugin with
            // whatever size and colours were already set.
            this.orao = orao;
            this.orao.Videoram.DrawScreen += Videoram_DrawScreen;
            CreateImage();
            isPluginRunning = true;
        }

        public void CreateImage()
        {
            if (canvas != null) canvas.Dispose();
            // A 256×256 image at 1 bit per pixel, where palette index 0 is the background and
            // index 1 the foreground.
            canvas = new Bitmap(256, 256, PixelFormat.Format1bppIndexed);
            ColorPalette palette = canvas.Palette;
            palette.Entries.SetValue(BackColor, 0);
            palette.Entries.SetValue(ForeColor, 1);
            canvas.Palette = palette;
            orao.Window.Image = canvas;
        }


        private void Videoram_DrawScreen(object sender, EventArgs e)
        {
            // Pinning stops the garbage collector from moving the array while the bitmap reads it
            // through a raw pointer. The handle is freed only after overBmp is disposed.
            System.Runtime.InteropServices.GCHandle pinnedArray =
            System.Runtime.InteropServices.GCHandle.Alloc(orao.Videoram.InvertedBytes, System.Runtime.InteropServices.GCHandleType.Pinned);
            IntPtr pointer = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(orao.Videoram.InvertedBytes, 0);


            // The stride is 256/8 = 32 bytes per row, so one frame reads 32 × 256 = 8192 bytes
            // from the array, one bit per pixel.
            Bitmap overBmp = new Bitmap(256, 256, (256 / 8), PixelFormat.Format1bppIndexed, pointer);

            // The palette is rebuilt from the current colour fields on every frame, so colours
            // changed in Configure appear on the next DrawScreen.
            ColorPalette palette = canvas.Palette;
            palette.Entries.SetValue(BackColor, 0);
            palette.Entries.SetValue(ForeColor, 1);
            overBmp.Palette = palette;
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(orao.Window.Handle);
            // The 256 source pixels are stretched to res; for example, res 512 turns each emulated
            // pixel into a 2×2 block.
            graphics.DrawImage(overBmp, new Rectangle(0, 0, res, res), new Rectangle(0, 0, 256, 256), GraphicsUnit.Pixel);
            graphics.Dispose();
            overBmp.Dispose();
            pinnedArray.Free();

        }

        void IOraoPlugIn.Stop()
        {
            // This guard makes Stop a no-op before Start or when called twice.
            if (isPluginRunning)
            {
                orao.Videoram.DrawScreen -= Videoram_DrawScreen;
                orao = null;
                isPluginRunning = false;
            }
        }

        public void Configure()
        {
            if (isPluginRunning)
            {
                new FormConfigure(orao, this).ShowDialog();

                // This applies the same parsing and 768 clamp as Start, but it sets only res, so
                // the drawn area changes while the window size stays as Start left it.
                res = int.Parse(CUtil.Instance.GetSetting("VRAMRenderer.Resolution", 512).ToString());

                // Ukoliko je monitor manji od 800, onda ne smijemo imati 768 rendering jer to prelazi ekran (vidi mi se window title bar na taj način!!)
                if (Screen.PrimaryScreen.WorkingArea.Height < 799 && res == 768)
                {
                    res = 512;
                }

                BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(CUtil.Instance.GetSetting("VRAMRenderer.BackColor", Color.Black.ToArgb())));
                ForeColor = Color.FromArgb(Convert.ToInt32(CUtil.Instance.GetSetting("VRAMRenderer.ForeColor", Color.Lime.ToArgb())));

            }
            else
            {
                MessageBox.Show(DisplayName + ": Ovaj Plugin mora biti pokrenut da bi se mogao konfigurirati.", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region IOraoPlugIn Members


        public string DisplayName
        {

            get { return "VRAM renderer"; }
        }



        public bool IsStarted
        {
            // Set to true at the end of Start and cleared by Stop.
            get { return isPluginRunning; }
        }



        #endregion







    }
}
