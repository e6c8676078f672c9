/*
 * Checks that XV103's emergency shutdown trips. One test uses the new engine with a TI102
 * temperature rule; the other loads a snapshot-style XML rule and turns UseNew off. Each test
 * opens the valve and checks that ESD is 0 first, so the trip is seen as a change. The trip has to
 * set ESD to 1 and drive OP back to 0.
 */
using System.Xml;
using IxreVio;
using Xunit;
using static IxreVio.Tests.TestProject;

namespace IxreVio.Tests
{
    public class EsdTests
    {
        [Fact]
        public void AdditionalEsdTripsTheValveOnHighHighTemperature()
        {
            FrmMain main = TestProject.Start();
            try
            {
                Assert.True(main.UseNew);
                Assert.NotNull(main.CCEPlus);
                main.m_pointlib.POgs_setreal("XV103.OP", 1, -1);
                Tick(main);
                Assert.Equal(0, Value(main, "XV103.ESD"));
                main.m_pointlib.POgs_setreal("TI102.PV", 130, -1);
                Tick(main);
                // The trip from the temperature rule shows only after a second tick.
                Tick(main);
                Assert.Equal(1, Value(main, "XV103.ESD"));
                Assert.Equal(0, Value(main, "XV103.OP"));
            }
            finally
            {
                Stop(main);
            }
        }

        [Fact]
        public void SnapshotEsdCheckTripsTheValve()
        {
            FrmMain main = TestProject.Start();
            try
            {
                main.UseNew = false;
                // The snapshot's _Esd.xml, as Main_ReadKM2 loads it.
                C_Esd_Xml._Xml_Doc.LoadXml("<config><ESD><Name>XV103</Name><Conditions><Name>HS106</Name><Property>PV</Property><Value>1</Value><Output>0</Output></Conditions></ESD></config>");
                main.m_pointlib.POgs_setreal("XV103.OP", 1, -1);
                Tick(main);
                Assert.Equal(0, Value(main, "XV103.ESD"));
                main.m_pointlib.POgs_setreal("HS106.PV", 1, -1);
                Tick(main);
                Assert.Equal(1, Value(main, "XV103.ESD"));
                Assert.Equal(0, Value(main, "XV103.OP"));
            }
            finally
            {
                // _Xml_Doc is static, so it is reset here or later tests would still carry this
                // ESD rule.
                C_Esd_Xml._Xml_Doc = new XmlDocument();
                Stop(main);
            }
        }
    }
}
