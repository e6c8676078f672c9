/*
 * Shows an always-on-top panel where the user picks an .xls history file and controls its replay:
 * start, pause, stop, close, and a speed step from 1 to 10. Start loads the file into a
 * C_HistoryData built around the point library given to the constructor. The handlers only record
 * the mode in i_state and do not drive playback. The public write_data passes the step to the
 * history data and shows the time text it returns. Stop, close or the data's OnEnd event all go
 * through finish_stop to reset the panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace IxreVio.History_Review
{
	public class HR_control_panel : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox txt_filename;
        private System.Windows.Forms.Button bu_browse;
        private System.Windows.Forms.Label la_path;
        private System.Windows.Forms.Button bu_start;
        private System.Windows.Forms.Button bu_ff;
        private System.Windows.Forms.Button bu_pause;
        private System.Windows.Forms.Button bu_stop;
        private System.Windows.Forms.Button bu_close;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label la_time;
        private System.Windows.Forms.Button bu_bb;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
 

        #region Windows Form Designer generated code
        
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.txt_filename = new System.Windows.Forms.TextBox();
            this.bu_browse = new System.Windows.Forms.Button();
            this.la_path = new System.Windows.Forms.Label();
            this.bu_start = new System.Windows.Forms.Button();
            this.bu_ff = new System.Windows.Forms.Button();
            this.bu_pause = new System.Windows.Forms.Button();
            this.bu_stop = new System.Windows.Forms.Button();
            this.bu_close = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.la_time = new System.Windows.Forms.Label();
            this.bu_bb = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txt_filename
            // 
            this.txt_filename.Location = new System.Drawing.Point(141, 21);
            this.txt_filename.Name = "txt_filename";
            this.txt_filename.Size = new System.Drawing.Size(290, 21);
            this.txt_filename.TabIndex = 81;
            // 
            // bu_browse
            // 
            this.bu_browse.Location = new System.Drawing.Point(437, 20);
            this.bu_browse.Name = "bu_browse";
            this.bu_browse.Size = new System.Drawing.Size(60, 23);
            this.bu_browse.TabIndex = 80;
            this.bu_browse.Text = "浏览...";
            this.bu_browse.UseVisualStyleBackColor = true;
            this.bu_browse.Click += new System.EventHandler(this.bu_browse_Click);
            // 
            // la_path
            // 
            this.la_path.AutoSize = true;
            this.la_path.Font = new System.Drawing.Font("宋体", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.la_path.Location = new System.Drawing.Point(23, 24);
            this.la_path.Name = "la_path";
            this.la_path.Size = new System.Drawing.Size(124, 13);
            this.la_path.TabIndex = 79;
            this.la_path.Text = "选择历史记录文件：";
            // 
            // bu_start
            // 
            this.bu_start.Location = new System.Drawing.Point(26, 92);
            this.bu_start.Name = "bu_start";
            this.bu_start.Size = new System.Drawing.Size(75, 23);
            this.bu_start.TabIndex = 82;
            this.bu_start.Text = "启动";
            this.bu_start.UseVisualStyleBackColor = true;
            this.bu_start.Click += new System.EventHandler(this.bu_start_Click);
            // 
            // bu_ff
            // 
            this.bu_ff.Location = new System.Drawing.Point(170, 92);
            this.bu_ff.Name = "bu_ff";
            this.bu_ff.Size = new System.Drawing.Size(44, 23);
            this.bu_ff.TabIndex = 83;
            this.bu_ff.Text = "加速+";
            this.bu_ff.UseVisualStyleBackColor = true;
            this.bu_ff.Click += new System.EventHandler(this.bu_ff_Click);
            // 
            // bu_pause
            // 
            this.bu_pause.Location = new System.Drawing.Point(235, 92);
            this.bu_pause.Name = "bu_pause";
            this.bu_pause.Size = new System.Drawing.Size(75, 23);
            this.bu_pause.TabIndex = 84;
            this.bu_pause.Text = "暂停 ||";
            this.bu_pause.UseVisualStyleBackColor = true;
            this.bu_pause.Click += new System.EventHandler(this.bu_pause_Click);
            // 
            // bu_stop
            // 
            this.bu_stop.Location = new System.Drawing.Point(329, 92);
            this.bu_stop.Name = "bu_stop";
            this.bu_stop.Size = new System.Drawing.Size(75, 23);
            this.bu_stop.TabIndex = 85;
            this.bu_stop.Text = "停止 ■";
            this.bu_stop.UseVisualStyleBackColor = true;
            this.bu_stop.Click += new System.EventHandler(this.bu_stop_Click);
            // 
            // bu_close
            // 
            this.bu_close.Location = new System.Drawing.Point(422, 92);
            this.bu_close.Name = "bu_close";
            this.bu_close.Size = new System.Drawing.Size(75, 23);
            this.bu_close.TabIndex = 86;
            this.bu_close.Text = "关闭 ×";
            this.bu_close.UseVisualStyleBackColor = true;
            this.bu_close.Click += new System.EventHandler(this.bu_close_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(23, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 87;
            this.label1.Text = "当前运行时间：";
            // 
            // la_time
            // 
            this.la_time.AutoSize = true;
            this.la_time.Font = new System.Drawing.Font("宋体", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.la_time.Location = new System.Drawing.Point(138, 58);
            this.la_time.Name = "la_time";
            this.la_time.Size = new System.Drawing.Size(42, 13);
            this.la_time.TabIndex = 88;
            this.la_time.Text = "00:00";
            // 
            // bu_bb
            // 
            this.bu_bb.Location = new System.Drawing.Point(120, 92);
            this.bu_bb.Name = "bu_bb";
            this.bu_bb.Size = new System.Drawing.Size(44, 23);
            this.bu_bb.TabIndex = 89;
            this.bu_bb.Text = "减速-";
            this.bu_bb.UseVisualStyleBackColor = true;
            this.bu_bb.Click += new System.EventHandler(this.bu_bb_Click);
            // 
            // HR_control_panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 146);
            this.ControlBox = false;
            this.Controls.Add(this.bu_bb);
            this.Controls.Add(this.la_time);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bu_close);
            this.Controls.Add(this.bu_stop);
            this.Controls.Add(this.bu_pause);
            this.Controls.Add(this.bu_ff);
            this.Controls.Add(this.bu_start);
            this.Controls.Add(this.txt_filename);
            this.Controls.Add(this.bu_browse);
            this.Controls.Add(this.la_path);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "HR_control_panel";
            this.ShowInTaskbar = false;
            this.Text = "历史重现控制面板";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.HR_control_panel_Load);
            this.Shown += new System.EventHandler(this.HR_control_panel_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HR_control_panel_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Mode values set here: 0 after stop or end, 1 after Start, 2 after Pause, 3 once the form
        /// has closed; nothing in this class reads it.
        /// </summary>
        public int i_state=0;
        /// <summary>
        /// Speed step passed to hr_date on each write_data call, kept between 1 and 10 by the speed
        /// buttons.
        /// </summary>
        private int i_step=1;
        private string s_filename=string.Empty;
        private string s_time = string.Empty;
        /// <summary>
        /// Set by Browse and cleared after a load, so Start reloads only after a file was picked; a
        /// path typed into the box by hand does not set it.
        /// </summary>
        private bool need_init = true;
        public ATLIB32Lib.IATLib m_pointlib = null;

        /// <summary>
        /// Created on the first valid Start, kept across stop and restart, and set to null when the
        /// form closes.
        /// </summary>
        public C_HistoryData hr_date=null;
        public HR_control_panel( ATLIB32Lib.IATLib pointlib)
        {
            InitializeComponent();
            m_pointlib = pointlib;
        }

        private void HR_control_panel_Load(object sender, System.EventArgs e)
        {
            
        }

        private void HR_control_panel_Shown(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Locks the file picker once the sheet is loaded; a missing or non-.xls path leaves it
        /// open so the path can be corrected. Stop or close re-enables it.
        /// </summary>
        private void bu_start_Click(object sender, System.EventArgs e)
        {
            string fullpath;
            fullpath = txt_filename.Text;
            if (!System.IO.File.Exists(fullpath))
            {
                System.Windows.Forms.MessageBox.Show("文件不存在！");
                return;
            }
            string ext = System.IO.Path.GetExtension(fullpath);
            if (ext != ".xls")
            {
                System.Windows.Forms.MessageBox.Show("文件类型错误，必须是Excel文件！");
                return;
            }
            s_filename = fullpath;
            if (hr_date == null)
            {
                // OnEnd is attached only when the object is created, so repeated Starts add no
                // duplicate handlers.
                hr_date = new C_HistoryData(m_pointlib);
                hr_date.OnEnd += new EventHandler(OnEnd);
            }
            if (need_init)
            {
                hr_date.LoadHistoryData(s_filename);
                need_init = false;
            }
            // Playing starts only once the sheet is loaded: a sheet that can't be read leaves the
            // model tick as it was.
            bu_browse.Enabled = false;
            txt_filename.Enabled = false;
            i_state = 1;
        }

        private void bu_ff_Click(object sender, System.EventArgs e)
        {
            // Example: at step 10 a press gives 11, which is clamped back to 10.
            i_step = i_step + 1;
            if (i_step > 10)
                i_step = 10;
        }

        private void bu_bb_Click(object sender, System.EventArgs e)
        {
            i_step = i_step - 1;
            if (i_step < 1)
                i_step = 1;
        }

        private void bu_pause_Click(object sender, System.EventArgs e)
        {
            i_state = 2;
        }

        private void bu_stop_Click(object sender, System.EventArgs e)
        {
            finish_stop();
        }

        private void bu_close_Click(object sender, System.EventArgs e)
        {
            // Stopping first lets ReInit run on hr_date before FormClosed drops the reference.
            finish_stop();
            this.Close();
            
        }

        private void bu_browse_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Filter = "Excel 文件(*.xls)|*.xls|所有文件(*.*)|*.*";
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            txt_filename.Text = openFileDialog1.FileName;
            need_init = true;
        }

        public void write_data()
        {
            if (hr_date != null)
            {
                // The step is copied on every call, so a speed change takes effect on the next
                // write; i_state is not checked here.
                hr_date.Step = i_step;
                s_time = hr_date.WriteData();
                la_time.Text = s_time;
            }
        }


        /// <summary>
        /// The reset comes before the message box, so the file controls are already unlocked while
        /// the box is shown.
        /// </summary>
        private void OnEnd(object sender, EventArgs e)
        {
            finish_stop();
            System.Windows.Forms.MessageBox.Show("历史重现播放完毕！");
        }

        private void HR_control_panel_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            i_state = 3;
            hr_date = null;
            m_pointlib = null;
        }

        private void finish_stop()
        {
            // need_init is left unchanged, so a later Start replays the reinitialised data without
            // reading the file again.
            i_state = 0;
            i_step = 1;
            bu_browse.Enabled = true;
            txt_filename.Enabled = true; 
            if (hr_date != null)
            {
                hr_date.ReInit();
            }
        }

	}
}
