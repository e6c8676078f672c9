/*
 * A dialog that adds a name to an eight-slot PointName array, showing the filled slots in a list
 * box. On Add, the trimmed text is stored at PointName[Index] only if it is in AllName and not
 * already in PointName. Then the dialog closes, and the caller reads PointName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxreVio
{
    public class Trend_Selection : Form
    {
        private TextBox txtPointName;
        private Button button2;
        private Button button1;
        private Label label1;
        private ListBox lstTagNamelist;

        private System.ComponentModel.IContainer components = null;

        public Trend_Selection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Eight slots; null slots are not listed.
        /// </summary>
        public string[] PointName = new string[8];

        /// <summary>
        /// Must be set before Add is clicked, since foreach over a null array throws.
        /// </summary>
        public string[] AllName = null;

        /// <summary>
        /// Slot written by Add; it must be 0–7.
        /// </summary>
        public int Index = 0;

        private void GetPointName()
        {
            lstTagNamelist.Items.Clear();

            foreach (string item in PointName)
            {
                if (item == null)
                {
                }
                else
                    lstTagNamelist.Items.Add(item);
            }

        }

        private void Trend_Selection_Load(object sender, EventArgs e)
        {
            GetPointName();
            
        }

        /// <summary>
        /// With AllName {"A","B"} and PointName[0] = "A", typing " B " stores "B" at Index, while
        /// typing "A" or "C" stores nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string name = this.txtPointName.Text.Trim();
            bool bvalid = false;
            foreach (string str in AllName)
            {
                if (str == name)
                {
                    bvalid = true;
                }
            }
            foreach (string str in PointName)
            {
                if (str == name)
                {
                    bvalid = false;
                }
            }
            if (bvalid)
            {
                PointName[Index] = name;
            }
            
            GetPointName();
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtPointName = new TextBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.label1 = new Label();
            this.lstTagNamelist = new ListBox();
            this.SuspendLayout();
            // 
            // txtPointName
            // 
            this.txtPointName.Location = new Point(22, 23);
            this.txtPointName.Name = "txtPointName";
            this.txtPointName.Size = new Size(392, 21);
            this.txtPointName.TabIndex = 10;
            // 
            // button2
            // 
            this.button2.Location = new Point(348, 274);
            this.button2.Name = "button2";
            this.button2.Size = new Size(49, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(241, 275);
            this.button1.Name = "button1";
            this.button1.Size = new Size(49, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Add";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(21, -2);
            this.label1.Name = "label1";
            this.label1.Size = new Size(125, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select Trend Tag:";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lstTagNamelist
            // 
            this.lstTagNamelist.FormattingEnabled = true;
            this.lstTagNamelist.ItemHeight = 12;
            this.lstTagNamelist.Location = new Point(21, 51);
            this.lstTagNamelist.Name = "lstTagNamelist";
            this.lstTagNamelist.Size = new Size(392, 208);
            this.lstTagNamelist.TabIndex = 11;
            // 
            // Trend_Selection
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(436, 303);
            this.Controls.Add(this.txtPointName);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstTagNamelist);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Trend_Selection";
            this.Text = "Trend_Selection";
            this.Load += new EventHandler(this.Trend_Selection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
