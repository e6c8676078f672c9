/*
 * Drives the main window's hot keys and right-hand menu bar through their non-public handlers,
 * using the TestProject reflection helpers on a fresh start of the sample project that is stopped
 * in finally. Each simulated key first runs the command cache timer tick, which re-arms a gate
 * that lets one intercepted key through; a key sent without that tick is dropped. The hot key test
 * opens flowchart, information, trend and control group windows, and the menu bar test toggles
 * freeze and opens the auxiliary window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class HotKeyTests
    {
        /// <summary>The hot key handler as the key hook raises it, one key per re-arming tick.</summary>
        static void Key(FrmMain main, string keyname)
        {
            // The tick must come first: without it the gate stays shut after the previous key and
            // the handler ignores this one, as the unticked Control+D9 below shows.
            Call(main, "timer_command_cache_Tick", main, EventArgs.Empty);
            Call(main, "Onkh_KeyIntercepted", new KeyboardHook.KeyboardHookEventArgs(keyname));
        }

        [Fact]
        public void HotKeysOpenFlowchartTrendAndControlGroup()
        {
            FrmMain main = TestProject.Start();
            try
            {
                // Control+D1: the first 流程图画面 item (main)
                Key(main, "Control+D1");
                Assert.Equal("main", main.m_frmg.Text);
                // the gate lets one key through until the next tick
                Call(main, "Onkh_KeyIntercepted", new KeyboardHook.KeyboardHookEventArgs("Control+D9"));
                // No tick ran since Control+D1, so this Control+D9 was dropped and no information
                // window exists yet.
                Assert.Null(TestProject.Field<FrmInfomation>(main, "m_frminfo"));
                Key(main, "Control+D9");
                Assert.NotNull(TestProject.Field<FrmInfomation>(main, "m_frminfo"));

                // Shift+F1: the first trend item
                Key(main, "Shift+F1");
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is ShowQSwin);

                // Control+Q: the hot key dialog takes a control group number
                Key(main, "Control+Q");
                FrmHotKeySelect dlg = TestProject.Field<FrmHotKeySelect>(main, "m_hotkey");
                Assert.True(dlg.Visible);
                TestProject.Field<TextBox>(dlg, "text_input").Text = "9";
                // A carriage return submits the typed number; group 9 has no configuration in the
                // sample project, so the message lands in the dialog's information window.
                Call(dlg, "keypress", dlg, new KeyPressEventArgs('\r'));
                Assert.Contains("控制组 9 未组态", TestProject.Field<string>(TestProject.Field<FrmInfomation>(dlg, "frmi"), "m_str_text"));
                TestProject.Field<TextBox>(dlg, "text_input").Text = "1";
                Call(dlg, "keypress", dlg, new KeyPressEventArgs('\r'));
                // Group 1 is configured, so this time the main window holds a control group
                // window.
                Assert.NotNull(TestProject.Field<FrmCGWin>(main, "m_frmcg"));
            }
            finally
            {
                // Stop also closes every other open form, so windows opened here don't carry into
                // the next test.
                TestProject.Stop(main);
            }
        }

        [Fact]
        public void RightMenuBarCommandsReachTheMenu()
        {
            FrmMain main = TestProject.Start();
            try
            {
                FrmRightMenu bar = TestProject.Field<FrmRightMenu>(main, "m_rightmenu");
                Assert.True(bar.Visible);
                Assert.Equal(main.m_strWorkPath, bar.m_workpath);
                ContextMenuStrip gongyi = TestProject.Field<ContextMenuStrip>(bar, "gongyiMenu");
                ToolStripItem block = gongyi.Items["gongyi_block"];

                // 冻结 freezes the model and the caption turns to 解冻, and back
                Call(bar, "gongyiMenu_ItemClicked", gongyi, new ToolStripItemClickedEventArgs(block));
                Assert.True(main.BChosened);
                // Freezing shows as the model step timer mathtimer being disabled.
                Assert.False(TestProject.Field<Timer>(main, "mathtimer").Enabled);
                Assert.Equal("解冻", block.Text);
                Call(bar, "gongyiMenu_ItemClicked", gongyi, new ToolStripItemClickedEventArgs(block));
                Assert.False(main.BChosened);
                Assert.Equal("冻结", block.Text);

                // 辅助画面 opens the same window as the 画面 › 辅助界面 item
                ContextMenuStrip huamian = TestProject.Field<ContextMenuStrip>(bar, "huamianMenu");
                Call(bar, "huamianMenu_ItemClicked", huamian, new ToolStripItemClickedEventArgs(huamian.Items["huamian_fuzhu"]));
                Assert.True(main.Frm_Climb.Visible);
            }
            finally
            {
                TestProject.Stop(main);
            }
        }
    }
}
