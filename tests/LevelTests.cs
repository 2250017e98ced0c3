/*
 * Plays levels end to end through GameTest's commands and helpers. The tests check board state,
 * stored progress, coins, printed sound and ad lines, and the level files themselves. Each test
 * starts from the fresh launch that the base constructor sets up, so counts such as "2" coins
 * after one hint are measured from that start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void SequenceLevelIsSolvedOnlyInTheRightOrderAndTheNextOneOpens()
    {
        Play("Sequence1", 1);
        Transform level = InGameController.Instance.currentLevel.transform;
        SequenceContainer[] roots = level.Find("RootPlaces").GetComponentsInChildren<SequenceContainer>();
        SequenceContainer[] targets = level.Find("TargetPlaces").GetComponentsInChildren<SequenceContainer>();
        SequenceElementScript[] elements = level.GetComponentsInChildren<SequenceElementScript>();
        // Index order is expected not to be the solution, so no finish sound may follow. A second
        // drop of elements[0] must leave it in the target it already holds.
        for (int i = 0; i < targets.Length; i++)
            Drop(elements[i], targets[i]);
        Drop(elements[0], targets[1]);
        Assert.Equal(targets[0].transform, elements[0].transform.parent);
        Assert.DoesNotContain("[sound] LevelFinish", output.ToString());
        for (int i = 0; i < roots.Length; i++)
            Drop(elements[i], roots[i]);
        // With wait 0, the check runs right after the last right drop, before the finish delay: a
        // solved element can no longer be dragged out.
        SolveSequence("wait 0");
        Transform placed = elements[0].transform.parent;
        Drop(elements[0], roots[0]);
        Assert.Equal(placed, elements[0].transform.parent);
        Run("wait 2.1");
        Assert.Contains("[sound] LevelFinish", output.ToString());
        // Mode 0 keys mark level 1 passed and level 2 open. The board then moves to the next level
        // at x 450, and the old level is gone.
        Assert.Equal(1, PlayerPrefs.GetInt("isPassed0/World 1/1"));
        Assert.Equal(1, PlayerPrefs.GetInt("isOpen0/World 1/2"));
        Assert.Equal(450f, InGameController.Instance.currentLevel.transform.position.x);
        Assert.Equal(450f, GameObject.Find("MainCamera").transform.position.x);
        Assert.Single(GameObject.Find("Canvas").transform.GetComponentsInChildren<SequenceLevel>());
    }

    [Fact]
    public void InfluenceTapFlipsItsSiblingsAndAllOnSolves()
    {
        Play("Influence1", 1);
        string line = LevelLine("InfluenceLevels.txt", 0);
        Assert.Equal(Switches(line, 0), SwitchesNow());
        // The tap part of this line is parsed as a single index: the child whose one tap solves
        // the level.
        InfluenceElement tapped = InGameController.Instance.elementsHolder.transform.GetChild(int.Parse(line.Split(';')[1])).GetComponent<InfluenceElement>();
        Run("click Level(Clone)/TargetPlaces/" + tapped.gameObject.name);
        Assert.All(tapped.transform.parent.GetComponentsInChildren<InfluenceElement>(), e => Assert.True(e.isOn && e.transform.GetChild(0).GetChild(0).gameObject.activeSelf));
        // There is one shadow per sibling while the effect runs, and none a second later.
        Assert.Equal(tapped.siblings.Length, GameObject.Find("Canvas").transform.GetComponentsInChildren<ShadowScript>().Length);
        Assert.Contains("[sound] LevelFinish", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("isPassed1/World 1/1"));
        Run("wait 1");
        Assert.Empty(GameObject.Find("Canvas").transform.GetComponentsInChildren<ShadowScript>());
    }

    [Fact]
    public void SequenceHintTakesACoinAndPlacesARightElement()
    {
        Play("Sequence1", 1);
        SequenceContainer first = InGameController.Instance.targetContainers.transform.GetChild(0).GetComponent<SequenceContainer>();
        SequenceElementScript wrong = InGameController.Instance.rootContainers.transform.GetComponentsInChildren<SequenceElementScript>().First(e => e.id != first.neededId);
        Drop(wrong, first);
        // A hint costs one coin and the button then offers the next hint for ¢1. With no coins
        // left, the video offer opens instead.
        Run("click Hint");
        Assert.Equal("2", Text("HintCoins"));
        Assert.Equal(first.neededId, first.nestedElement.GetComponent<SequenceElementScript>().id);
        Assert.Equal("RootPlaces", wrong.transform.parent.parent.gameObject.name);
        Assert.Equal("Hint for ¢1", Text("Hint/Text"));
        GameController.coins = 0;
        Run("click Hint");
        Assert.True(Shown("VideoOffer"));
    }

    [Fact]
    public void InfluenceHintRebuildsTheLevelAndPlaysOneTapMoreEachTime()
    {
        Play("Influence3", 15);
        string line = LevelLine("InfluenceLevels.txt", 44);
        Run("click Hint", "wait 1");
        Assert.Equal("2", Text("HintCoins"));
        // Each hint rebuilds the level and replays one more tap from the start. The board then
        // matches the line with one tap, then two, left out.
        Assert.Equal(Switches(line, 1), SwitchesNow());
        Run("click Hint", "wait 1.5");
        Assert.Equal(Switches(line, 2), SwitchesNow());
    }

    [Fact]
    public void LastLevelsGoToTheNextWorldThenTheMenuAndTheModeCompletedOnce()
    {
        Play("Sequence1", 15);
        SolveSequence();
        // The last level of World 1 opens World 2. The last level of World 3 returns to the menu
        // scene, index 0.
        Assert.Equal("World 2", GameController.worldId);
        Assert.Equal(1, PlayerPrefs.GetInt("isOpen0/World 2/1"));
        Play("Sequence3", 15);
        SolveSequence();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Only 3 * 15 reaches 45, so every Sequence level but World 3 level 15 is marked passed.
        // This also clears the pass the previous solve stored, so the next solve is the one that
        // completes the mode.
        for (int i = 1; i <= 3; i++)
            for (int j = 1; j <= 15; j++)
                PlayerPrefs.SetInt(string.Format("isPassed0/World {0}/{1}", i, j), i * j < 45 ? 1 : 0);
        Play("Sequence3", 15);
        SolveSequence();
        Assert.True(Shown("UICanvas/Congratz"));
        Assert.True(GameObject.Find("CameraSalute/Left").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("[sound] ModeCompleted", output.ToString());
    }

    [Fact]
    public void RewardedVideoInALevelGivesTenCoins()
    {
        Play("Sequence1", 1);
        GameController.coins = 0;
        Run("click Hint", "click VideoOffer/Yes");
        Assert.Equal("10", Text("HintCoins"));
        Assert.True(Shown("UICanvas/Success"));
    }

    [Fact]
    public void MenuButtonHidesTheBannerAndKeepsTheCoins()
    {
        Play("Sequence1", 1);
        Run("click Hint");
        // The output is cleared so that only the menu steps are checked. The coin spent on the
        // hint is still there after leaving the level.
        output.GetStringBuilder().Clear();
        Run("click Menu", "click AskMenu/Yes");
        Assert.Contains("[Tapdaq] banner hidden", output.ToString());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("2", Text("Canvas/Coins"));
    }

    [Fact]
    public void BannerInterstitialAndScoreFollowTheFinishedLevels()
    {
        // On a fresh launch nothing is uploaded. After five finished levels, a restart does
        // upload.
        Run("wait 2.1");
        Assert.DoesNotContain("UPLOADED", output.ToString());
        Play("Sequence1", 1);
        Assert.Contains("[Tapdaq] banner shown", output.ToString());
        // Each solve finishes a level and moves to the next. The interstitial must not appear
        // before the fifth.
        for (int i = 0; i < 5; i++)
        {
            Assert.DoesNotContain("[Tapdaq] interstitial", output.ToString());
            SolveSequence();
        }
        Assert.Contains("[Tapdaq] interstitial video shown: video", output.ToString());
        Assert.Equal(5, PlayerPrefs.GetInt("CompletedLevels"));
        output.GetStringBuilder().Clear();
        Program.Start();
        Run("wait 2.1");
        Assert.Contains("SUCCESS UPLOADED TO GC", output.ToString());
    }

    [Fact]
    public void EveryLevelLineHasItsElementsAndNoneStartsSolved()
    {
        // There are 45 lines, one for each level of three 15-level worlds. Every id after a
        // Sequence line's semicolon must appear before it, and every Influence board must start
        // with at least one element off.
        for (int i = 0; i < 45; i++)
        {
            string[] sequence = LevelLine("SequenceLevels.txt", i).Split(';');
            Assert.Subset(sequence[0].Split(',').ToHashSet(), sequence[1].Split(',').ToHashSet());
            Assert.Contains(false, Switches(LevelLine("InfluenceLevels.txt", i), 0));
        }
    }
}
