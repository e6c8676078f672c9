/*
 * Exercises the control group window, a paged faceplate group, the point detail window and the
 * single faceplate. Each test starts the main form through TestProject, calls private handlers by
 * reflection with Call, and reads private fields with Field. Clicks open non-modal value, status
 * and switch dialogs; the helpers find the newest one and press its button directly. Each test
 * stops the main form in a finally block. Where a test leaves dialogs open, CloseDialogs runs
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxreVio;
using NetWorkingLib;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class ControlGroupTests
    {
        private static T Open<T>() where T : Form
        {
            // Last returns the form of that type opened most recently, so a dialog left over from
            // an earlier click is not picked. It throws if none of that type is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        private static MouseEventArgs Mouse(int x, int y)
        {
            // Left button, one click, no wheel delta.
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        // The set-value dialog is not modal: type the value and press OK.
        private static void SetValue(string text)
        {
            FrmSetValue frm = Open<FrmSetValue>();
            TestProject.Field<TextBox>(frm, "text_value").Text = text;
            // Calls the OK handler by name instead of clicking, so the dialog needs no focus or
            // real input.
            Call(frm, "bu_ok_Click", null, EventArgs.Empty);
        }

        private static void CloseDialogs()
        {
            // ToList copies the matches before any Close, because closing a form removes it from
            // Application.OpenForms while it would still be enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FrmSetValue || f is FrmSetStatus || f is FrmSetSwitch).ToList())
                f.Close();
        }

        /// <summary>
        /// CG1's faceplates on pages 200 wide, a label each: FIC101 and HS106 take 200, the others
        /// 100, so the pages are FIC101 | XV103 TI102 | HS106 | LI104.
        /// </summary>
        private class Faceplates : Control_Group_Faceplate
        {
            /// <summary>
            /// Gives the base the test form to build on, the running point library and work path, a
            /// layout of width 400, Y 0 and height 300, and the group name CG1.
            /// </summary>
            public Faceplates(Form form, FrmMain main)
                : base(form, main.m_pointlib, new Dictionary<string, int> { { "W", 400 }, { "Y", 0 }, { "H", 300 } }, main.m_strWorkPath, "CG1", 0)
            {
            }

            /// <summary>
            /// Adds a label for the point while Left plus its width stays within 200, then moves
            /// Left along. The first point that does not fit clears isAdd, so no later point is
            /// placed on that pass. Example from Left 0: FIC101 takes 200 and reaches 200; XV103
            /// would need 300, which is more than 200, so FIC101 is alone on its page.
            /// </summary>
            public override void GetForm(string name, int i)
            {
                int width = name == "FIC101" || name == "HS106" ? 200 : 100;
                if (isAdd && Left + width <= 200)
                {
                    Label label = new Label();
                    label.Text = name;
                    DeltaV.Controls.Add(label);
                    Controls.Add(label);
                    Left += width;
                    CurrentPageForm++;
                }
                else
                {
                    isAdd = false;
                }
            }

            /// <summary>
            /// Returns the texts of the labels held in Controls, in the order they were added. The
            /// test compares this with each expected page.
            /// </summary>
            public string[] Page()
            {
                return Controls.Select(c => c.Text).ToArray();
            }
        }

        [Fact]
        public void FaceplatePagesOfDifferentSizesPageBackToEachEarlierPage()
        {
            FrmMain main = TestProject.Start();
            using (Form form = new Form())
            {
                try
                {
                    Faceplates pages = new Faceplates(form, main);
                    // Single throws unless the base added exactly one button with each caption.
                    // These two are the back and forward buttons.
                    Button back = form.Controls.OfType<Button>().Single(b => b.Text == "上一页");
                    Button forward = form.Controls.OfType<Button>().Single(b => b.Text == "下一页");
                    // Lays out the first page from the group's own point names and types.
                    pages.ShowForm(pages.PointName, pages.PointType);
                    for (int i = 0; i < 3; i++)
                        Call(forward, "OnClick", EventArgs.Empty);
                    Assert.Equal(new[] { "LI104" }, pages.Page());
                    Call(back, "OnClick", EventArgs.Empty);
                    Assert.Equal(new[] { "HS106" }, pages.Page());
                    Call(back, "OnClick", EventArgs.Empty);
                    // Going back from HS106 has to bring back two points. The previous page is
                    // therefore rebuilt from where it began, not by stepping back a fixed count.
                    Assert.Equal(new[] { "XV103", "TI102" }, pages.Page());
                    Call(back, "OnClick", EventArgs.Empty);
                    Assert.Equal(new[] { "FIC101" }, pages.Page());
                }
                finally
                {
                    TestProject.Stop(main);
                }
            }
        }

        [Fact]
        public void TheControlGroupMenuOpensTheGroupAndItsClicksSetValueModeAndSetpointDrag()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The second top-level menu item; its kongzhizu drop-down lists the control groups
                // by name.
                ToolStripMenuItem huamian = (ToolStripMenuItem)main.Tool_Strip.Items[1];
                ToolStripMenuItem group = (ToolStripMenuItem)huamian.DropDownItems["kongzhizu"];
                group.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "CG1").PerformClick();
                FrmCGWin cg = TestProject.Field<FrmCGWin>(main, "m_frmcg");
                Assert.True(cg.Visible);
                // Slots 4 to 9 and 11 are null, so the slot order follows the group's layout
                // rather than a packed list. Only the first twelve slots are checked.
                Assert.Equal(new[] { "FIC101", "XV103", "TI102", "HS106", null, null, null, null, null, null, "LI104", null },
                    TestProject.Field<string[]>(cg, "ptName").Take(12));

                // FIC101's faceplate fills the upper slot of column 0: its last rows are the mode,
                // OP, SP and PV, from the bottom up.
                Rectangle screen = TestProject.Field<Rectangle>(cg, "screenrt");
                // x 40 lies in column 0. With a screen height of 600, bottom is 5 + 600 − 140 =
                // 465, so the SP row is clicked at 415, OP at 435 and mode at 455.
                int x = 40, bottom = 5 + screen.Height - 80 - 60;
                Call(cg, "FrmCGWin_MouseDown", cg, Mouse(x, bottom - 50));
                SetValue("62.5");
                Assert.Equal(62.5f, Value(main, "FIC101.SP"));

                Call(cg, "FrmCGWin_MouseDown", cg, Mouse(x, bottom - 10));
                // The MAN button puts the loop in mode 0, which the next assertion checks.
                Call(Open<FrmSetStatus>(), "BTMan_Click", null, EventArgs.Empty);
                Assert.Equal(0f, Value(main, "FIC101.MODE"));

                // In MAN the value goes to the output.
                Call(cg, "FrmCGWin_MouseDown", cg, Mouse(x, bottom - 30));
                SetValue("30");
                Assert.Equal(30f, Value(main, "FIC101.OP"));

                // A press on the bar starts the setpoint drag; moving up raises the setpoint, 100 a
                // pixel from the last move.
                Call(cg, "FrmCGWin_MouseDown", cg, Mouse(x, 200));
                Call(cg, "FrmCGWin_MouseMove", cg, Mouse(x, 199));
                // One pixel up from 200 adds 100: 62.5 becomes 162.5.
                Assert.Equal(162.5f, Value(main, "FIC101.SP"));
                Call(cg, "FrmCGWin_MouseMove", cg, Mouse(x, 198));
                // The release comes at 198, where the last move already was. The second move alone
                // takes SP to 262.5.
                Call(cg, "FrmCGWin_MouseUp", cg, Mouse(x, 198));
                Assert.Equal(262.5f, Value(main, "FIC101.SP"));
            }
            finally
            {
                // Closes any value or status dialog still open before the main form goes.
                CloseDialogs();
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void AGroupListWithoutAClosingCommaLeavesTheSlotsAfterItEmpty()
        {
            // A private copy of the project, so the group file can be rewritten.
            string root = TestProject.Copy();
            // CG1 lists two points and two types, and neither list ends with a comma.
            File.WriteAllText(Path.Combine(root, "demo", "env", "cg", "CGData.xml"),
                "<CGData><CG1 xmlPointName=\"FIC101,XV103\" xmlPointType=\"1,3\" /></CGData>");
            FrmMain main = StartOn(root);
            try
            {
                main.ShowCGWin(main.m_strWorkPath, "CG1");
                FrmCGWin cg = TestProject.Field<FrmCGWin>(main, "m_frmcg");
                // The window always has 16 slots. The two listed names come first, and new
                // string[14] supplies the 14 nulls that must follow.
                Assert.Equal(new[] { "FIC101", "XV103" }.Concat(new string[14]), TestProject.Field<string[]>(cg, "ptName"));
                Assert.Equal(new[] { "1", "3" }.Concat(new string[14]), TestProject.Field<string[]>(cg, "ptType"));
            }
            finally
            {
                TestProject.Stop(main);
                // Deleted only after Stop, so the running program no longer uses the copy.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ThePointDetailShowsThePointAndItsGridAndFaceplateChangeIt()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The message carries only the point name, and main keeps the window it opens in
                // m_frmximu.
                Send(main, MSGTYPE.MSGTYPE_SHOW_XIMU, "FIC101");
                FrmXimu ximu = TestProject.Field<FrmXimu>(main, "m_frmximu");
                Assert.Equal("FIC101  进料流量控制", ximu.Text);
                // Same checks identity: the detail window uses main's own sample list, not a copy.
                Assert.Same(main.m_lsdata, ximu.m_lsdata);

                // Paint handlers draw on this in-memory bitmap, so no window has to be on screen.
                using (Bitmap bmp = new Bitmap(1000, 600))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The grid's first paint lays out the rows; the HH row is the first on the right.
                    Panel grid = TestProject.Field<Panel>(ximu, "PointXIMU");
                    Call(ximu, "PointXIMU_Paint", grid, new PaintEventArgs(g, new Rectangle(0, 0, 1000, 600)));
                    // x = 46 + 450 + 10 = 506 and y 15 land inside the first right-hand row, which
                    // is HH.
                    Call(ximu, "PointXIMU_MouseDown", grid, Mouse(46 + 450 + 10, 15));
                    // The double-click has to block in a modal property dialog, or the timer would
                    // be disposed before it ever ticked. While the dialog is open, its message
                    // loop runs these ticks.
                    Timer answer = new Timer();
                    answer.Interval = 50;
                    answer.Tick += delegate
                    {
                        FrmXimu_Property p = Application.OpenForms.OfType<FrmXimu_Property>().FirstOrDefault();
                        if (p == null) return;
                        // Stopped before answering, so a later tick cannot act on another property
                        // dialog.
                        answer.Stop();
                        TestProject.Field<TextBox>(p, "text_value").Text = "95";
                        Call(p, "bu_ok_Click", null, EventArgs.Empty);
                    };
                    answer.Start();
                    Call(ximu, "PointXIMU_DoubleClick", grid, EventArgs.Empty);
                    answer.Dispose();
                    Assert.Equal(95f, Value(main, "FIC101.PVHHTP"));

                    // A click on the faceplate's SP row asks for a new setpoint.
                    Panel face = TestProject.Field<Panel>(ximu, "panel2");
                    // y = 520 − 50 = 470 is the SP row. The set-value dialog is looked for only
                    // after the paint that follows.
                    Call(ximu, "panel2_MouseClick", face, Mouse(60, 520 - 50));
                    Call(ximu, "panel2_Paint", face, new PaintEventArgs(g, new Rectangle(0, 0, 139, 548)));
                    SetValue("55");
                    Assert.Equal(55f, Value(main, "FIC101.SP"));
                }
            }
            finally
            {
                CloseDialogs();
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void TheSingleFaceplateSwitchesADigitalOutputAndSetsALoop()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // The text after the comma asks for XV103 as a switch faceplate.
                Send(main, MSGTYPE.MSGTYPE_SHOW_AD500, "XV103,SWITCH");
                FrmShowInstrument fsi = main.fsi;
                Assert.Equal("XV103", fsi.Text);
                using (Bitmap bmp = new Bitmap(139, 548))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Call(fsi, "timer1_Tick", null, EventArgs.Empty);
                    Call(fsi, "panel1_MouseClick", null, Mouse(60, 100));
                    // DrawInstrument runs after the click. The switch dialog is looked up once the
                    // faceplate has been drawn.
                    Call(fsi, "DrawInstrument", g, "XV103");
                    Call(Open<FrmSetSwitch>(), "BTOn_Click", null, EventArgs.Empty);
                    Assert.Equal(1f, Value(main, "XV103.OP"));

                    // A second show message replaces main.fsi, so the field is read again.
                    Send(main, MSGTYPE.MSGTYPE_SHOW_AD500, "FIC101");
                    fsi = main.fsi;
                    Call(fsi, "timer1_Tick", null, EventArgs.Empty);
                    // y = 520 − 10 is the mode row, 40 pixels below the SP row used in the detail
                    // test.
                    Call(fsi, "panel1_MouseClick", null, Mouse(60, 520 - 10));
                    Call(fsi, "DrawInstrument", g, "FIC101");
                    // The cascade button puts the loop in mode 2.
                    Call(Open<FrmSetStatus>(), "BTCas_Click", null, EventArgs.Empty);
                    Assert.Equal(2f, Value(main, "FIC101.MODE"));
                }
            }
            finally
            {
                CloseDialogs();
                TestProject.Stop(main);
            }
        }
    }
}
