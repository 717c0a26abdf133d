/*
 * These tests play the quest logic of each map type: career trips that pick up and drop
 * passengers, free-ride checkpoint rounds and timed bonus rounds. Each test moves the car with
 * drive and advances time with wait, then checks the on-screen texts and the money, experience and
 * total prefs that a win or a loss writes. The passenger mood bar is set by hand where a test
 * needs a given mood. DoubleCreditControl then checks that the reward doubles.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests : GameTest {
    /// <summary>
    /// The fill of this bar is the passenger mood that pay, sound and avatar depend on.
    /// </summary>
    static Image Mood => Find<Image>("MemnuniyetBarBody");

    [Fact]
    public void CareerLevelCarriesEachPassengerAndEndsWithPayAndProgress() {
        Level(0);
        GameObject yolcu = GameObject.Find("Yolcu");
        // Reaching the pick-up removes the passenger and shows the target. After 1.1 s the clock
        // reads 00:58.
        Play("drive 0 20", "wait 1.1");
        Assert.Null(GameObject.Find("Yolcu"));
        Assert.NotNull(GameObject.Find("Hedef"));
        Assert.Equal("00:58", Text("ZamanGeriSayimText"));

        // A stop longer than 3 s at the target pays 100$ at full mood and hides the clock. The
        // same passenger object then walks away.
        Play("drive 0 60", "wait 3.5");
        Assert.Equal("100$", Text("ParaText"));
        Assert.Null(GameObject.Find("ZamanGeriSayimPanel"));
        Assert.Same(yolcu, GameObject.Find("Yolcu"));
        Assert.True(yolcu.GetComponent<Animator>().GetBool("Walk"));
        // One second later a new passenger stands at the next stop, (40, 0, 20), the pick-up of
        // trip 1.
        Play("wait 1");
        Assert.NotSame(yolcu, GameObject.Find("Yolcu"));
        Assert.Equal(new Vector3(40, 0, 20), GameObject.Find("Durak").transform.position);

        // The second trip ends the level. Two trips pay 200 and give 300 experience, and the next
        // level choice and the career index both move to 1.
        Trip(1);
        Assert.Equal(200, Pref("Para"));
        Assert.Equal(300, Pref("CurrentPlayerExperinces"));
        Assert.Equal(1, Pref("AcilacakHayaliBolum"));
        Assert.Equal(1, Pref("MevcutBolumIndex"));
        Assert.Equal(1, Ayarlar.NextLevelIndex);
        Assert.Equal("Congratulations!", Text("BitisMesajı"));
        Assert.Equal("200", Text("KazanılanParaGostergeText"));
        Assert.Equal("300", Text("KazanılanXPGostergeText"));
        Assert.Equal("% 100", Text("GenelMemnuniyetGostergeText"));
        Assert.Equal("00:" + Pref("TotalSure").ToString("00"), Text("ToplamSureGostergeText"));
        Assert.Equal(200, Pref("TotalPara"));
        Assert.Equal(300, Pref("TotalXp"));
        // 20 + 40 + 56.57 + 40 metres driven
        Assert.Equal(156, Pref("TotalKm"));

        // The double-credit call doubles the earned money in Para, TotalPara and the shown result,
        // and then disables its button.
        Play("call Gorevler TumGorevlerKontrol DoubleCreditControl");
        Assert.Equal(400, Pref("Para"));
        Assert.Equal(400, Pref("TotalPara"));
        Assert.Equal("400", Text("KazanılanParaGostergeText"));
        Assert.False(Find<Button>("VideoRewardButton").interactable);
    }

    [Fact]
    public void StopAtTheTargetMustLastThreeSecondsAndLeavingResetsIt() {
        Level(0);
        // After 2 s at the target the countdown shows 1.
        Play("drive 0 20", "wait 0.1", "drive 0 60", "wait 2");
        Assert.Equal("1", Text("GeriSayimTimerText"));
        // Leaving the target removes the countdown. Returning starts a full 3 s again: there is no
        // pay at 2 s, and pay arrives by 3.2 s.
        Play("drive 0 40", "wait 0.1");
        Assert.Null(GameObject.Find("GeriSayim"));
        Play("drive 0 60", "wait 2");
        Assert.Equal("", Text("ParaText"));
        Play("wait 1.2");
        Assert.Equal("100$", Text("ParaText"));
    }

    [Fact]
    public void PayAvatarAndSoundFollowThePassengersMood() {
        Level(0);
        Play("drive 0 20", "wait 0.1");
        // At mood 0.5 the trip pays 88$, and the bar is back at 1 for the next passenger.
        Mood.fillAmount = 0.5f;
        Play("drive 0 60", "wait 3.5");
        Assert.Equal("88$", Text("ParaText"));
        Assert.Equal(1f, Mood.fillAmount);

        // At mood 0.3 the drop-off plays the angry sound.
        Play("drive 40 20", "wait 0.1");
        Mood.fillAmount = 0.3f;
        Play("drive 40 60", "wait 3.5");
        Assert.Contains("Level0 plays sound KızgınSes", Output.ToString());

        QuestManager quest = Find<QuestManager>("Level0");
        // The avatar changes at the shown limits: 0.75 gives avatar 0, 0.3 gives avatar 1 and 0.29
        // gives avatar 2.
        foreach ((float mood, int avatar) in new[] { (0.75f, 0), (0.3f, 1), (0.29f, 2) }) {
            Mood.fillAmount = mood;
            quest.YolcuAvatarKontrol();
            Assert.Same(quest.Avatarlar[avatar], Find<Image>("YolcuAvatar").sprite);
        }
    }

    [Fact]
    public void CareerTimeoutIsALossThatKeepsTheMoneyEarned() {
        Level(0);
        Trip(0);
        // Trip(0) has paid 100. Running past the clock then ends the level as a loss that keeps
        // the 100 but gives no experience and no double-credit button.
        Play("drive 40 20", "wait 61");
        Assert.Equal("Game Over", Text("BitisMesajı"));
        Assert.Equal(100, Pref("Para"));
        Assert.Equal(0, Pref("CurrentPlayerExperinces"));
        Assert.Equal("0", Text("KazanılanXPGostergeText"));
        Assert.Equal("% 50", Text("GenelMemnuniyetGostergeText"));
        Assert.Null(GameObject.Find("VideoRewardButton"));
        Assert.Equal(100, Pref("TotalPara"));
        Assert.Equal(0, Pref("TotalXp"));

        // With no trip finished, the current passenger's mood is shown.
        Level(0);
        Play("drive 0 20", "wait 0.1");
        Mood.fillAmount = 0.6f;
        Play("wait 61");
        Assert.Equal("% 60", Text("GenelMemnuniyetGostergeText"));
    }

    [Fact]
    public void FreeRideRoundPassesDistinctCheckpointsToAWin() {
        StartRound(30);
        FreerideQuestManager round = Find<FreerideQuestManager>("Level30");
        // The round draws 4 distinct checkpoints from GorevHavuzu. Each one passed raises the bar
        // by a quarter, and the fourth wins the round.
        Assert.Equal(4, round.Gorevler.Distinct().Count());
        Assert.All(round.Gorevler, g => Assert.Contains(g, round.GorevHavuzu));
        for (int n = 1; n <= 4; n++) {
            Vector3 p = round.Gorevler[n - 1].transform.position;
            Play($"drive {p.x} {p.z}", "wait 0.1");
            Assert.Equal(n + "/4", Text("CheckPointBarText"));
            Assert.Equal(n / 4f, Find<Image>("CheckPointBaseBarBody").fillAmount, 3);
        }
        Assert.Equal("Congratulations!", Text("BitisMesajı"));
        Assert.False(Find<Button>("NextLevelButton").interactable);
        Assert.Equal(500, Pref("Para"));
        Assert.Equal(400, Pref("CurrentPlayerExperinces"));
        Assert.Equal("500", Text("KazanılanParaGostergeText"));

        // The won round's countdown stops: its time running out later changes nothing.
        Play("wait 121");
        Assert.Equal("Congratulations!", Text("BitisMesajı"));
        Assert.Equal(500, Pref("TotalPara"));

        // Double credit takes the free-ride pay from 500 to 1000.
        Play("call Gorevler TumGorevlerKontrol DoubleCreditControl");
        Assert.Equal(1000, Pref("Para"));
        Assert.Equal("1000", Text("KazanılanParaGostergeText"));
    }

    [Fact]
    public void CheckpointCountsOnlyWhileTheRoundRuns() {
        Level(31);
        GameObject first = Find<FreerideQuestManager>("Level31").Gorevler[0];
        // Before the info panel is closed and FreeBonusMapteMı is called, passing a checkpoint
        // does not count. Once the round runs the same checkpoint counts and its object is
        // removed.
        Play($"drive {first.transform.position.x} {first.transform.position.z}", "wait 0.5");
        Assert.Equal("0/4", Text("CheckPointBarText"));
        Play("wait 1.2", "call LevelManager LevelStartManager InfoPanelKapat", "call Gorevler TumGorevlerKontrol FreeBonusMapteMı", "drive 0 0", "wait 0.1");
        Play($"drive {first.transform.position.x} {first.transform.position.z}", "wait 0.1");
        Assert.Equal("1/4", Text("CheckPointBarText"));
        Assert.Null(GameObject.Find(first.name));
    }

    [Fact]
    public void FreeRideTimeoutIsALoss() {
        StartRound(30);
        // With no checkpoint passed, running out of time is a loss with nothing earned and mood 0.
        Play("wait 121");
        Assert.Equal("Game Over", Text("BitisMesajı"));
        Assert.Equal("0", Text("KazanılanParaGostergeText"));
        Assert.Equal("% 0", Text("GenelMemnuniyetGostergeText"));
        Assert.Equal(0, Pref("Para"));
        Assert.Equal(0, Pref("CurrentPlayerExperinces"));
        Assert.Equal(0, Pref("TotalPara"));
        Assert.Equal(0, Pref("TotalXp"));
        Assert.Equal(121, Pref("TotalSure"));
    }

    [Fact]
    public void BonusRoundIsWonWhenItsTimeRunsOutAndPaysItsBonus() {
        StartRound(41);
        // The mood bar, avatar and checkpoint bar are hidden on bonus maps.
        Assert.Null(GameObject.Find("MemnuniyetBarBase"));
        Assert.Null(GameObject.Find("YolcuAvatar"));
        Assert.Null(GameObject.Find("CheckPointBarBase"));
        // The round is still running at 89 s after start and has ended by 90.1 s. It ends as a win
        // paying 1250 and 500 experience, with no restart or next level.
        Play("wait 89");
        Assert.Null(GameObject.Find("EndGamePanel"));
        Play("wait 1.1");
        Assert.Equal("Congratulations!", Text("BitisMesajı"));
        Assert.False(Find<Button>("RestartButton").interactable);
        Assert.False(Find<Button>("NextLevelButton").interactable);
        Assert.Null(GameObject.Find("ZamanGeriSayimPanel"));
        Assert.Equal(1250, Pref("Para"));
        Assert.Equal(500, Pref("CurrentPlayerExperinces"));
        Assert.Equal("1250", Text("KazanılanParaGostergeText"));
        Assert.Equal("500", Text("KazanılanXPGostergeText"));
        Assert.Equal(1250, Pref("TotalPara"));
        Assert.Equal(500, Pref("TotalXp"));
        Assert.Equal(91, Pref("TotalSure"));

        // With OdulluVideoIzlendi false, double credit leaves the money and the button as they
        // are. With it true, the money doubles to 2500 and the button is disabled.
        Find<TumReklamlarınKombini>("LevelManager").OdulluVideoIzlendi = false;
        Play("call Gorevler TumGorevlerKontrol DoubleCreditControl");
        Assert.Equal(1250, Pref("Para"));
        Assert.True(Find<Button>("VideoRewardButton").interactable);
        Find<TumReklamlarınKombini>("LevelManager").OdulluVideoIzlendi = true;
        Play("call Gorevler TumGorevlerKontrol DoubleCreditControl");
        Assert.Equal(2500, Pref("Para"));
        Assert.False(Find<Button>("VideoRewardButton").interactable);
    }
}
