/*
 * A borderless, centred splash that shows progress text and closes itself once showmain is true,
 * which a one-second timer checks.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace IxreVio
{
    public partial class FrmLoading : Form
    {
        public FrmLoading()
        {
            InitializeComponent();
        }
        private void FrmLoading_Load(object sender, EventArgs e)
        {
            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            timer_loading.Enabled = true;
            timer_loading.Interval = 1000;
        }
        private void timer_loading_Tick(object sender, EventArgs e)
        {
            if (showmain)
            {
                timer_loading.Enabled = false;
                Close();
            }
        }
        public void OnShowLoadStr(string str)
        {
            label1.Text = str;
            // Update repaints right away, and the 300 ms sleep keeps each message on screen long
            // enough to read.
            this.Update();
            label1.Update();
            Thread.Sleep(300);
        }
    }
}
