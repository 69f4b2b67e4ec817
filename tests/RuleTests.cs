/*
 * Pins the single rules the jobs rest on, each from a fresh start. They cover how often the RateUs
 * panel appears, how joint angles above 180 degrees are read against their limits, and how the
 * claw state behaves between its thresholds. They also cover a finished level winning over a lost
 * mark, unlocking only from the highest level, and once-only counting for pipes and concrete
 * patches.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(7, 1, true)]
    [InlineData(8, 1, false)]
    [InlineData(3, 0, true)]
    public void RateUsShowsEverySeventhVisitOnceRatedElseEveryVisit(int visits, int isRate, bool shown)
    {
        // Each case sets the stored visit count and rating flag before the visit. The visit always
        // adds one: 7 becomes 8.
        Preferences.Instance.RateUs = visits;
        Preferences.Instance.isRate = isRate;
        Play("load 2", "wait 0.02");
        Assert.Equal(shown, Active("RateUs"));
        Assert.Equal(visits + 1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void JointAnglesAbove180ReadAsNegativeAgainstTheLimits()
    {
        StartLevel(1);
        Transform body = Find("Body").transform;
        // 350 degrees is read as -10, inside the limits, so slider 1 turns the body on to 351.
        body.localEulerAngles = new Vector3(0, 350, 0);
        Play("set Body_Slider Slider.value 1", "wait 0.02");
        Assert.Equal(351, body.localEulerAngles.y);

        // 300 degrees is read as -60, the lower limit, so slider 0 cannot move the body and the
        // sound stays off.
        body.localEulerAngles = new Vector3(0, 300, 0);
        Play("set Body_Slider Slider.value 0", "wait 0.02");
        Assert.Equal(300, body.localEulerAngles.y);
        Assert.False(Get<AudioSource>("Excavator").isPlaying);
    }

    [Fact]
    public void ClawStateBetweenItsThresholdsDependsOnDirection()
    {
        StartLevel(4);
        ExcavatorClawControls claw = Get<ExcavatorClawControls>("ClawExcavator");
        // At 350, that is -10, the claw lies between its thresholds. Closing from there still
        // reports false, and opening from there still reports true.
        claw.Claw_Right.localEulerAngles = new Vector3(350, 0, 0);
        Play("set Claw_Slider Slider.value 1", "wait 0.02");
        Assert.False(claw.ClawState);
        Play("set Claw_Slider Slider.value 0", "wait 0.02");
        Assert.True(claw.ClawState);
    }

    [Fact]
    public void FinishedLevelCountsAsWonEvenIfMarkedLost()
    {
        StartLevel(9);
        Play("enter RoadPainter Patch1", "enter RoadPainter Patch2");
        // The Loose mark is set before the last patch, and finishing the level still plays the
        // complete sound and shows LevelComplete.
        GameManager.Instance.GameStatus = "Loose";
        Play("enter RoadPainter Patch3", "wait 2.1");
        Assert.Same(Get<LevelManager>("LevelManager").SFX_Elements.LevelCompleteSFX, Get<AudioSource>("FXAudioSource").played);
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("LevelFailed"));
    }

    [Fact]
    public void FinishingALevelBelowTheHighestUnlockedUnlocksNothing()
    {
        // With Level already at 10, completing level 9 leaves Level at 10.
        Preferences.Instance.Level = 10;
        StartLevel(9);
        Play("enter RoadPainter Patch1", "enter RoadPainter Patch2", "enter RoadPainter Patch3", "wait 2.1");
        Assert.True(Active("LevelComplete"));
        Assert.Equal(10, Preferences.Instance.Level);
    }

    [Fact]
    public void LevelFourCountsPipesAgainstItsFullObjectiveCount()
    {
        StartLevel(4);
        Text count = Get<Text>("PipeTextCount");
        Assert.Equal("0/2", count.text);
        Play("enter Claw Pipe1", "wait 0.02", "set Claw_Slider Slider.value 0", "wait 0.5");
        Assert.Equal("1/2", count.text);
    }

    [Fact]
    public void ConcreteFillsEachPatchOnce()
    {
        // A scoop on level 8 fills the bucket with concrete. Pouring it on Patch1 shows the patch
        // and lowers Objectives to 2. A second pour on the same patch keeps the concrete in the
        // bucket and the count unchanged.
        StartLevel(8);
        Play("enter Excavator SandCollider");
        Assert.True(Active("Concrete"));
        Assert.Equal(-0.15f, Find("ConcreteDune").transform.position.y);

        Play("enter Excavator Patch1");
        Assert.False(Active("Concrete"));
        Assert.True(Get<MeshRenderer>("Patch1").enabled);
        Assert.Equal(2, GameManager.Instance.Objectives);

        Play("enter Excavator SandCollider", "enter Excavator Patch1");
        Assert.True(Active("Concrete"));
        Assert.Equal(2, GameManager.Instance.Objectives);
    }
}
