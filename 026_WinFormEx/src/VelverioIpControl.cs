using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// An IPv4 address entered in four boxes of one octet each. IpChanged is called whenever the
    /// user changes an octet; Text gives the dotted address.
    /// </summary>
    public class VelverioIpControl : UserControl
    {
        public delegate void IpHasBeenChangedDelegate();

        public IpHasBeenChangedDelegate IpChanged;

        private readonly TextBox[] m_Octets = new TextBox[4];
        private bool m_bSetting;

        public VelverioIpControl()
        {
            for (int i = 0; i < m_Octets.Length; i++)
            {
                TextBox box = new TextBox();
                box.BorderStyle = BorderStyle.None;
                box.MaxLength = 3;
                box.TextAlign = HorizontalAlignment.Center;
                box.KeyPress += new KeyPressEventHandler(OnOctetKeyPress);
                box.TextChanged += new EventHandler(OnOctetTextChanged);
                m_Octets[i] = box;
                Controls.Add(box);
            }
            Size = new Size(130, 22);
        }

        /// <summary>
        /// Takes "a.b.c.d"; any other text empties the four boxes.
        /// </summary>
        public void SetIpAddress(string strIpAddress)
        {
            string[] parts = (strIpAddress ?? string.Empty).Split('.');

            m_bSetting = true;
            for (int i = 0; i < m_Octets.Length; i++)
                m_Octets[i].Text = (parts.Length == 4) ? parts[i].Trim() : string.Empty;
            m_bSetting = false;
        }

        /// <summary>The four parts of an address, as the callers that split it hand them.</summary>
        public void SetIpAddress(string[] aParts)
        {
            SetIpAddress(string.Join(".", aParts));
        }

        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(m_Octets, box => box.Text)); }
            set { SetIpAddress(value); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutOctets();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            foreach (TextBox box in m_Octets)
                box.Enabled = Enabled;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int nWidth = ClientSize.Width / 4;
            for (int i = 1; i < m_Octets.Length; i++)
                e.Graphics.DrawString(".", Font, SystemBrushes.ControlText, i * nWidth - 4, 2);
        }

        private void LayoutOctets()
        {
            int nWidth = ClientSize.Width / 4;
            for (int i = 0; i < m_Octets.Length; i++)
                m_Octets[i].SetBounds(i * nWidth + 2, 3, nWidth - 6, ClientSize.Height - 4);
        }

        /// <summary>
        /// Only digits reach a box; a '.' moves on to the next one.
        /// </summary>
        private void OnOctetKeyPress(object sender, KeyPressEventArgs e)
        {
            int nIndex = Array.IndexOf(m_Octets, sender);

            if (e.KeyChar == '.')
            {
                if (nIndex < m_Octets.Length - 1)
                    m_Octets[nIndex + 1].Focus();
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// An octet above 255 is cut to 255.
        /// </summary>
        private void OnOctetTextChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            int nValue;

            if (int.TryParse(box.Text, out nValue) && nValue > 255)
                box.Text = "255";
            else if (!m_bSetting && IpChanged != null)
                IpChanged();
        }
    }
}
