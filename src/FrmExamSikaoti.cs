/*
 * Builds, shows and scores a vertical stack of QuestionUC controls from the first table of an
 * assigned DataSet. Set Sikaotidata first, then call InitSikaoti to build one control per row from
 * the answer, id, question and selectcount columns. ShowSikaoti then places the controls on the
 * form. GetCurrentScore and GetPFScore read results from the same list, so they throw until
 * InitSikaoti has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;


namespace IxreVio
{
	/// <summary>
	/// Summary description for FrmExamSikaoti.
	/// </summary>
	public class FrmExamSikaoti : FrmParent
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Null until InitSikaoti runs; every later method indexes it.
		/// </summary>
		private List<QuestionUC> sikaotilist = null;
		private DataSet sikaotidata = null;
		public FrmExamSikaoti()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public DataSet Sikaotidata
		{
			get
			{
				return sikaotidata;
			}
			set
			{
				sikaotidata = value;
			}
		}
		public void InitSikaoti()
		{
			sikaotilist = new List<QuestionUC>();
			foreach(DataRow data in Sikaotidata.Tables[0].Rows)
			{
				QuestionUC q = new QuestionUC();
				q.Answer = data["answer"].ToString();
				q.ID = Convert.ToInt32(data["id"]);
				q.Question = data["question"].ToString();
				q.SelectCount = Convert.ToInt32(data["selectcount"]);
				// One checkbox per option, lettered from 65 ('A'): a selectcount of 3 gives A, B
				// and C, named checkbox1 to checkbox3.
				for(int i=0;i<q.SelectCount;i++)
				{
					CheckBox c = new CheckBox();
					c.Text = ((char)(65+i)).ToString();
					c.Name = "checkbox" + (i+1);
					q.Selections.Add(c);
				}
				sikaotilist.Add(q);
			}
		}
		public void ShowSikaoti()
		{
			for(int i=0;i<sikaotilist.Count;i++)
			{
				sikaotilist[i].Width = this.Width;
				sikaotilist[i].Height = 250;
				// Each question is 250 pixels tall, so the third (i=2) sits at y=500; the form's
				// AutoScroll lets the stack grow past the client height.
				sikaotilist[i].Location = new Point(0,250*i);
				sikaotilist[i].Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				sikaotilist[i].LoadBlankUrl();
				this.Controls.Add(sikaotilist[i]);
			}
		}
		public float GetCurrentScore()
		{
			int rightnum = 0;
			for(int i=0;i<sikaotilist.Count;i++)
			{
				rightnum += sikaotilist[i].GetScorce();
			}
			// Scales the summed GetScorce values by the question count: a sum of 3 over 4
			// questions gives 75. With no questions this is 0/0 in float and yields NaN.
			return 100.0f * rightnum / sikaotilist.Count;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.SuspendLayout();
			// 
			// FrmExamSikaoti
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(746, 524);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmExamSikaoti";
			this.Text = "FrmExamSikaoti";
			this.ResumeLayout(false);

		}
		public string GetPFScore()
		{
			// A heading line followed by each question's GetPFScorce text, in list order.
			string Result = "思考题\r\n";
			for(int i=0;i<sikaotilist.Count;i++)
			{
				Result += sikaotilist[i].GetPFScorce();
			}
			return Result;
		}
		#endregion
	}
}
