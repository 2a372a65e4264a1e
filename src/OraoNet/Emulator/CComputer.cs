/*
 * Builds and drives one emulated machine. The constructor creates RAM, video RAM, keyboard, sound
 * and two ROM windows at fixed addresses, loads the ROM images for the chosen version from
 * embedded resources, maps every device into the processor's memory, starts each discovered
 * plug-in, fills memory with 0xFF and resets the processor. Each Run call executes one slice on
 * the processor, raises a redraw once a frame's worth has run, sleeps to hold the Clock rate, and
 * refreshes ActualClock once a second of measured time has built up. Pausing is reported through
 * Stopped, and Dispose stops the plug-ins.
 */
using System;
using System.Collections.Generic;

using System.IO;
using Orao.Net.Plugins;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Orao.Net.Emulator
{
    public class CComputer : IDisposable
    {

        public enum ROMVersions
        {
            v12,
            v13
        }

        public event EventHandler Stopped;

        //kompjutor brojac da znamo ih koliko ga ima
        private int id;
        /// <summary>
        /// Shared across instances: each constructor takes the current value as its id and then
        /// increments it, so the first machine prints as "Orao 0".
        /// </summary>
        private static int _id = 0;

        /// <summary>
        /// Sets the slice length in Run: 1,000,000 / 50 = 20,000 units of whatever processor.Run
        /// counts.
        /// </summary>
        private int screenHz = 50;

        //stanje kompjutera

        bool paused = false;
        /// <summary>
        /// Target rate in millions of processor.Run units per second; Run throttles only when it is
        /// above zero.
        /// </summary>
        decimal clock = 1;
        decimal actualClock = 1;

        List<IOraoPlugIn> activePlugins = new List<IOraoPlugIn>();

        private C6502 processor;
        private CRAMMemory ram;
        private CVideoMemory videoram;
        private CKeyBoard keyboard;
        private CSound sound;
        private CRS232 rs232;
        private CROMMemory romBasic;
        private CROMMemory romSystem;
        private PictureBox window;
        
        #region propertyji
        public int ScreenHz
        {
            get { return screenHz; }
            set { screenHz = value; }
        }

        /// <summary>
        /// Setting true raises Stopped at once; setting false raises nothing.
        /// </summary>
        public bool Paused
        {
            get { return paused; }
            set
            {
                paused = value;
                if (paused)
                {
                    if (Stopped != null)
                        Stopped(this, new EventArgs());
                }
            }
        }

        public decimal Clock
        {
            get { return clock; }
            set
            {
                // The measured rate is reset to the new target until Run's next one-second
                // measurement replaces it.
                clock = value;
                actualClock = value;
            }
        }

        public decimal ActualClock
        {
            get { return actualClock; }
            set { actualClock = value; }
        }



        public C6502 Processor
        {
            get { return processor; }
            set { processor = value; }
        }

        public CRAMMemory Ram
        {
            get { return ram; }
        }

        public CVideoMemory Videoram
        {
            get { return videoram; }
        }

        public CKeyBoard Keyboard
        {
            get { return keyboard; }
        }

        public CSound Sound
        {
            get { return sound; }
        }

        public CRS232 Rs232
        {
            get { return rs232; }
        }

        public CROMMemory RomBasic
        {
            get { return romBasic; }
        }

        public CROMMemory RomSystem
        {
            get { return romSystem; }
        }

        public PictureBox Window
        {
            get { return window; }
        }

        public List<IOraoPlugIn> ActivePlugins
        {
            get { return activePlugins; }
        }
        #endregion







        public CComputer(PictureBox window) : this(window, ROMVersions.v13){}

        public CComputer(PictureBox window, ROMVersions version)
        {

            // The frequency must be known before Run turns counter differences into seconds.
            QueryPerformanceFrequency(ref performanceFrequency);

            //odradi brojac
            id = CComputer._id;
            CComputer._id++;

            this.window = window;

            // Each window starts at the first argument and spans the second, e.g. video RAM covers
            // 0x6000 to 0x7FFF and the system ROM ends at 0xFFFF.
            ram = new CRAMMemory(0, 0x6000);
            videoram = new CVideoMemory(0x6000, 0x2000);
            keyboard = new CKeyBoard(0x8300, 0x800);
            sound = new CSound(0x8800, 0x100);
            romBasic = new CROMMemory(0xC000, 0x2000);
            romSystem = new CROMMemory(0xE000, 0x2000);

            // BurnROM throws unless the resource holds exactly 0x2000 bytes; a value outside the
            // two enum cases leaves both ROMs unloaded.
            switch (version)
            {
                case ROMVersions.v12:
                    BinaryReader br = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("Orao.Net.ROMs.BAS12.ROM"));
                    romBasic.BurnROM(br.ReadBytes((int)br.BaseStream.Length));
                    br.Close();
                    br = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("Orao.Net.ROMs.CRT12.ROM"));
                    romSystem.BurnROM(br.ReadBytes((int)br.BaseStream.Length));
                    br.Close();
                    break;

                case ROMVersions.v13:
                    br = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("Orao.Net.ROMs.BAS13.ROM"));
                    romBasic.BurnROM(br.ReadBytes((int)br.BaseStream.Length));
                    br.Close();
                    br = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("Orao.Net.ROMs.CRT13.ROM"));
                    romSystem.BurnROM(br.ReadBytes((int)br.BaseStream.Length));
                    br.Close();
                    break;
            }



            processor = new C6502(this);

            // mapiraj ramove!!
            processor.Memory.MapDevice(ram);
            processor.Memory.MapDevice(videoram);
            processor.Memory.MapDevice(romBasic);
            processor.Memory.MapDevice(romSystem);
            processor.Memory.MapDevice(keyboard);
            processor.Memory.MapDevice(sound);

            //nadi i pokreni plugine
            foreach(Type t in COraoPlugInManager.Instance.AvailablePlugIns)
            { 
                ConstructorInfo[] ci = t.GetConstructors();
                IOraoPlugIn plugIn = (IOraoPlugIn)ci[0].Invoke(new object[0]);
                activePlugins.Add(plugIn);    
                plugIn.Start(this);  
            }
             
            // The ushort cast wraps the 1,048,576 iterations onto the 65,536 addresses, so each
            // address is written with 0xFF sixteen times.
            for (int i = 0; i < 1024*1024; i++)
            {
                this.processor.Memory.SetLocation((ushort)i, 0xff);
            }

            // Reset comes last, after the ROMs are mapped and memory is filled.
            processor.Reset();
        }


        /// <summary>
        /// Timing state carried between Run calls: the counter value at the end of the previous
        /// call, units executed since the last redraw and since the last rate measurement, and
        /// counter ticks summed toward one second.
        /// </summary>
        long lastPerformanceCounterTicks = Environment.TickCount;
        long timeCounter = Environment.TickCount;
        int videoClockCounter = 0;
        int clockCounter = 0;
        long sumTimeCounter = 0;

        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceCounter(ref long x);

        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceFrequency(ref long x);

        private long performanceFrequency;

        public void Run()
        {
            // While paused only one unit is run, so each call returns quickly; at 50 Hz an
            // unpaused call asks for 20,000.
            ulong i = this.processor.Run(paused == false ? (ulong)(1000000.0f / this.screenHz) : 1); //da zavrsi ukratko opet 1
            clockCounter += (int)i;
            videoClockCounter += (int)i;
            // Redraw after more than one frame's worth of units, and on every call while paused so
            // the display stays current.
            if (videoClockCounter > 1000000.0f / this.screenHz || paused == true) //za jedan pun krug
            {
                videoram.RaiseDrawScreen();
                videoClockCounter = 0;
            }
            if (clock > 0)
            {
                long performanceCounterTicksNow = 0;

                QueryPerformanceCounter(ref performanceCounterTicksNow);

                float timeElapsed = 
                    ((performanceCounterTicksNow - lastPerformanceCounterTicks) / (float)performanceFrequency);
                    

                // Expected time for i units at the target rate minus the real time since the
                // previous call ended; e.g. i = 20,000 at Clock 1 expects 0.02 s, and if 0.005 s
                // passed the pause is 0.015 s.
                float timeToPause = (i / ((float)clock * 1000000.0f)) - timeElapsed;

                

                if (timeToPause > 0)
                    CUtil.Instance.PausePrecise(timeToPause, performanceFrequency);
            }

            // racuna clock out actual
            long performanceCounterTicksNow2 = 0;

            QueryPerformanceCounter(ref performanceCounterTicksNow2);
            // The sum includes the throttling pause, so ActualClock reflects the rate after
            // slowing down.
            sumTimeCounter += (performanceCounterTicksNow2 - lastPerformanceCounterTicks);
            float timeLastSec = sumTimeCounter / (float)performanceFrequency;

            if (timeLastSec >= 1)
            {
                // E.g. 1,000,000 units over 1.0 s gives an ActualClock of 1.
                actualClock = (decimal)(clockCounter / (timeLastSec * 1000000.0f));
                clockCounter = 0;
                sumTimeCounter = 0;
            }

            // While paused, Stopped is raised on every call, not only when the flag changes.
            if (paused == true)
            {
                if (Stopped != null)
                    Stopped(this, new EventArgs());
            }

            // update ticks
            QueryPerformanceCounter(ref lastPerformanceCounterTicks);
            
        }



        public override string ToString()
        {
            return "Orao " + this.id.ToString();
        }


        #region IDisposable Members

        /// <summary>
        /// odradi cisto posljednje-standard
        /// </summary>
        public void Dispose()
        {
            // Only plug-ins are stopped; no other component is released here.
            foreach (IOraoPlugIn i in activePlugins)
            {
                i.Stop();
            }

        }

        #endregion
    }
}
