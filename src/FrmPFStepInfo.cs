/*
 * Displays up to five entries of a CPFinfoList in a borderless window: label1–label5 show each
 * entry's text and label6–label10 its time, newest at the top. A detail box shows the selected
 * entry's text, and a second button appears when that entry carries a command string, which a
 * click passes to handle. The scrollbar value, halved, is an offset that shifts all five rows
 * toward older entries. OnPFSelectedIndexChanged and OnPFlistChanged refresh the view from the
 * list. Dragging the top 28 pixels moves the window, and closing only hides it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using IxreVio.Properties;

namespace IxreVio
{
    public class FrmPFStepInfo : Form
    {
        private VScrollBar myscrollbar;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private ImageButton.ImageButton2 imageButton1;
        private RichTextBox lblinfo;
        private ImageButton.ImageButton2 btncmd;
        private Label label10;
        private Label label11;
        /// <summary>
        /// Must be set, through the constructor or m_PFlist, before the form loads, since Load
        /// reads Count without a null check.
        /// </summary>
        private CPFinfoList m_pflist;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Receives the command text of the selected entry when btncmd is clicked. If it is null,
        /// clicks do nothing.
        /// </summary>
        public CommandHandler handle = null;

        public FrmPFStepInfo()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;

            label1.Click += new EventHandler(label_Click);
            label2.Click += new EventHandler(label_Click);
            label3.Click += new EventHandler(label_Click);
            label4.Click += new EventHandler(label_Click);
            label5.Click += new EventHandler(label_Click);

            btncmd.Visible = false;
        }

        /// <summary>
        /// True only between a left press in the top 28-pixel strip and the next mouse-up.
        /// OnMouseMove moves the form only while it is set.
        /// </summary>
        private bool isMouseDown = false;

        public FrmPFStepInfo(CPFinfoList pflist)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            m_pflist = pflist;
            label1.Click += new EventHandler(label_Click);
            label2.Click += new EventHandler(label_Click);
            label3.Click += new EventHandler(label_Click);
            label4.Click += new EventHandler(label_Click);
            label5.Click += new EventHandler(label_Click);

            btncmd.Visible = false;

            label11.BackColor = Color.Transparent;
        }
        public CPFinfoList m_PFlist
        {
            set
            {
                m_pflist = value;
            }
        } 

        private void FrmPFStepInfo_Load(object sender, EventArgs e)
        {
            lblinfo.ReadOnly = true;
            lblinfo.BackColor = Color.FromArgb(218, 223, 229);

            this.CenterToScreen();

            //在显示文字以后再显示滚动条
            if (m_pflist.Count > 5)
            {
                // With 8 entries, Maximum is 11. A scrollbar with LargeChange 5 reaches at most 11
                // - 5 + 1 = 7, and 7 / 2 = 3 = 8 - 5, so the offset runs from 0 to Count - 5.
                myscrollbar.Visible = true;
                myscrollbar.Minimum = 0;
                myscrollbar.LargeChange = 5;//滚动条在最下边时，看到的部分
                myscrollbar.SmallChange = 1;
                myscrollbar.Maximum = m_pflist.Count * 2 - myscrollbar.LargeChange;//滚动条在最上边时指向哪个对象
            }           

            //如果设备报警条数小于开始滚动的条数
            int num = m_pflist.Count;
            // Rows fill newest first. With 8 entries, i = 7 goes to label1/label6, i = 3 goes to
            // label5/label10, and i = 2 hits the break. The Controls lookup by key ignores case,
            // so "Label1" finds label1.
            for (int i = m_pflist.Count - 1; i >= 0; i--)
            {
                if (num - i > 5)
                {
                    break;
                }

                SetStr((Label)this.Controls["Label" + (num - i)], 
                        (Label)this.Controls["Label" + (num - i + 5)], m_pflist[i]);
            }        

            if (m_pflist.Count > 0)
            {
                // Selects the newest entry, the one shown in label1.
                m_pflist.SelectedIndex = num - 1;
            }
        }

        public void OnPFSelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, the detail box and the button keep their previous state.
            if (m_pflist.SelectedItem == null) return;

            lblinfo.Text = m_pflist.SelectedItem.strInform;

            if (m_pflist.SelectedItem.strCmd != string.Empty) 
            {
                // The Tag carries the command text on to btncmd_Click.
                this.btncmd.Tag = m_pflist.SelectedItem.strCmd;
                this.btncmd.Visible = true;
            }
            else
            {                
                this.btncmd.Visible = false;
            }

            SetHight();
        }


        private void SetHight(){

            for (int i = 1; i < 6; i++)
            {
                // A row without a Tag ends the pass, so with fewer than five entries the lower
                // rows are left untouched.
                if (this.Controls["Label" + i].Tag == null) return;

                // Each row pair is coloured from its entry's Selected flag.
                if (((CPFInfo)this.Controls["Label" + i].Tag).Selected)
                {
                    this.Controls["Label" + i].BackColor = Color.FromArgb(216, 224, 234);
                    this.Controls["Label" + (i + 5)].BackColor = Color.FromArgb(216, 224, 234);
                }
                else
                {
                    this.Controls["Label" + i].BackColor = Color.Transparent;
                    this.Controls["Label" + (i + 5)].BackColor = Color.Transparent;
                }
            }
        }

        private void SetStr(Label lbl, Label lbltime, CPFInfo pf)
        {
            if (pf == null) return;

            // The Tag links the label back to its entry for label_Click and SetHight.
            lbl.Text = "  " + pf.strInform;
            lbltime.Text = pf.sTime.ToString();
            lbl.Tag = pf;
        }

        private void myscrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            // The value is halved to get the offset, so Value 7 gives offset 3.
            SetAllInfo(e.NewValue / 2);
        }

        private void imageButton1_DoubleClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void myscrollbar_ValueChanged(object sender, EventArgs e)
        {

        }

        public void OnPFlistChanged(object sender, EventArgs e)
        {
            //在显示文字以后再显示滚动条
            if (m_pflist.Count > 5 && !myscrollbar.Visible)
            {
                // Once shown, the scrollbar stays visible.
                myscrollbar.Visible = true;
                myscrollbar.LargeChange = 5;
            }

            // As at load: the top Value gives the offset that shows the oldest five entries.
            myscrollbar.Maximum = Math.Max(0, m_pflist.Count * 2 - 5);
            SetAllInfo(myscrollbar.Value / 2);
        }

        /// <summary>
        /// Row k (1–5) shows m_pflist[Count - k - index]. The index must lie between 0 and Count -
        /// 5, or be 0 when Count is 5 or less, so that i - index stays a valid position.
        /// </summary>
        private void SetAllInfo(int index)
        {
            //如果设备报警条数小于开始滚动的条数
            int num = m_pflist.Count;
            for (int i = num - 1; i >= 0; i--)
            {
                if (num - i > 5)
                {
                    return;
                }

                SetStr((Label)this.Controls["Label" + (num - i)],
                        (Label)this.Controls["Label" + (num - i + 5)], m_pflist[i - index]);

                SetHight();
            }   
        }

        private void label_Click(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            if (lbl.Tag == null) return;

            CPFInfo pf = lbl.Tag as CPFInfo;

            // The entry's own Index is used as its position in the list.
            this.m_pflist.SelectedIndex = pf.Index;
        }
        #region 重载OnMouseMove事件
        //重载OnMouseMove事件
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isMouseDown)
            {
                Point p2 = Control.MousePosition;
                p2.Offset(mouseOffset.X, mouseOffset.Y);
                this.Location = p2;
            }

            base.OnMouseMove(e);
        }
        private Point mouseOffset;

        #endregion

        #region 重载OnMouseDown事件
        //重载OnMouseDown事件
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point mouse = new Point(e.X, e.Y);
            if (e.Button == MouseButtons.Left)
            {
                // Only a press in the top 28 pixels starts a drag.
                Rectangle r0 = new Rectangle(0, 0, this.Width, 28);
                if (r0.Contains(mouse))
                {
                    // The offset is the negative of the click point: the form has no border. With
                    // a click at (100,10), the offset is (-100,-10), added to the cursor position
                    // on every move.
                    int diffWidth = -e.X;
                    int diffHeight = -e.Y;
                    mouseOffset = new Point(diffWidth, diffHeight);
                    isMouseDown = true;
                }
            }

            // These two 8×8 areas near the top right react to a press of any mouse button.
            Rectangle btnMiniRect = new Rectangle(new Point(590, 5), new Size(8, 8));
            Rectangle btnCloseRect = new Rectangle(new Point(602, 5), new Size(8, 8));
            if (btnMiniRect.Contains(mouse))
            {
                this.WindowState = FormWindowState.Minimized;
            }
            else if (btnCloseRect.Contains(mouse))
            {
                // Close raises FormClosing, which hides the form instead.
                this.Close();
            }

            base.OnMouseDown(e);
        }
        #endregion

        #region  重载OnMouseUp事件
        //重载OnMouseUp事件
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.isMouseDown = false;
        }
        #endregion

        private void imageButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btncmd_Click(object sender, EventArgs e)
        {
            if (handle != null && btncmd.Tag != null)
            {
                handle.Invoke(btncmd.Tag.ToString());
            }
        }

        private void FrmPFStepInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Cancelling keeps the instance and its list alive, so it can be shown again.
            e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// label1–label5 sit at x 65 and label6–label10 at x 430 on the same rows, so label n and
        /// label n+5 form one row.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPFStepInfo));
            this.myscrollbar = new VScrollBar();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.lblinfo = new RichTextBox();
            this.imageButton1 = new ImageButton.ImageButton2();
            this.btncmd = new ImageButton.ImageButton2();
            this.label10 = new Label();
            this.label11 = new Label();
            this.SuspendLayout();
            // 
            // myscrollbar
            // 
            this.myscrollbar.Location = new Point(567, 53);
            this.myscrollbar.Name = "myscrollbar";
            this.myscrollbar.Size = new Size(17, 139);
            this.myscrollbar.TabIndex = 0;
            this.myscrollbar.Visible = false;
            this.myscrollbar.ValueChanged += new EventHandler(this.myscrollbar_ValueChanged);
            this.myscrollbar.Scroll += new ScrollEventHandler(this.myscrollbar_Scroll);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(65, 59);
            this.label1.Name = "label1";
            this.label1.Size = new Size(365, 23);
            this.label1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(65, 86);
            this.label2.Name = "label2";
            this.label2.Size = new Size(365, 23);
            this.label2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(65, 113);
            this.label3.Name = "label3";
            this.label3.Size = new Size(365, 23);
            this.label3.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(65, 140);
            this.label4.Name = "label4";
            this.label4.Size = new Size(365, 23);
            this.label4.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoEllipsis = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(65, 165);
            this.label5.Name = "label5";
            this.label5.Size = new Size(365, 24);
            this.label5.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(430, 59);
            this.label6.Name = "label6";
            this.label6.Size = new Size(130, 23);
            this.label6.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(430, 86);
            this.label7.Name = "label7";
            this.label7.Size = new Size(130, 23);
            this.label7.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.BackColor = Color.Transparent;
            this.label8.Location = new Point(430, 113);
            this.label8.Name = "label8";
            this.label8.Size = new Size(130, 23);
            this.label8.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.BackColor = Color.Transparent;
            this.label9.Location = new Point(430, 140);
            this.label9.Name = "label9";
            this.label9.Size = new Size(130, 23);
            this.label9.TabIndex = 1;
            // 
            // lblinfo
            // 
            this.lblinfo.BorderStyle = BorderStyle.None;
            this.lblinfo.Location = new Point(54, 233);
            this.lblinfo.Name = "lblinfo";
            this.lblinfo.Size = new Size(383, 82);
            this.lblinfo.TabIndex = 5;
            this.lblinfo.Text = "";
            // 
            // imageButton1
            // 
            this.imageButton1.BackColor = Color.Transparent;
            this.imageButton1.BackgroundImage = Resources.按钮1;
            this.imageButton1.BackgroundImageLayout = ImageLayout.None;
            this.imageButton1.ImageText = "关闭";
            this.imageButton1.Location = new Point(496, 335);
            this.imageButton1.MouseDownImage = Resources.按钮;
            this.imageButton1.MouseOverImage = Resources.按钮1;
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.NormalImage = Resources.按钮1;
            this.imageButton1.Size = new Size(79, 39);
            this.imageButton1.TabIndex = 4;
            this.imageButton1.Click += new EventHandler(this.imageButton1_Click);
            // 
            // btncmd
            // 
            this.btncmd.BackColor = Color.Transparent;
            this.btncmd.BackgroundImage = Resources.按钮1;
            this.btncmd.BackgroundImageLayout = ImageLayout.None;
            this.btncmd.ImageText = "相关知识";
            this.btncmd.Location = new Point(378, 335);
            this.btncmd.MouseDownImage = Resources.按钮;
            this.btncmd.MouseOverImage = Resources.按钮1;
            this.btncmd.Name = "btncmd";
            this.btncmd.NormalImage = Resources.按钮1;
            this.btncmd.Size = new Size(86, 39);
            this.btncmd.TabIndex = 4;
            this.btncmd.Click += new EventHandler(this.btncmd_Click);
            // 
            // label10
            // 
            this.label10.AutoEllipsis = true;
            this.label10.BackColor = Color.Transparent;
            this.label10.Location = new Point(430, 165);
            this.label10.Name = "label10";
            this.label10.Size = new Size(130, 24);
            this.label10.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.Image = (Image)resources.GetObject("label11.Image");
            this.label11.Location = new Point(459, 233);
            this.label11.Name = "label11";
            this.label11.Size = new Size(101, 85);
            this.label11.TabIndex = 6;
            // 
            // FrmPFStepInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.pfbkg;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(618, 384);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lblinfo);
            this.Controls.Add(this.btncmd);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.myscrollbar);
            this.DoubleBuffered = true;
            this.Name = "FrmPFStepInfo";
            this.Text = "FrmPFStepInfo";
            this.FormClosing += new FormClosingEventHandler(this.FrmPFStepInfo_FormClosing);
            this.Load += new EventHandler(this.FrmPFStepInfo_Load);
            this.ResumeLayout(false);
        }
    }
}
