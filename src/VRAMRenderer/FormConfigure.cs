/*
 * Shows the saved resolution and the current colours, and lets the user change them. All three
 * colour buttons share one click handler, and each button's BackColor holds its chosen colour. OK
 * saves the four values as settings and applies the resolution and border colour to the window at
 * once. The background and foreground colours are only saved here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Orao.Net;
using Orao.Net.Emulator;

namespace VRAMRenderer
{
    /// <summary>
    /// Settings of the VRAM renderer: resolution, background, foreground and border colours,
    /// each colour shown as its button's colour.
    /// </summary>
    public partial class FormConfigure : Form
    {
        private CComputer orao;

        public FormConfigure(CComputer orao, CVRAMRender render)
        {
            InitializeComponent();
            this.orao = orao;

            // The items are strings, so a stored value outside 256, 512 and 768 matches nothing
            // and leaves SelectedIndex at -1.
            comboBoxResolution.SelectedItem = CUtil.Instance.GetSetting("VRAMRenderer.Resolution", 512).ToString();
            if (comboBoxResolution.SelectedIndex < 0)
                comboBoxResolution.SelectedItem = "512";
            buttonBackColor.BackColor = render.BackColor;
            buttonForeColor.BackColor = render.ForeColor;
            buttonBorderBackColor.BackColor = orao.Window.Parent.BackColor;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The dialog opens on the button's current colour, and Cancel leaves that colour
            // unchanged.
            colorDialog.Color = button.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                button.BackColor = colorDialog.Color;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Parse cannot meet free text, because the list is DropDownList and the constructor
            // always selects an item.
            int res = int.Parse(comboBoxResolution.SelectedItem.ToString());
            CUtil.Instance.SaveSetting("VRAMRenderer.Resolution", res);
            CUtil.Instance.SaveSetting("VRAMRenderer.BackColor", buttonBackColor.BackColor.ToArgb());
            CUtil.Instance.SaveSetting("VRAMRenderer.ForeColor", buttonForeColor.BackColor.ToArgb());
            CUtil.Instance.SaveSetting("VRAMRenderer.BorderBackColor", buttonBorderBackColor.BackColor.ToArgb());

            // The picture is square, res by res pixels.
            orao.Window.Width = res;
            orao.Window.Height = res;
            orao.Window.Parent.BackColor = buttonBorderBackColor.BackColor;

            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
