/*
 * Shows one web page in a maximized window. Set str_url before the form loads, because Load
 * navigates the embedded browser to it only once.
 */
using System;
using System.Windows.Forms;

namespace IxreVio
{
    public partial class FrmHtml : FrmParent
    {
        public string str_url = "";
        public FrmHtml()
        {
            InitializeComponent();
        }

        private void FrmHtml_Load(object sender, EventArgs e)
        {
            webBrowser1.Navigate(str_url);
        }

        private void FrmHtml_Shown(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        private void FrmHtml_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
