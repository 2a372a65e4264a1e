/*
 * Exercises the emulator end to end through xUnit facts: booting each ROM version, reading
 * snapshots and dumping memory, driving the main window's menus and keys, finding plug-ins, and
 * saving the renderer's settings. The checks mostly read bytes of the video memory at fixed
 * offsets, since the ROM under test writes its version, a changing heartbeat cell and the keyboard
 * port's state there. Each fact builds its own computer with NewComputer or through the Orao
 * window. Private members are reached by reflection where the program exposes no other way.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Orao.Net.Emulator;
using Orao.Net.Plugins;
using VRAMRenderer;
using Xunit;

namespace Orao.Net.Tests
{
    /// <summary>
    /// The program's jobs, through the classes as the program joins them; the screen offsets are
    /// those of the stand-in ROM in stubs/ROMs/crt.a65.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// A row of the version digit where 2 and 3 differ: 04 for 1.2, 20 for 1.3.
        /// </summary>
        private const int versionDigit = 16 * 32 + 3;
        /// <summary>
        /// A cell the running ROM keeps changing, at offset 8 * 32 + 30 = 286; a different value
        /// after a few more slices shows the machine is still running.
        /// </summary>
        private const int heartbeat = 8 * 32 + 30;
        /// <summary>
        /// The cell of bit 5 of port 877E, the key A: 7E while up, 00 while held.
        /// </summary>
        private const int keyACell = 113 * 32 + 4 + 2;

        /// <summary>
        /// The PictureBox is put inside a Form so that computer.Window.Parent exists; the configure
        /// test reads and sets the border colour through that parent.
        /// </summary>
        private static CComputer NewComputer(CComputer.ROMVersions version)
        {
            Form form = new Form();
            PictureBox box = new PictureBox();
            form.Controls.Add(box);
            CComputer computer = new CComputer(box, version);
            // Clock 0 is the value the "Bez ograničenja" menu item sets, as the window test
            // checks.
            computer.Clock = 0;
            return computer;
        }

        /// <summary>
        /// Each slice is one call to Run; the facts count slices to give the ROM time to update the
        /// screen.
        /// </summary>
        private static void RunSlices(CComputer computer, int slices)
        {
            for (int i = 0; i < slices; i++)
                computer.Run();
        }

        private static CComputer ComputerOf(Orao form)
        {
            // Reads the window's private computer field. It is read again after a ROM switch
            // because the window then holds a new instance.
            return (CComputer)typeof(Orao).GetField("computer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Depth-first search through the menu tree by visible text, returning null when nothing
        /// matches, so a renamed item makes the caller fail with a NullReferenceException.
        /// </summary>
        private static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;
                // The ampersands that mark access keys are dropped before comparing, so "&Pauza"
                // matches "Pauza".
                if (menuItem.Text.Replace("&", "") == text)
                    return menuItem;
                ToolStripMenuItem found = MenuItem(menuItem.DropDownItems, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void ComputerBootsEachRomAndShowsAHeldKey()
        {
            foreach (CComputer.ROMVersions version in new[] { CComputer.ROMVersions.v12, CComputer.ROMVersions.v13 })
            {
                CComputer computer = NewComputer(version);
                RunSlices(computer, 10);
                byte[] screen = computer.Videoram.Bytes;
                Assert.Equal(version == CComputer.ROMVersions.v12 ? 0x04 : 0x20, screen[versionDigit]);
                Assert.Equal(0x00, screen[0]);
                byte beat = screen[heartbeat];
                RunSlices(computer, 3);
                // The heartbeat is read once, and after three more slices it must differ from that
                // reading.
                Assert.NotEqual(beat, screen[heartbeat]);

                Assert.Equal(0x7E, screen[keyACell]);
                // A press sets bit 5 of port 877E low, so after a few slices keyACell goes from 7E
                // to 00. Releasing the key brings it back.
                computer.Keyboard.Pressed(CKeyBoard.EnumKeyPressed.Down, false, false, false, Keys.A);
                RunSlices(computer, 3);
                Assert.Equal(0x00, screen[keyACell]);
                computer.Keyboard.Pressed(CKeyBoard.EnumKeyPressed.Up, false, false, false, Keys.A);
                RunSlices(computer, 3);
                Assert.Equal(0x7E, screen[keyACell]);
                computer.Dispose();
            }
        }

        [Fact]
        public void SnapshotRunsFromItsPCAndMemorySavesWhole()
        {
            CComputer computer = NewComputer(CComputer.ROMVersions.v13);
            // A 32-byte header followed by 32768 bytes of memory. Bytes 6 and 7 hold 0x00 and
            // 0x02, low byte first, giving 0x0200, where the program below is placed at 32 +
            // 0x200.
            byte[] snapshot = new byte[32 + 32768];
            snapshot[1] = 0x20;
            snapshot[4] = 0xFF;
            snapshot[6] = 0x00;
            snapshot[7] = 0x02;
            // LDA #42, STA 0300, JMP 0205
            new byte[] { 0xA9, 0x42, 0x8D, 0x00, 0x03, 0x4C, 0x05, 0x02 }.CopyTo(snapshot, 32 + 0x200);
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, snapshot);
                CUtil.Instance.LoadFile(path, computer);
                computer.Run();
                Assert.Equal(0x42, computer.Processor.Memory.GetLocation(0x0300));
                // JMP 0205 jumps to itself, so after a slice the PC stays at 0x0205 and shows the
                // loaded program ran.
                Assert.Equal(0x0205, computer.Processor.Registers.PC);

                // The dump covers the whole 64 KiB address space. Each saved byte is compared with
                // GetLocationDebug.
                CUtil.Instance.SaveMemory(path, 0, 0x10000, computer);
                byte[] saved = File.ReadAllBytes(path);
                Assert.Equal(0x10000, saved.Length);
                for (int i = 0; i < saved.Length; i++)
                    Assert.Equal(computer.Processor.Memory.GetLocationDebug((ushort)i), saved[i]);
            }
            finally
            {
                File.Delete(path);
                computer.Dispose();
            }
        }

        [Fact]
        public void MainWindowRunsTheComputerAndItsMenus()
        {
            Orao form = new Orao(new string[0]);
            form.Show();
            CComputer computer = ComputerOf(form);
            ToolStripItemCollection menu = form.MainMenuStrip.Items;

            MenuItem(menu, "Bez ograničenja").PerformClick();
            Assert.Equal(0, computer.Clock);
            // Called directly so the speed title is set without a message loop; the pattern
            // expects a number, then MHz with two decimals and either separator.
            form.Application_Idle(null, EventArgs.Empty);
            Assert.Matches(@"^Orao \d+ - \d+[.,]\d\d MHz$", form.Text);
            Assert.Equal(0x20, computer.Videoram.Bytes[versionDigit]);

            // OnKeyDown is protected, so it is invoked by reflection to send the key through the
            // window's own handler.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { new KeyEventArgs(Keys.A) });
            // Bit 0x20 of port 877E is the key A, and it reads 0 while the key is held.
            Assert.Equal(0, computer.Keyboard.GetLocation(0x877E) & 0x20);

            ToolStripMenuItem pause = MenuItem(menu, "Pauza");
            pause.PerformClick();
            Assert.True(computer.Paused);
            Assert.True(pause.Checked);
            pause.PerformClick();
            Assert.False(computer.Paused);

            MenuItem(menu, "ROM 1.2").PerformClick();
            CComputer computer12 = ComputerOf(form);
            Assert.NotSame(computer, computer12);
            // Switching ROM replaces the computer, and the old computer's plug-in must have been
            // stopped.
            Assert.False(computer.ActivePlugins[0].IsStarted);
            // The new instance does not carry over the earlier Clock setting, so it is set to 0
            // again.
            computer12.Clock = 0;
            form.Application_Idle(null, EventArgs.Empty);
            Assert.StartsWith(computer12.ToString() + " - ", form.Text);
            Assert.Equal(0x04, computer12.Videoram.Bytes[versionDigit]);

            ToolStripMenuItem plugin = MenuItem(menu, "VRAM renderer");
            // The first click turns the plug-in off and clears the check, and the second click
            // starts it again.
            plugin.PerformClick();
            Assert.False(computer12.ActivePlugins[0].IsStarted);
            Assert.False(plugin.Checked);
            plugin.PerformClick();
            Assert.True(computer12.ActivePlugins[0].IsStarted);

            form.Close();
            // Closing the window must stop the active plug-in.
            Assert.False(computer12.ActivePlugins[0].IsStarted);
        }

        [Fact]
        public void PlugInsAreFoundBesideAFileThatIsNoAssembly()
        {
            // A file named like a library but holding plain text, put where the plug-in scan
            // looks.
            string junk = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "native.dll");
            FieldInfo instance = typeof(COraoPlugInManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            File.WriteAllText(junk, "no assembly");
            try
            {
                // Clearing the singleton makes Instance build a new manager, so the scan runs
                // again with the junk file present.
                instance.SetValue(null, null);
                Assert.Contains(typeof(CVRAMRender), COraoPlugInManager.Instance.AvailablePlugIns);
            }
            finally
            {
                File.Delete(junk);
            }
        }

        [Fact]
        public void ConfigureDialogSavesAndAppliesTheSettings()
        {
            CComputer computer = NewComputer(CComputer.ROMVersions.v13);
            IOraoPlugIn plugin = computer.ActivePlugins[0];
            FormConfigure dialog = new FormConfigure(computer, (CVRAMRender)plugin);
            dialog.Show();
            ((ComboBox)dialog.Controls["comboBoxResolution"]).SelectedItem = "256";
            dialog.Controls["buttonBackColor"].BackColor = Color.Navy;
            dialog.Controls["buttonForeColor"].BackColor = Color.Yellow;
            dialog.Controls["buttonBorderBackColor"].BackColor = Color.Red;
            ((Button)dialog.Controls["buttonOK"]).PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(256, computer.Window.Width);
            Assert.Equal(256, computer.Window.Height);
            // The border colour is applied to the PictureBox's parent, and the window size follows
            // the chosen resolution in both dimensions.
            Assert.Equal(Color.Red.ToArgb(), computer.Window.Parent.BackColor.ToArgb());

            // A new start reads what was saved.
            plugin.Stop();
            // The window is changed away from the saved values first, so the checks below can only
            // pass if Start reads the settings back.
            computer.Window.Width = 512;
            computer.Window.Parent.BackColor = Color.Black;
            plugin.Start(computer);
            Assert.Equal(256, computer.Window.Width);
            Assert.Equal(Color.Red.ToArgb(), computer.Window.Parent.BackColor.ToArgb());
            Assert.Equal(Color.Navy.ToArgb(), ((CVRAMRender)plugin).BackColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), ((CVRAMRender)plugin).ForeColor.ToArgb());
            computer.Dispose();
        }
    }
}
