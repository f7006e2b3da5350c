// Stand-in for the SunnyUI control library (namespace Sunny.UI), which NuGet here does not serve.
// Each control is the Windows Forms control it stands for, with only the members ProxyHost uses
// that the base lacks.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILabel : Label
    {
    }

    public class UITextBox : TextBox
    {
        public string Watermark { get; set; }
    }

    public class UIComboBox : ComboBox
    {
    }

    public class UIButton : Button
    {
        public Font TipsFont { get; set; }
    }

    public class UIPanel : Panel
    {
        public Color FillColor
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }
    }

    // An ON/OFF switch: a click flips Active, and each change of Active raises ValueChanged once.
    public class UISwitch : Control
    {
        public delegate void OnValueChanged(object sender, bool value);

        public event OnValueChanged ValueChanged;

        private bool active;

        public string ActiveText { get; set; }

        public string InActiveText { get; set; }

        public Color InActiveColor { get; set; }

        public bool Active
        {
            get { return this.active; }
            set
            {
                if (this.active == value) return;
                this.active = value;
                this.Invalidate();
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, value);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.Active = !this.Active;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.active ? Color.FromArgb(80, 160, 255) : this.InActiveColor);
            TextRenderer.DrawText(e.Graphics, this.active ? this.ActiveText : this.InActiveText, this.Font,
                this.ClientRectangle, Color.White);
        }
    }
}
