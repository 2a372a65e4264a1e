/*
 * Builds a CComputer that draws into pictureBox and runs it in slices while the message loop is
 * idle. It also forwards keys, files and menu choices to the computer. CreateComputer is the one
 * place a computer is replaced, and it rebuilds the plug-in menu and the check marks from the new
 * instance. Application_Idle stops doing work once FormClosed has disposed the computer and set
 * the field to null. Window position and size are written on every move, resize and close, and
 * read back on load.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Orao.Net.Emulator;
using Orao.Net.Plugins;

namespace Orao.Net
{
    /// <summary>
    /// Main window: holds the picture the plug-ins draw into, runs the computer while the message
    /// loop is idle and passes keys, menus and files to it.
    /// </summary>
    public partial class Orao : Form
    {
        /// <summary>
        /// How long one Idle call keeps running slices before it lets the message loop work.
        /// </summary>
        private const int idleMilliseconds = 50;

        /// <summary>
        /// Kept until Shown so that the first argument is loaded only after the window is visible.
        /// </summary>
        private string[] args;
        private CComputer computer;

        public Orao(string[] args)
        {
            InitializeComponent();
            this.args = args;
            // Must come after InitializeComponent, because CreateComputer sets check marks and
            // fills menu items that the designer code creates.
            CreateComputer(CComputer.ROMVersions.v13);
        }

        /// <summary>
        /// Disposes the running computer, which stops its plug-ins, and starts a new one.
        /// </summary>
        private void CreateComputer(CComputer.ROMVersions version)
        {
            if (computer != null)
            {
                computer.Dispose();
            }
            computer = new CComputer(pictureBox, version);
            // computer_Stopped only re-reads Paused, so the pause check mark follows pauses the
            // computer makes by itself.
            computer.Stopped += new EventHandler(computer_Stopped);

            // Exactly one ROM item ends up checked, whichever version was passed.
            rom12ToolStripMenuItem.Checked = version == CComputer.ROMVersions.v12;
            rom13ToolStripMenuItem.Checked = version == CComputer.ROMVersions.v13;
            pauzaToolStripMenuItem.Checked = computer.Paused;
            ShowClock();

            // Clearing drops the items of the disposed computer's plug-ins, whose handlers still
            // point at those plug-ins.
            pluginiToolStripMenuItem.DropDownItems.Clear();
            foreach (IOraoPlugIn plugin in computer.ActivePlugins)
            {
                ToolStripMenuItem startItem = new ToolStripMenuItem(plugin.DisplayName);
                startItem.Checked = plugin.IsStarted;
                // Each pass of the loop gets its own plugin and startItem. The handler reads the
                // computer field when clicked, so a plug-in is started with whatever computer is
                // current at that moment.
                startItem.Click += delegate
                {
                    if (plugin.IsStarted)
                        plugin.Stop();
                    else
                        plugin.Start(computer);
                    // Checked is read back from IsStarted rather than toggled, so a Start that
                    // leaves the plug-in stopped also leaves the item unchecked.
                    startItem.Checked = plugin.IsStarted;
                };
                ToolStripMenuItem configureItem = new ToolStripMenuItem(plugin.DisplayName + " - postavke...");
                configureItem.Click += delegate { plugin.Configure(); };
                pluginiToolStripMenuItem.DropDownItems.Add(startItem);
                pluginiToolStripMenuItem.DropDownItems.Add(configureItem);
            }
            ShowTitle();
        }

        private void ShowClock()
        {
            // Clock above zero means the limited speed and zero or below means no limit, so
            // exactly one of the two items is checked.
            brzina1MHzToolStripMenuItem.Checked = computer.Clock > 0;
            bezOgranicenjaToolStripMenuItem.Checked = computer.Clock <= 0;
        }

        private void ShowTitle()
        {
            // With ActualClock at 0.987 the title ends in " - 0.99 MHz". The comparison skips
            // setting Text, and so repainting the caption, on idle passes where the text has not
            // changed.
            string title = computer.ToString() + " - " + computer.ActualClock.ToString("0.00") + " MHz";
            if (Text != title)
                Text = title;
        }

        /// <summary>
        /// Runs the computer slice after slice while the message loop has nothing else to do;
        /// idleTimer's messages end in Idle again where the loop raises it only once it empties.
        /// </summary>
        public void Application_Idle(object sender, EventArgs e)
        {
            // The field is null after FormClosed, and there is no window to update before the
            // handle exists.
            if (computer == null || !IsHandleCreated)
                return;

            Stopwatch watch = Stopwatch.StartNew();
            // Time is checked only between Run calls, so a pass can overrun 50 ms by up to one
            // slice.
            while (watch.ElapsedMilliseconds < idleMilliseconds)
            {
                computer.Run();
            }
            // The title is updated once per pass, not after every slice.
            ShowTitle();
        }

        private void computer_Stopped(object sender, EventArgs e)
        {
            pauzaToolStripMenuItem.Checked = computer.Paused;
        }

        #region form events
        private void Orao_Load(object sender, EventArgs e)
        {
            CUtil.Instance.LoadFormState(this);
        }

        private void Orao_Shown(object sender, EventArgs e)
        {
            if (args != null && args.Length > 0)
            {
                // Only the first argument is used; any others are ignored.
                CUtil.Instance.LoadFile(args[0], computer);
            }
        }

        private void Orao_Move(object sender, EventArgs e)
        {
            // This fires repeatedly while the window is dragged or resized, so the state is
            // written many times in a row.
            CUtil.Instance.SaveFormState(this);
        }

        private void Orao_Resize(object sender, EventArgs e)
        {
            CUtil.Instance.SaveFormState(this);
        }

        private void Orao_FormClosing(object sender, FormClosingEventArgs e)
        {
            CUtil.Instance.SaveFormState(this);
        }

        private void Orao_FormClosed(object sender, FormClosedEventArgs e)
        {
            computer.Dispose();
            // Set to null so that later Idle calls return at once instead of using a disposed
            // computer.
            computer = null;
        }

        private void Orao_KeyDown(object sender, KeyEventArgs e)
        {
            computer.Keyboard.Pressed(CKeyBoard.EnumKeyPressed.Down, e.Alt, e.Control, e.Shift, e.KeyCode);
            // Marked handled so the form does nothing further with keys the emulated keyboard has
            // taken.
            e.Handled = true;
        }

        private void Orao_KeyUp(object sender, KeyEventArgs e)
        {
            computer.Keyboard.Pressed(CKeyBoard.EnumKeyPressed.Up, e.Alt, e.Control, e.Shift, e.KeyCode);
            e.Handled = true;
        }

        private void Orao_Deactivate(object sender, EventArgs e)
        {
            // Keys released while another window has focus never reach KeyUp here, so the ports
            // are cleared to stop them staying pressed.
            computer.Keyboard.ClearKeyBoardPorts();
        }

        /// <summary>
        /// Keeps the picture in the middle of the border.
        /// </summary>
        private void panel_Resize(object sender, EventArgs e)
        {
            // With a panel 600 wide and a picture 512 wide, X is (600 - 512) / 2 = 44. Math.Max
            // pins the picture at 0 when the panel is smaller than the picture.
            pictureBox.Location = new Point(Math.Max(0, (panel.ClientSize.Width - pictureBox.Width) / 2),
                Math.Max(0, (panel.ClientSize.Height - pictureBox.Height) / 2));
        }
        #endregion

        #region menu
        private void ucitajToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                CUtil.Instance.LoadFile(openFileDialog.FileName, computer);
            }
        }

        private void spremiMemorijuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Writes 0x10000 bytes starting at 0, which is the whole 16-bit address space.
                CUtil.Instance.SaveMemory(saveFileDialog.FileName, 0, 0x10000, computer);
            }
        }

        private void izlazToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pauzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            computer.Paused = !computer.Paused;
            pauzaToolStripMenuItem.Checked = computer.Paused;
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the processor is reset; memory contents and plug-ins are left as they are.
            computer.Processor.Reset();
        }

        private void rom12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switching ROM builds a whole new computer, so everything the old one held is lost.
            CreateComputer(CComputer.ROMVersions.v12);
        }

        private void rom13ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateComputer(CComputer.ROMVersions.v13);
        }

        private void brzina1MHzToolStripMenuItem_Click(object sender, EventArgs e)
        {
            computer.Clock = 1;
            ShowClock();
        }

        private void bezOgranicenjaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            computer.Clock = 0;
            ShowClock();
        }
        #endregion
    }
}
