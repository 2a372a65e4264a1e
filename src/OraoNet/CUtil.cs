/*
 * Shared helper reached through a lazily created single instance. It keeps window placement and
 * other settings under one current-user registry key, waits either by busy-polling the performance
 * counter or by sleeping, and moves emulator memory to and from files. LoadFormState and
 * SaveFormState share the lck flag, so saves are ignored while a load is applying values. LoadFile
 * reads a 32-byte register header followed by 32768 bytes of memory and installs both into the
 * given computer's processor.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Orao.Net.Emulator;
using System.Threading;
using Microsoft.Win32;

namespace Orao.Net
{
    public class CUtil
    {
        private CUtil() { }
        private static CUtil instance;
        /// <summary>
        /// Created on first access; every later call returns the same object.
        /// </summary>
        public static CUtil Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CUtil();
                }
                return instance;
            }
        }

        /// <summary>
        /// RegistryKey.ToString yields the key's name, so this becomes the full path
        /// HKEY_CURRENT_USER\Software\Orao.Net that the static Registry.GetValue and
        /// Registry.SetValue calls expect.
        /// </summary>
        private string keyName =  Registry.CurrentUser +"\\Software\\Orao.Net";
        /// <summary>
        /// Set for the whole of LoadFormState, so any SaveFormState call made while stored sizes
        /// are being applied one by one returns at once instead of writing half-restored bounds.
        /// </summary>
        private bool lck = false;

        public void SaveFormState(Form form)
        {
            if (lck)
                return;

            if (!form.IsDisposed)
            {
                // A hidden form, or one without a window handle, has no meaningful placement, so
                // nothing is written.
                if (form.Visible && form.IsHandleCreated)
                {
                    Registry.SetValue(keyName, "WindowState", form.WindowState);
                    // Bounds are stored only in the Normal state, so a maximized or minimized
                    // window keeps the last normal bounds for the next restore.
                    if (form.WindowState == FormWindowState.Normal)
                    {
                        Registry.SetValue(keyName, "Left", form.Left);
                        Registry.SetValue(keyName, "Top", form.Top);
                        Registry.SetValue(keyName, "Width", form.Width);
                        Registry.SetValue(keyName, "Height", form.Height);
                    }
                }
            }
            
        }
        public void LoadFormState(Form form)
        {
            lck = true;
            // Registry.GetValue returns null when the key itself is missing, and the default when
            // only the value is missing; both paths end in Normal.
            object storedValue = Registry.GetValue(keyName, "WindowState", FormWindowState.Normal);
            FormWindowState state = FormWindowState.Normal;
            if (storedValue != null)
            {
                // The enum was stored as its text, so Enum.Parse turns that text back into the
                // state.
                state = (FormWindowState)Enum.Parse(typeof(FormWindowState), storedValue.ToString());
            }
            // Never reopen minimized; such a window would start out invisible on the taskbar.
            if (state == FormWindowState.Minimized)
                state = FormWindowState.Normal;
            if (state != FormWindowState.Minimized)
            {
                storedValue = Registry.GetValue(keyName, "Width", form.Width);

                if (storedValue != null)
                {
                    form.Width = Int32.Parse(storedValue.ToString());
                }

                storedValue = Registry.GetValue(keyName, "Height", form.Height);
                if (storedValue != null)
                {
                    form.Height = Int32.Parse(storedValue.ToString());
                }
                // A default of -1 marks "no stored position" and falls into the centering branch
                // below; for example, a working area 1920 wide and a form 800 wide give Left =
                // (1920 - 800) / 2 = 560.
                storedValue = Registry.GetValue(keyName, "Left", -1);
                if (storedValue != null)
                {
                    form.Left = Int32.Parse(storedValue.ToString());
                }
                if (form.Left < 0)
                {
                    form.Left = (Screen.PrimaryScreen.WorkingArea.Width - form.Width) / 2;
                }

                storedValue = Registry.GetValue(keyName, "Top", -1);
                if (storedValue != null)
                {
                    form.Top = Int32.Parse(storedValue.ToString());
                }
                // Any negative coordinate is re-centered, including one that was stored on
                // purpose.
                if (form.Top < 0)
                {
                    form.Top = (Screen.PrimaryScreen.WorkingArea.Height - form.Height) / 2;
                }
            }

            // The state is applied after the bounds, so a maximized window still has the stored
            // normal bounds to return to.
            form.WindowState = state;
            lck = false;
        }
        public void SaveSetting(string key, object value)
        {
            Registry.SetValue(keyName, key, value);
        }
        public object GetSetting(string key, object defaultValue)
        {
            object res = Registry.GetValue(keyName, key, defaultValue);
            if (res == null)
                res = defaultValue;
            return res;
            
        }
        /// <summary>
        /// Busy-waits without yielding the thread; performanceFrequency must be the counter's ticks
        /// per second. For example, with 10,000,000 ticks per second and sec = 0.02, the loop spins
        /// until 200,000 ticks have passed since ctrO was sampled.
        /// </summary>
        public void PausePrecise(float sec, float performanceFrequency)
        {
            long ctr=0;
            long ctrO = 0;
            QueryPerformanceCounter(ref ctr);
            QueryPerformanceCounter(ref ctrO);

            float result;

            result = (ctr - ctrO) / performanceFrequency;
            while (result < sec)
            {
                QueryPerformanceCounter(ref ctr);
                result = (ctr - ctrO) / performanceFrequency;
            }
        }
        public void Pause(float sec)
        {
            // Convert.ToInt32 rounds to the nearest millisecond, so sec = 0.0004 gives 0 and the
            // thread does not sleep at all.
            int sleepTime = Convert.ToInt32(sec * 1000);
            
            if (sleepTime > 0)
            {
                Thread.Sleep(sleepTime);
            }
        }
        /// <summary>
        /// Writes lenght bytes read through the normal GetLocation path, starting at start. Because
        /// the loop index is an int cast to UInt16, a range running past 0xFFFF wraps: start 0xFFF0
        /// with lenght 32 reads 0xFFF0 to 0xFFFF and then 0x0000 to 0x000F.
        /// </summary>
        public void SaveMemory(string path, UInt16 start, Int32 lenght,CComputer racunalo)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            FileStream fs = new FileStream(path, FileMode.Create);
            byte[] bytes = new byte[lenght];
            for (int i = start; i < start + lenght; i++)
            {
                bytes[i - start] = racunalo.Processor.Memory.GetLocation((UInt16)i);
            }
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }

        /// <summary>
        /// Expects a file of exactly 32768 + 32 bytes. Open and read errors are shown in a message
        /// box, and memory is left untouched. A shorter file is rejected after a warning. A longer
        /// file is warned about but still loaded, and the bytes past the expected size are ignored.
        /// </summary>
        public void LoadFile(string path, CComputer racunalo)
        {
            Byte[] bytes=null;
            try
            {
                FileStream file = File.OpenRead(path);
                BinaryReader reader = null;
                try
                {
                    bytes = new byte[32768 + 32];
                    reader = new BinaryReader(file); // sada imamo sve kaj treba
                    bytes = reader.ReadBytes(Convert.ToInt32(file.Length)); // ovo NE čita bajtove u memoriju
                }
                catch (Exception lEx)
                {
                    MessageBox.Show(racunalo.Window, lEx.ToString(), "Greška prilikom otvaranja", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bytes = null;
                }
                finally
                {
                    file.Close();
                    reader.Close();
                }
            }
            catch(Exception lEx)
            {
                MessageBox.Show(racunalo.Window, lEx.ToString(), "Greška prilikom otvaranja", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (bytes == null)
                return;
            if (bytes.Length != 32768 + 32)
            {
                MessageBox.Show(racunalo.Window, "Veličina datoteke ne odgovara ("+bytes.Length.ToString()+").", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (bytes.Length < 32768 + 32)
                    return;
            }
            // The 32 header bytes come first, so memory address i takes file byte i + 32, filling
            // addresses 0x0000 to 0x7FFF.
            for (UInt16 i = 0; i < 32768; i++)
            {
                racunalo.Processor.Memory.SetLocation(i, bytes[i + 32]);
            }

            // Header byte 5 is skipped. The program counter is little-endian in bytes 6 and 7; for
            // example, 0x00 and 0xC0 give 0xC000.
            C6502Registers reg=new C6502Registers();
            //registri A|P|X|Y|S|PCL|PCH
            reg.A = bytes[0];
            reg.P = bytes[1];
            reg.X = bytes[2];
            reg.Y = bytes[3];
            reg.S = bytes[4];
            reg.PC = Convert.ToUInt16(bytes[7] * 256 + bytes[6]);

            racunalo.Processor.Registers = reg;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern short QueryPerformanceCounter(ref long x);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern short QueryPerformanceFrequency(ref long x);
    }
}
