using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using MState = Mission.MissionState;

/// <summary>
/// The mission rules, played through the example's seven missions as a player drives them:
/// M0 reach (cutscene, 60 s limit), M1 stay 3 s (3 hits fail), M2 get 50 m from the AI car (60 s),
/// M3 stay 10 s (over 150 fails), M4 smash 3 crates (90 s), M5 reach 100 (40 s, a hit fails),
/// M6 checkpoints then stay 2 s (over 300 m fails).
/// </summary>
public class MissionRuleTests : GameTest
{
    static Mission M(int i) { return Game.missionArray[i].GetComponent<Mission>(); }
    static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
    static Vector3 Car() { return Host.Player().transform.position; }

    // Free roam, drive into the mission's trigger, accept, and wait out the start sequence.
    static void Play(int i)
    {
        Do("enter M" + i, "send GameManager GamePlayStateMethod 6");
        Begun(i);
    }

    static void Begun(int i)
    {
        Do("wait 7.1");
        Assert.Equal(MState.DuringMission, M(i).CurrentMissionState);
        Assert.Equal(Pos("M" + i + "Start"), Car());
    }

    static void AssertSucceeded(int i, int stars)
    {
        Assert.Equal(MState.MissionWaitToEnd, M(i).CurrentMissionState);
        Assert.True(Game.MissionEndSuccessSequenceCanvas.activeSelf);
        Do("wait 6.1");
        Assert.Equal(State.MissionCompleteState, Game.CurrentState);
        Assert.Equal(stars, PlayerPrefsManager.GetStarsForLevel(i));
    }

    // Failure shows its panel, then after the end delay the fail state with the car at the end point.
    static void AssertFailed(int i)
    {
        Assert.Equal(MState.MissionWaitToEnd, M(i).CurrentMissionState);
        Assert.True(Game.MissionEndFailureSequenceCanvas.activeSelf);
        Do("wait 6.1");
        Assert.Equal(State.MissionFailState, Game.CurrentState);
        Assert.Equal(MState.MissionFailed, M(i).CurrentMissionState);
        Assert.Equal(Pos("M" + i + "End"), Car());
        Assert.False(PlayerPrefsManager.IsMissionCompleted(i));
    }

    [Fact]
    public void ReachPoint_AfterTheCutscene_SucceedsWithTimeStarsAndSavesOnlyAfterTheEndDelay()
    {
        FreeRoam();
        Do("enter M0", "send GameManager GamePlayStateMethod 6", "wait 8");
        Assert.True(Game.CutsceneCanvas.activeSelf);
        Assert.Equal(MState.MissionWaitToStart, M(0).CurrentMissionState);
        Do("send GameManager GamePlayStateMethod 14", "wait 7.1");
        Assert.Equal(MState.DuringMission, M(0).CurrentMissionState);
        Assert.Same(GameObject.Find("Destination(Clone)").transform, Game.DestinationLookAtObject.Target);

        // The clock keeps real time. 20 s gone: 40 left passes 0, 15 and 30 but not 45, so two stars.
        Do("wait 20", "enter Destination(Clone)");
        Assert.Equal(MState.MissionWaitToEnd, M(0).CurrentMissionState);
        Assert.True(Game._2StarsCanvas.activeSelf);
        Do("wait 5.9");
        Assert.Equal(0, PlayerPrefsManager.GetCash());
        Assert.False(PlayerPrefsManager.IsMissionCompleted(0));
        Do("wait 0.2");
        Assert.Equal(State.MissionCompleteState, Game.CurrentState);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(1000, PlayerPrefsManager.GetCash());
        Assert.True(PlayerPrefsManager.IsMissionCompleted(0));
        Assert.Equal(2, PlayerPrefsManager.GetStarsForLevel(0));

        // Exit from the success panel: free roam at the end point, the destination gone.
        Do("send GameManager GamePlayStateMethod 11", "wait 0.1");
        Assert.Equal(State.FreeRoamState, Game.CurrentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Pos("M0End"), Car());
        Assert.Null(GameObject.Find("Destination(Clone)"));
    }

    [Fact]
    public void StayPoint_NeedsTheWholeStayAndLeavingResetsTheTimer_DamageStarsDescend()
    {
        FreeRoam();
        Play(1);
        var bay = GameObject.Find("Destination(Clone)").GetComponent<FinalDestination>();
        Do("crash EnemyCar", "enter Destination(Clone)", "wait 2", "exit Destination(Clone)");
        Assert.Equal(0f, bay.timer);
        Do("enter Destination(Clone)", "wait 2.9");
        Assert.Equal(MState.DuringMission, M(1).CurrentMissionState);
        // One hit: under 100, 3 and 2 but not under 1, so two stars.
        Do("wait 0.2");
        AssertSucceeded(1, 2);
        Assert.Equal(800, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void CheckpointRoute_MovesTheArrowTargetAndResetPoint_FinishStaySucceedsWithDistanceStars()
    {
        FreeRoam();
        Play(6);
        var route = GameObject.Find("CheckpointRoute(Clone)").transform;
        Transform cp1 = route.GetChild(1), finish = route.GetChild(2);
        Do("enter CP0", "enter CP1");
        Assert.Same(finish, Game.DestinationLookAtObject.Target);
        Assert.Same(cp1, Game.CurrentResetPoint);
        Assert.False(cp1.gameObject.activeSelf);
        Do("move 0 0 0", "send GameManager GamePlayStateMethod 16");
        Assert.Equal(cp1.position, Car());

        // Stopped at the finish, 150 m from the route's origin: under 1000, 300 and 200, not 100.
        Do("move 700 0 250", "enter Finish", "wait 1.9");
        Assert.Equal(MState.DuringMission, M(6).CurrentMissionState);
        Do("wait 0.2");
        AssertSucceeded(6, 2);
    }

    [Fact]
    public void MeasuredSuccesses_DistanceFromTheTarget_TimeStayed_ObjectsDestroyed()
    {
        FreeRoam();

        // M2: over 50 m from the AI car (at z 30) succeeds, 50 does not.
        Play(2);
        Do("move 300 0 80", "wait 0.5");
        Assert.Equal(MState.DuringMission, M(2).CurrentMissionState);
        Do("move 300 0 81", "wait 0.1");
        AssertSucceeded(2, 3);
        Do("send GameManager GamePlayStateMethod 11", "wait 0.1");

        // M3: 10 seconds at 60: high speed passes -1 and 30, not 60 or 90.
        Play(3);
        Do("drive 60", "wait 9.7");
        Assert.Equal(MState.DuringMission, M(3).CurrentMissionState);
        Do("wait 0.3");
        AssertSucceeded(3, 1);
        Do("drive 0", "send GameManager GamePlayStateMethod 11", "wait 0.1");

        // M4: its yard replaces free roam; the third crate succeeds. With the default three
        // thresholds it passes all, so two stars.
        M(4).StarsAwardingNumbers = new int[3];
        Play(4);
        Assert.Null(GameObject.Find("FreeRoamEnvironment"));
        Do("enter Crate0", "enter Crate1", "wait 0.1");
        Assert.Equal("2", Game.ObjectsDestoyedText.text);
        Assert.Equal(MState.DuringMission, M(4).CurrentMissionState);
        Do("enter Crate2");
        AssertSucceeded(4, 2);
        Do("send GameManager GamePlayStateMethod 11", "wait 0.1");
        Assert.NotNull(GameObject.Find("FreeRoamEnvironment"));
        Assert.Null(GameObject.Find("DemolitionYard(Clone)"));
        Assert.Equal(1500 + 1200 + 2000, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void FailureRules_Time_Distance_Destruction_Speed_PutTheCarAtTheEndPoint()
    {
        FreeRoam();

        // M2: 60 seconds.
        Play(2);
        Do("wait 59.7");
        Assert.Equal(MState.DuringMission, M(2).CurrentMissionState);
        Do("wait 0.5");
        AssertFailed(2);
        Do("send GameManager GamePlayStateMethod 13", "wait 0.1");
        Assert.Equal(State.FreeRoamState, Game.CurrentState);

        // M6: over 300 m from the route (at z 100) fails, 300 does not.
        Play(6);
        Do("move 700 0 400", "wait 0.5");
        Assert.Equal(MState.DuringMission, M(6).CurrentMissionState);
        Do("move 700 0 401", "wait 0.1");
        AssertFailed(6);
        Do("send GameManager GamePlayStateMethod 13", "wait 0.1");

        // M5: hitting anything.
        Play(5);
        Do("enter EnemyDrone");
        AssertFailed(5);
        Do("send GameManager GamePlayStateMethod 13", "wait 0.1");

        // M3: over 150.
        Play(3);
        Do("drive 150", "wait 0.5");
        Assert.Equal(MState.DuringMission, M(3).CurrentMissionState);
        Do("drive 151", "wait 0.1");
        AssertFailed(3);
        Assert.Equal(0, PlayerPrefsManager.GetCash());
    }

    // RestartMission cancels the mission's Invokes, so the restarted clock runs at one speed.
    [Fact]
    public void Restart_FromPauseAndBothEndPanels_StartsAFreshClockRunningAtOneSpeed()
    {
        FreeRoam();
        Play(2);
        Do("wait 10");
        string fresh = Game.TimeLimitText.text;
        Assert.StartsWith("0:49.9", fresh); // 10 of 60 seconds gone

        Do("send GameManager GamePlayStateMethod 0", "send GameManager PauseStateMethod 1");
        Assert.Equal(MState.MissionWaitToStart, M(2).CurrentMissionState);
        Assert.Equal(State.MissionState, Game.CurrentState);
        Begun(2);
        Do("wait 10");
        Assert.Equal(fresh, Game.TimeLimitText.text);

        // From the success panel (its clock still ran when it succeeded).
        Do("move 300 0 90", "wait 6.2", "send GameManager GamePlayStateMethod 10");
        Begun(2);
        Do("wait 10");
        Assert.Equal(fresh, Game.TimeLimitText.text);

        // From the failure panel.
        Do("wait 50", "wait 6.2");
        Assert.Equal(State.MissionFailState, Game.CurrentState);
        Do("send GameManager GamePlayStateMethod 12");
        Begun(2);
        Do("wait 10");
        Assert.Equal(fresh, Game.TimeLimitText.text);
    }

    [Fact]
    public void RejectResumesFreeRoam_PauseResumesOrAbortsTheMission()
    {
        FreeRoam();
        Do("enter M1");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Game.MissionStatementCanvas.activeSelf);
        Do("send GameManager GamePlayStateMethod 7", "wait 8");
        Assert.Equal(State.FreeRoamState, Game.CurrentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.MissionStatementCanvas.activeSelf);
        Assert.Null(GameObject.Find("Destination(Clone)"));

        // Abort in the start sequence closes its panel, and the mission never begins.
        Do("enter M1", "send GameManager GamePlayStateMethod 6", "wait 2", "send GameManager GamePlayStateMethod 0", "send GameManager PauseStateMethod 2", "wait 8");
        Assert.Equal(State.FreeRoamState, Game.CurrentState);
        Assert.False(Game.MissionStartSequenceCanvas.activeSelf);
        Assert.Equal(Pos("M1End"), Car());
        Assert.Null(GameObject.Find("Destination(Clone)"));
        Assert.Equal(0, PlayerPrefsManager.GetStarsForLevel(1) + PlayerPrefsManager.GetCash());

        Play(1);
        // Resuming repairs nothing (the car controller clears its flag once repaired).
        var controller = Host.Player().GetComponent<RCC_CarControllerV3>();
        controller.repairNow = false;
        Do("send GameManager GamePlayStateMethod 0", "wait 5");
        Assert.Equal(State.PauseMissionState, Game.CurrentState);
        Assert.Equal(0f, Time.timeScale);
        Do("send GameManager PauseStateMethod 0", "enter Destination(Clone)", "wait 1");
        Assert.Equal(State.MissionState, Game.CurrentState);
        Assert.False(controller.repairNow);
        Assert.Equal(1f, Game.DestinationLookAtObject.Target.GetComponent<FinalDestination>().timer, 1);
    }
}
