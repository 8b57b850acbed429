using ELLEDEX.Example;
using ELLEDEX.PlayerProgression;
using Xunit;

namespace ELLEDEX.Tests
{
    public class ExampleTests : GameTest
    {
        [Fact]
        public void ExampleStartsFromTheSavedProgressAndFromAHandWrittenSave()
        {
            Program.Main(new[] { m_strSaveFolder });
            string strFirstRun = m_log.ToString();
            m_log.GetStringBuilder().Clear();
            Restart();
            Program.Main(new[] { m_strSaveFolder });
            string strSecondRun = m_log.ToString();
            m_log.GetStringBuilder().Clear();
            Restart();
            WriteSaveFile(new { UnlockedProgressionMilestones = new[] { Host.CreateMilestone<ProgressionMilestoneBase_SO>("Milestone_FirstBoss").strGuid } });
            Program.Main(new[] { m_strSaveFolder });

            Assert.Contains("[LogProgression] Unlocked progression milestone Milestone_Veteran.", strFirstRun);
            Assert.Contains("VeteranDoor active: True", strFirstRun);
            Assert.DoesNotContain("Unlocked progression milestone", strSecondRun);
            Assert.Contains("Milestone_Veteran (806097d631e5d016ddc1419930c3ee00): unlocked", strSecondRun);
            Assert.Contains("Rune tray seed: 4711", strSecondRun);
            Assert.Contains("Milestone_FirstBoss (e471496c74aa7df43b0cbdea119945fe): unlocked", m_log.ToString());
            Assert.Contains("Milestone_Tutorial (3806a1382571b3653eac78e827e5b01d): unlocked", m_log.ToString());
        }
    }
}
