namespace IxreVio
{
    partial class FrmVMList
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.Menu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_ReadPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_SavePoint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_ReadModel = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_SaveModel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_readESD = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_writeESD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_SavePeixun = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Qurey = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Qurey_ListAll = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Qurey_Point = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Qurey_PointValue = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_HandWare = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_HandWare_StateMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File,
            this.Menu_Qurey,
            this.Menu_HandWare});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(761, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // Menu_File
            // 
            this.Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File_ReadPoint,
            this.Menu_File_SavePoint,
            this.toolStripSeparator1,
            this.Menu_File_ReadModel,
            this.Menu_File_SaveModel,
            this.toolStripSeparator4,
            this.Menu_File_readESD,
            this.Menu_File_writeESD,
            this.toolStripSeparator3,
            this.Menu_File_SavePeixun,
            this.toolStripSeparator2,
            this.Menu_File_Exit});
            this.Menu_File.Name = "Menu_File";
            this.Menu_File.Size = new System.Drawing.Size(43, 20);
            this.Menu_File.Text = "文件";
            this.Menu_File.Click += new System.EventHandler(this.Menu_File_Click);
            // 
            // Menu_File_ReadPoint
            // 
            this.Menu_File_ReadPoint.Name = "Menu_File_ReadPoint";
            this.Menu_File_ReadPoint.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_ReadPoint.Text = "读点库数据";
            this.Menu_File_ReadPoint.Click += new System.EventHandler(this.Menu_File_ReadPoint_Click);
            // 
            // Menu_File_SavePoint
            // 
            this.Menu_File_SavePoint.Name = "Menu_File_SavePoint";
            this.Menu_File_SavePoint.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_SavePoint.Text = "存点库数据";
            this.Menu_File_SavePoint.Click += new System.EventHandler(this.Menu_File_SavePoint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // Menu_File_ReadModel
            // 
            this.Menu_File_ReadModel.Name = "Menu_File_ReadModel";
            this.Menu_File_ReadModel.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_ReadModel.Text = "读模型数据";
            this.Menu_File_ReadModel.Click += new System.EventHandler(this.Menu_File_ReadModel_Click);
            // 
            // Menu_File_SaveModel
            // 
            this.Menu_File_SaveModel.Name = "Menu_File_SaveModel";
            this.Menu_File_SaveModel.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_SaveModel.Text = "存模型数据";
            this.Menu_File_SaveModel.Click += new System.EventHandler(this.Menu_File_SaveModel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(143, 6);
            // 
            // Menu_File_readESD
            // 
            this.Menu_File_readESD.Name = "Menu_File_readESD";
            this.Menu_File_readESD.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_readESD.Text = "读ESD数据";
            this.Menu_File_readESD.Click += new System.EventHandler(this.Menu_File_readESD_Click);
            // 
            // Menu_File_writeESD
            // 
            this.Menu_File_writeESD.Name = "Menu_File_writeESD";
            this.Menu_File_writeESD.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_writeESD.Text = "存ESD数据";
            this.Menu_File_writeESD.Click += new System.EventHandler(this.Menu_File_writeESD_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
            // 
            // Menu_File_SavePeixun
            // 
            this.Menu_File_SavePeixun.Name = "Menu_File_SavePeixun";
            this.Menu_File_SavePeixun.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_SavePeixun.Text = "生成培训文件";
            this.Menu_File_SavePeixun.Click += new System.EventHandler(this.Menu_File_SavePeixun_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(143, 6);
            // 
            // Menu_File_Exit
            // 
            this.Menu_File_Exit.Name = "Menu_File_Exit";
            this.Menu_File_Exit.Size = new System.Drawing.Size(146, 22);
            this.Menu_File_Exit.Text = "退出";
            this.Menu_File_Exit.Click += new System.EventHandler(this.Menu_File_Exit_Click);
            // 
            // Menu_Qurey
            // 
            this.Menu_Qurey.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Qurey_ListAll,
            this.Menu_Qurey_Point,
            this.Menu_Qurey_PointValue});
            this.Menu_Qurey.Name = "Menu_Qurey";
            this.Menu_Qurey.Size = new System.Drawing.Size(43, 20);
            this.Menu_Qurey.Text = "查询";
            // 
            // Menu_Qurey_ListAll
            // 
            this.Menu_Qurey_ListAll.Name = "Menu_Qurey_ListAll";
            this.Menu_Qurey_ListAll.Size = new System.Drawing.Size(122, 22);
            this.Menu_Qurey_ListAll.Text = "显示所有";
            this.Menu_Qurey_ListAll.Click += new System.EventHandler(this.Menu_Qurey_ListAll_Click);
            // 
            // Menu_Qurey_Point
            // 
            this.Menu_Qurey_Point.Name = "Menu_Qurey_Point";
            this.Menu_Qurey_Point.Size = new System.Drawing.Size(122, 22);
            this.Menu_Qurey_Point.Text = "点查询";
            this.Menu_Qurey_Point.Click += new System.EventHandler(this.Menu_Qurey_Point_Click);
            // 
            // Menu_Qurey_PointValue
            // 
            this.Menu_Qurey_PointValue.Name = "Menu_Qurey_PointValue";
            this.Menu_Qurey_PointValue.Size = new System.Drawing.Size(122, 22);
            this.Menu_Qurey_PointValue.Text = "点值查询";
            this.Menu_Qurey_PointValue.Click += new System.EventHandler(this.Menu_Qurey_PointValue_Click);
            // 
            // Menu_HandWare
            // 
            this.Menu_HandWare.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_HandWare_StateMonitor});
            this.Menu_HandWare.Name = "Menu_HandWare";
            this.Menu_HandWare.Size = new System.Drawing.Size(67, 20);
            this.Menu_HandWare.Text = "硬件通讯";
            this.Menu_HandWare.Visible = false;
            // 
            // Menu_HandWare_StateMonitor
            // 
            this.Menu_HandWare_StateMonitor.Name = "Menu_HandWare_StateMonitor";
            this.Menu_HandWare_StateMonitor.Size = new System.Drawing.Size(122, 22);
            this.Menu_HandWare_StateMonitor.Text = "变量监视";
            this.Menu_HandWare_StateMonitor.Click += new System.EventHandler(this.Menu_HandWare_StateMonitor_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 631);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(761, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Lime;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.Color.White;
            this.dataGridView1.Location = new System.Drawing.Point(0, 24);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Lime;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(761, 607);
            this.dataGridView1.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmVMList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 653);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FrmVMList";
            this.Text = "变量监视";
            this.Load += new System.EventHandler(this.FrmVMList_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmVMList_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem Menu_File;
        private System.Windows.Forms.ToolStripMenuItem Menu_Qurey;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_ReadPoint;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_SavePoint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_ReadModel;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_SaveModel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_Exit;
        private System.Windows.Forms.ToolStripMenuItem Menu_Qurey_ListAll;
        private System.Windows.Forms.ToolStripMenuItem Menu_Qurey_Point;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_SavePeixun;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem Menu_Qurey_PointValue;
        private System.Windows.Forms.ToolStripMenuItem Menu_HandWare;
        private System.Windows.Forms.ToolStripMenuItem Menu_HandWare_StateMonitor;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_readESD;
        private System.Windows.Forms.ToolStripMenuItem Menu_File_writeESD;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
