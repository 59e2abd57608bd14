/*
 * Replays the example campaign script from a plain start and expects level 1 won and level 2
 * reached.
 */
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void CampaignSampleWinsLevelOne()
    {
        Scenes.Start();
        Play(System.IO.File.ReadAllLines("../../../../example/campaign.txt"));
        Assert.Contains("Status: YOU  WIN  !", Output.ToString());
        Assert.Equal(2, BrireLio.GameDevKit.SaveData.Instance.Level);
    }
}
