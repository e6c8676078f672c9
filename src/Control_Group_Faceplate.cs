/*
 * Lays out point faceplates on a host form one page at a time, with previous-page and next-page
 * buttons. The constructor reads the point names for one control group from an XML file under
 * pointPath, counts them and adds the two buttons. ShowForm then walks the names from CurrentForm,
 * resolves each point's type through m_pointlib and passes it to the virtual GetForm, which does
 * nothing in this class. ShowForm and the two click handlers share the paging state: CurrentForm,
 * CurrentPageForm and the HistaryForm stack of page sizes.
 */
namespace IxreVio
{
    using ATLIB32Lib;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    public class Control_Group_Faceplate
    {
        /// <summary>
        /// Number of point names read at construction; it is not updated if PointName changes
        /// later.
        /// </summary>
        private int CountForm = 0;
        private int CountPage = 0;
        /// <summary>
        /// Position in PointName where the next page starts; after ShowForm it points just past the
        /// page shown.
        /// </summary>
        private int CurrentForm = 0;
        public bool isAdd = true;
        /// <summary>
        /// Count of items placed on the current page. ShowForm sets it to 0 and adds it to
        /// CurrentForm only afterwards, so with the base GetForm it stays 0 and CurrentForm never
        /// advances.
        /// </summary>
        public int CurrentPageForm = 0;
        /// <summary>
        /// Sizes of earlier pages, pushed by the next-page handler and popped by the previous-page
        /// handler.
        /// </summary>
        private Stack<int> HistaryForm = new Stack<int>();
        private int btnX = 0;
        private IDictionary<string, int> PointNameList = new Dictionary<string, int>();
        /// <summary>
        /// Layout values read by key: W, Y and H must be present or the constructor and AddButton
        /// throw.
        /// </summary>
        public IDictionary<string, int> Shap = new Dictionary<string, int>();
        private Button btnAdd = null;
        private Button btnBy = null;
        /// <summary>
        /// Controls owned by the current page; closeControls and Close remove and dispose them
        /// together with their children.
        /// </summary>
        public List<Control> Controls = new List<Control>();
        public List<string> PointName = new List<string>();
        public List<int> PointType = new List<int>();
        public int Left = 0;
        public IATLib m_pointlib = null;
        public Form DeltaV = null;
        public Control_Group_Faceplate(Form deltav, IATLib pointlib, IDictionary<string, int> idic, string pointPath, string controlName, int count)
        {
            this.m_pointlib = pointlib;
            // Shap holds the caller's dictionary, not a copy, so the +15 added to Y below is
            // visible to the caller too.
            this.Shap = idic;
            this.btnX = this.Shap["W"];
            this.Shap["Y"] = this.Shap["Y"] + 15;
            this.DeltaV = deltav;
            // PointName must be filled before CountForm is taken from its count; the buttons are
            // created here, but no page is shown yet.
            this.getPointName(pointPath, controlName);
            this.CountForm = this.PointName.Count;
            this.AddButton();
        }

        private void AddButton()
        {
            this.btnAdd = new Button();
            // The previous-page button sits 100 px left of W and the next-page button 200 px left
            // of it, both 70 px above Y + H.
            this.btnAdd.Left = this.btnX - 100;
            this.btnAdd.Top = (this.Shap["Y"] + this.Shap["H"]) - 70;
            this.btnAdd.Text = "上一页";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.DeltaV.Controls.Add(this.btnAdd);
            this.btnBy = new Button();
            this.btnBy.Left = this.btnX - 200;
            this.btnBy.Top = (this.Shap["Y"] + this.Shap["H"]) - 70;
            this.btnBy.Text = "下一页";
            this.btnBy.Click += new EventHandler(this.btnBy_Click);
            this.DeltaV.Controls.Add(this.btnBy);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // CurrentForm points just past the shown page, so stepping back removes this page's
            // count and the one before it, the last size HistaryForm holds. Example: CurrentForm
            // 10, last HistaryForm 5, CurrentPageForm 5 gives 0.
            if (this.CurrentForm > this.CurrentPageForm)
            {
                this.CurrentForm = (this.CurrentForm - this.HistaryForm.Pop()) - this.CurrentPageForm;
                this.closeControls();
                this.Left = 0;
                this.ShowForm(this.PointName, this.PointType);
                // The next-page button is enabled again whatever ShowForm set it to.
                this.btnBy.Enabled = true;
            }
        }

        private void btnBy_Click(object sender, EventArgs e)
        {
            // Saves the size of the page being left so the previous-page handler can step back
            // over it; CurrentForm already points at the first name of the next page.
            this.HistaryForm.Push(this.CurrentPageForm);
            this.closeControls();
            this.Left = 0;
            this.ShowForm(this.PointName, this.PointType);
        }

        public void Close()
        {
            foreach (Control control in this.Controls)
            {
                foreach (Control child in control.Controls)
                {
                    control.Controls.Remove(child);
                    child.Dispose();
                }
                this.DeltaV.Controls.Remove(control);
                control.Dispose();
            }
            this.Controls.Clear();
            // Unlike closeControls, Close also takes the two paging buttons off the form, removing
            // them without disposing them.
            this.DeltaV.Controls.Remove(this.btnAdd);
            this.DeltaV.Controls.Remove(this.btnBy);
        }

        private void closeControls()
        {
            foreach (Control control in this.Controls)
            {
                foreach (Control child in control.Controls)
                {
                    control.Controls.Remove(child);
                    child.Dispose();
                }
                this.DeltaV.Controls.Remove(control);
                control.Dispose();
            }
            this.Controls.Clear();
        }

        public virtual void GetForm(string name, int i)
        {
        }

        private IDictionary<string, int> getPoint(string pointPath, string controlName)
        {
            IDictionary<string, int> dictionary = new Dictionary<string, int>();
            // pointPath is joined by plain concatenation, so it must end with its separator.
            string path = pointPath + "env\\cg\\CGData.xml";
            if (File.Exists(path))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver set, external resources such as DTDs are not fetched while
                // loading.
                document.XmlResolver = null;
                document.Load(path);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    string names = "";
                    string types = "";
                    // Every child of the root with this local name contributes, so names from
                    // several matching nodes are merged.
                    if (node.LocalName == controlName)
                    {
                        names = node.Attributes["xmlPointName"].Value;
                        types = node.Attributes["xmlPointType"].Value;
                        char[] separator = new char[] { ',' };
                        string[] nameArray = names.Split(separator);
                        char[] chArray2 = new char[] { ',' };
                        string[] typeArray = types.Split(chArray2);
                        // Names and types are paired by position after both are split on commas.
                        // Empty names and repeats are skipped, and the first type wins. A
                        // non-numeric type throws FormatException, and fewer types than names
                        // throws IndexOutOfRangeException.
                        for (int i = 0; i < nameArray.Length; i++)
                        {
                            if ((nameArray[i] != "") && !dictionary.ContainsKey(nameArray[i]))
                            {
                                dictionary.Add(nameArray[i], Convert.ToInt32(typeArray[i]));
                            }
                        }
                    }
                }
            }
            else
            {
                // A missing file only shows a warning, and an empty dictionary is returned.
                MessageBox.Show("数据文件不存在！", "警告");
            }
            return dictionary;
        }

        private void getPointName(string pointPath, string controlName)
        {
            string path = pointPath + "env\\cg\\CGData.xml";
            if (File.Exists(path))
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(path);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    string names = "";
                    string types = "";
                    if (node.LocalName == controlName)
                    {
                        names = node.Attributes["xmlPointName"].Value;
                        types = node.Attributes["xmlPointType"].Value;
                        char[] separator = new char[] { ',' };
                        string[] nameArray = names.Split(separator);
                        char[] chArray2 = new char[] { ',' };
                        string[] typeArray = types.Split(chArray2);
                        for (int i = 0; i < nameArray.Length; i++)
                        {
                            // Names keep the order in which they first appear; empty entries and
                            // repeats are dropped.
                            if ((nameArray[i] != "") && !this.PointName.Contains(nameArray[i]))
                            {
                                this.PointName.Add(nameArray[i]);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without the file, PointName stays empty, CountForm becomes 0 and ShowForm does
                // nothing.
                MessageBox.Show("数据文件不存在！", "警告");
            }
        }

        public virtual void ShowForm(IDictionary<string, int> PointNameList)
        {
        }

        public virtual void ShowForm(List<string> name, List<int> type)
        {
            this.CurrentPageForm = 0;
            // Both values are reset before each page; nothing else in this class reads isAdd.
            this.isAdd = true;
            if (name.Count >= 1)
            {
                // The loop does not stop at a page boundary. It calls GetForm for every name from
                // CurrentForm on, so the page size is whatever GetForm counts into
                // CurrentPageForm.
                for (int i = this.CurrentForm; i < name.Count; i++)
                {
                    if (i > this.CountForm)
                    {
                        break;
                    }
                    short piIndex = -1;
                    short pPtType = -1;
                    // The name is first looked up to a point index, then that index to a point
                    // type, which is passed to GetForm as an int.
                    this.m_pointlib.PointIndex(name[i], ref piIndex);
                    m_pointlib.PointType(piIndex, ref pPtType);
                    this.GetForm(name[i], pPtType);
                }
                this.CurrentForm += this.CurrentPageForm;
                // Example with 12 names: a first page of 5 makes CurrentForm 5 and CurrentPageForm
                // 5, so previous is off (5 < 5 is false) and next is on (5 < 12). A second page of
                // 5 makes CurrentForm 10 and turns previous on.
                if (this.CurrentForm < this.CountForm)
                {
                    if (this.CurrentPageForm < this.CurrentForm)
                    {
                        this.btnAdd.Enabled = true;
                    }
                    else
                    {
                        this.btnAdd.Enabled = false;
                    }
                    this.btnBy.Enabled = true;
                }
                else
                {
                    // Once past the last name, next is disabled; previous still depends on whether
                    // pages came before this one.
                    if (this.CurrentPageForm < this.CurrentForm)
                    {
                        this.btnAdd.Enabled = true;
                    }
                    else
                    {
                        this.btnAdd.Enabled = false;
                    }
                    this.btnBy.Enabled = false;
                }
            }
        }
    }
}
