using System.Linq;
using System.Windows.Forms;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    /// <summary>The automatic inspection (自动巡检) of the screens and the model.</summary>
    public class AutoCheckTests
    {
        [Fact]
        public void AutoCheckWindowsOpensEveryScreenInTurn()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Set(main, "m_autocheckdelay", 20);
                foreach (ShowQSwin qs in Application.OpenForms.OfType<ShowQSwin>().ToArray())
                    qs.Close();
                main.AutoCheck_Windows();
                // The last screen is the trend of env\qushi.anc.
                Pump(() => Application.OpenForms.OfType<ShowQSwin>().Any());
                Assert.NotNull(TestProject.Field<Form>(main, "m_frmg"));
                Assert.NotNull(TestProject.Field<Form>(main, "m_frmcg"));
                Assert.StartsWith("XV103", TestProject.Field<FrmXimu>(main, "m_frmximu").Text);
                Assert.True(Application.OpenForms.OfType<ShowQSwin>().Any());
            }
            finally
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ShowQSwin || f is FrmXimu || f is FrmCGWin).ToArray())
                    f.Close();
                Stop(main);
            }
        }

        [Fact]
        public void AutoCheckModelFeedsTheValvesWithinTheirRange()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.m_pointlib.POgs_setreal("XV103.OP", -5, -1);
                main.AutoCheck_Model();
                // P04 of run\point2.reg: XV103, output range 0..1.
                Pump(() => Value(main, "XV103.OP") != -5);
                Assert.Equal(0, Value(main, "XV103.OP"));
            }
            finally
            {
                Stop(main);
            }
        }
    }
}
