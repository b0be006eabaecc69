/*
 * Plays the game end to end as xUnit facts. Each fact loads the first scene, reaches states by
 * sending OnClick to named objects and lets game time pass with Engine.Wait. It then checks the
 * GVarSets globals, label text, the prefs file and the captured console output. Those globals and
 * the console outlive each test instance, so the constructor resets them before every fact and the
 * assembly attribute runs facts one at a time. Board helpers address tiles by column and row, and
 * SetBoard must run after StartGame because it writes into the live board.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scenes as the player does: taps are OnClick messages, game time goes by in frames, and
/// PlayerPrefs live in a temporary file.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// The temporary file starts empty, and xUnit builds a new instance per fact, so each fact
	/// begins with no saved progress unless it writes this file before Start.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	/// <summary>
	/// Console text builds up over the whole fact, so DoesNotContain only proves a message has not
	/// appeared so far.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		// This must be set before Start loads the scene, because progress written to the file
		// beforehand shows up as loaded data.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Console.SetOut(output);
		Scenes.Register();
		// These statics survive between facts, so quit, mute, background audio, mode and sub-level
		// are set back to their starting values here.
		Engine.isQuit = false;
		AudioListener.volume = 1f;
		GVarSets.isOpenBgAudio = true;
		GVarSets.giCurLevelMode = 0;
		GVarSets.giCurSubLevel = 0;
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	/// <summary>
	/// Screen size picks the main scene: 640x1136 loads "MainSceneI5". The short wait lets the
	/// scene's start-up run before anything is clicked.
	/// </summary>
	static void Start(int width = 640, int height = 960) {
		Screen.width = width;
		Screen.height = height;
		Application.LoadLevel(Scenes.FIRST);
		Engine.Wait(0.1f);
	}

	/// <summary>
	/// Looks through all engine objects, including inactive ones, and throws if none has the name.
	/// </summary>
	static GameObject Obj(string name) { return Engine.objects.First(o => o.name == name); }
	static void Click(string name) { Engine.Find(name).SendMessage("OnClick"); }
	static BlockBaseEvent Board { get { return GVarSets.gCocktailMgr.mBlockBaseEvent; } }
	/// <summary>
	/// Tiles are stored row by row, so (col, row) is index row * giBlockCntPerRow + col; for
	/// example (2, 1) is giBlockCntPerRow + 2.
	/// </summary>
	static BlockTile Cell(int col, int row) { return Board.mBlockTiles[row * GVarSets.giBlockCntPerRow + col]; }
	/// <summary>
	/// Goes through the tile's objId, so the tap reaches the object that currently shows that cell.
	/// </summary>
	static void Tap(int col, int row) { Board.mObjBlocks[Cell(col, row).objId].SendMessage("OnClick"); }
	static bool Selected(int col, int row) { return Board.mObjBlocks[Cell(col, row).objId].GetComponent<BlockSubEvent>().mSptLock.gameObject.activeSelf; }
	static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// No wait follows these clicks, so the round has not begun; StartGame adds 1.1 s so the board
	/// is set up before a test touches it.
	/// </summary>
	static void ChooseMode(string mode) {
		Click("Start");
		Click("Level1");
		Click(mode);
	}

	static void StartGame(string mode) {
		ChooseMode(mode);
		Engine.Wait(1.1f);
	}

	/// <summary> Levels 4 to 6 with no equal neighbours, then the given cells. </summary>
	static void SetBoard(params (int col, int row, int level)[] cells) {
		// type = 4 + (col + 2 * row) % 3; a step right adds 1 and a step down adds 2 mod 3, so no
		// two neighbours match. For example (0,0)=4, (1,0)=5, (0,1)=6.
		for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
			Board.mBlockTiles[i].type = 4 + (i % GVarSets.giBlockCntPerRow + 2 * (i / GVarSets.giBlockCntPerRow)) % 3;
		}
		// The given cells are written last, so they override the pattern, and a repeated cell
		// keeps its last level.
		foreach (var c in cells) {
			Board.mBlockTiles[c.row * GVarSets.giBlockCntPerRow + c.col].type = c.level;
		}
	}

	/// <summary>
	/// Cells run row by row from the corner; Block(2, 2, 7) gives (0,0), (1,0), (0,1) and (1,1),
	/// all at level 7.
	/// </summary>
	static (int, int, int)[] Block(int cols, int rows, int level) {
		return Enumerable.Range(0, cols * rows).Select(i => (i % cols, i / cols, level)).ToArray();
	}

	/// <summary>
	/// The first tap selects the group, the second merges it, and the wait lets the merge finish.
	/// </summary>
	static void Merge(int col, int row) {
		Tap(col, row);
		Tap(col, row);
		Engine.Wait(0.5f);
	}

	[Fact]
	public void Start_PicksTheMainSceneForTheScreenAndLoadsSavedProgress() {
		// Prefs are one key=value per line.
		File.WriteAllText(prefs, "CTMyGameLvl=7\nCTMyScoreMode=50\nCTMyScoreTimeMode=20\n");
		Start(640, 1136);
		Assert.Equal("MainSceneI5", Engine.loadedScene);
		Assert.Equal(7, GVarSets.gDataMgr.mData.mUnlockGameLvl);
		Assert.Equal(50, GVarSets.gDataMgr.mData.mScore);
		Assert.Equal(20, GVarSets.gDataMgr.mData.mScoreTimeMode);
		Assert.Equal(GGGameState.GGS_MAIN_MENU_0, GVarSets.gSceUIMgr.GetCurGameState());
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.False(Obj("GamePanel").activeSelf);
		Assert.Equal(-568f, Obj("AboutPanel").transform.localPosition.y);
		Assert.Contains("Authentication successful", output.ToString());
	}

	[Fact]
	public void MenusAndBack() {
		Start();
		Click("Start");
		Assert.Equal(GGGameState.GGS_CHOOSE_LEVEL_1, GVarSets.gSceUIMgr.GetCurGameState());
		Click("Level1");
		Assert.Equal(GGGameState.GGS_CHOOSE_SUB_LEVEL_1_2, GVarSets.gSceUIMgr.GetCurGameState());
		Click("ModeBack");
		Assert.Equal(GGGameState.GGS_CHOOSE_LEVEL_1, GVarSets.gSceUIMgr.GetCurGameState());
		Click("LevelBack");
		Engine.Wait(0.1f);
		Assert.Equal(GGGameState.GGS_MAIN_MENU_0, GVarSets.gSceUIMgr.GetCurGameState());
		Assert.True(Obj("MainMenu").GetComponent<UIPanel>().alpha < 0.5f);

		StartGame("Normal");
		GVarSets.gMainCamera.camera.backgroundColor = Color.blue;
		Click("GameBack");
		Assert.Equal(GGGameState.GGS_MAIN_MENU_0, GVarSets.gSceUIMgr.GetCurGameState());
		Assert.Contains("audioClipNormalMode stopped", output.ToString());
		Assert.Equal(GVarSets.gcBgStyleCol.g, GVarSets.gMainCamera.camera.backgroundColor.g);
		Assert.False(Obj("EndPanel").activeSelf);
	}

	[Fact]
	public void NormalGame_SelectsAndMergesAGroupOneLevelUp() {
		Start();
		StartGame("Normal");
		// A new board holds only levels 1 to 3.
		Assert.All(Board.mBlockTiles, t => Assert.InRange(t.type, 1, 3));
		Assert.False(Obj("Time").activeSelf);
		Assert.True(Obj("LogoDot").activeSelf);
		Assert.Contains("audioClipNormalMode at volume", output.ToString());
		Assert.Contains("interstitial requested", output.ToString());

		// Cell (1,1) is 4 from the pattern, since (1 + 2) % 3 = 0. After the merge (0,0) becomes
		// 2, (1,0) takes the tile that dropped from above, and the top cell (1,5) is refilled from
		// 1 to 3.
		SetBoard((0, 0, 1), (1, 0, 1));
		int above = Cell(1, 1).type;
		Tap(1, 0);
		Assert.True(Selected(0, 0) && Selected(1, 0));
		Tap(0, 0);
		Engine.Wait(1.5f);
		Assert.Equal(2, Cell(0, 0).type);
		Assert.Equal(above, Cell(1, 0).type);
		Assert.InRange(Cell(1, 5).type, 1, 3);
		Assert.Equal("1", Text("Score"));
	}

	[Fact]
	public void NewHighestLevel_IsSavedReportedAndCelebrated() {
		Start();
		StartGame("Normal");
		// Merging two 3s makes 4, above the empty-save level of 3. The spare pair at (4,5)/(5,5)
		// leaves a move open, so the round does not end.
		SetBoard((0, 0, 3), (1, 0, 3), (4, 5, 1), (5, 5, 1));
		Merge(0, 0);
		Assert.Equal(4, GVarSets.gDataMgr.mData.mUnlockGameLvl);
		Assert.Contains("CTMyGameLvl=4", File.ReadAllText(prefs));
		Assert.Contains("Reporting score 4 on leaderboard JustGetLevel", output.ToString());
		Assert.Contains("audioClipSuccess", output.ToString());
		Assert.Contains(Engine.objects, o => o.name == "BestEffect(Clone)" && o.activeInHierarchy);
	}

	[Fact]
	public void EndOfRound_ShowsNoMatchingAndSavesOnlyABetterScore() {
		Start();
		StartGame("Normal");
		// On the pattern this pair is the only match, so merging it leaves no move and ends the
		// round.
		SetBoard((0, 4, 1), (1, 4, 1));
		Tap(1, 4);
		Tap(0, 4);
		Engine.Wait(0.5f);
		Assert.True(Obj("EndPanel").activeInHierarchy);
		Assert.Equal("No Matching!", Text("EndReason"));
		// The first round's 1 beats the saved 0, so it is stored and the best-score clip plays.
		// The restart scores 1 again, which is no better, so the fail clip plays instead and the
		// stored score stays 1.
		Assert.Equal("1", Text("EndScore"));
		Assert.Equal(1, GVarSets.gDataMgr.mData.mScore);
		Assert.Contains("CTMyScoreMode=1", File.ReadAllText(prefs));
		Assert.Contains("audioClipNewBestScore", output.ToString());
		Assert.DoesNotContain("audioClipFail", output.ToString());
		Engine.Wait(2f);
		Assert.Contains("audioClipNormalMode stopped", output.ToString());

		Click("Restart");
		SetBoard((0, 4, 1), (1, 4, 1));
		Tap(1, 4);
		Tap(0, 4);
		Engine.Wait(0.5f);
		Assert.Contains("audioClipFail", output.ToString());
		Assert.Equal(1, GVarSets.gDataMgr.mData.mScore);
	}

	[Fact]
	public void TimedMode_IsRefusedBelowLevel11() {
		Start();
		// The empty save sits at level 3, so timed mode is refused; the timed tests below write
		// level 11 first.
		ChooseMode("Timed");
		Engine.Wait(0.5f);
		Assert.True(Obj("TimeModeNotice").activeInHierarchy);
		Assert.Equal(GGGameState.GGS_CHOOSE_SUB_LEVEL_1_2, GVarSets.gSceUIMgr.GetCurGameState());
		Assert.DoesNotContain("audioClipTimeMode", output.ToString());
		Click("NoticeOK");
		Assert.False(Obj("TimeModeNotice").activeSelf);
	}

	[Fact]
	public void TimedMode_CountsDownToTimeOutAndSavesItsBest() {
		File.WriteAllText(prefs, "CTMyGameLvl=11\n");
		Start();
		ChooseMode("Timed");
		Assert.Equal("TIME 60", Text("Time"));
		Engine.Wait(1.1f);
		SetBoard((0, 0, 1), (1, 0, 1), (4, 5, 1), (5, 5, 1));
		Merge(0, 0);
		// About 1.1 + 0.5 + 28 s have passed by now, so the 60-second clock reads 30; the next
		// 30.5 s runs it out.
		Engine.Wait(28f);
		Assert.Equal("TIME 30", Text("Time"));
		Engine.Wait(30.5f);
		Assert.Equal("Time Out!", Text("EndReason"));
		Assert.Equal(1, GVarSets.gDataMgr.mData.mScoreTimeMode);
		Assert.Contains("audioClipTimeOut", output.ToString());
		Assert.Contains("Reporting score 1 on leaderboard JustGetTimeScore", output.ToString());
	}

	[Fact]
	public void Restart_StartsANewBoardAndFadesIn() {
		Start();
		StartGame("Normal");
		SetBoard();
		GVarSets.gMainCamera.camera.backgroundColor = Color.blue;
		Click("Pause");
		Click("Restart");
		Engine.Wait(0.6f);
		Assert.All(Board.mBlockTiles, t => Assert.InRange(t.type, 1, 3));
		Assert.False(Obj("EndPanel").activeSelf);
		Assert.Equal(1f, Obj("GamePanel").GetComponent<UIPanel>().alpha);
		Assert.Equal(GVarSets.gcBgStyleCol.g, GVarSets.gMainCamera.camera.backgroundColor.g);
	}

	[Fact]
	public void NextLevel_AdvancesThenWrapsToTheLevelChoice() {
		Start();
		StartGame("Normal");
		Click("Pause");
		Click("Next");
		Assert.Equal(1, GVarSets.giCurSubLevel);
		Assert.False(Obj("EndPanel").activeSelf);
		Assert.Equal(GGGameState.GGS_GAMERUNNING_2, GVarSets.gSceUIMgr.GetCurGameState());
		// From sub-level 11, Next wraps back to 0 and returns to the level choice.
		GVarSets.giCurSubLevel = 11;
		Click("Pause");
		Click("Next");
		Assert.Equal(0, GVarSets.giCurSubLevel);
		Assert.Equal(GGGameState.GGS_CHOOSE_LEVEL_1, GVarSets.gSceUIMgr.GetCurGameState());
	}

	[Fact]
	public void PauseStopsTheClockAndCloseResumes() {
		File.WriteAllText(prefs, "CTMyGameLvl=11\n");
		Start();
		StartGame("Timed");
		Click("Pause");
		// While the pause panel shows, the clock must not move; after Close it runs again.
		string paused = Text("Time");
		Engine.Wait(3f);
		Assert.True(Obj("EndPanel").activeInHierarchy);
		Assert.Equal(paused, Text("Time"));
		Click("Close");
		Engine.Wait(3f);
		Assert.False(Obj("EndPanel").activeSelf);
		Assert.NotEqual(paused, Text("Time"));
	}

	[Fact]
	public void SoundButton_MutesAndUnmutes() {
		Start();
		Click("Sound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("ctlAudioNo", Obj("SoundIcon").GetComponent<UISprite>().spriteName);
		Click("Sound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("ctlAudio", Obj("SoundIcon").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void AboutHelpAndBack_TurnTheirPanels() {
		Start();
		Vector3 aboutPos = Obj("About").transform.localPosition;
		Click("About");
		Engine.Wait(1f);
		// A rotation w of 1 is the identity, so the panel faces front; below 0.9 it has turned
		// away.
		Assert.Equal(1f, Obj("AboutPanel").transform.localRotation.w);
		Assert.False(Obj("About").activeSelf);
		Click("AboutBack");
		Engine.Wait(1f);
		Assert.True(Obj("AboutPanel").transform.localRotation.w < 0.9f);
		Assert.True(Obj("About").activeSelf);
		Assert.Equal(aboutPos.x, Obj("About").transform.localPosition.x);
		Click("Help");
		Engine.Wait(1f);
		Assert.Equal(1f, Obj("HelpTexture").transform.localRotation.w);
		Assert.False(Obj("About").activeSelf);
		Assert.True(Obj("HelpBack").activeInHierarchy);
	}

	[Fact]
	public void ExitRateShareLeaderboardsAndTestButtons() {
		File.WriteAllText(prefs, "CTMyScoreMode=50\n");
		Start();
		Click("Rate");
		Click("Share");
		Click("ReportScore");
		Click("Leaderboard");
		Click("TestEffect");
		string said = output.ToString();
		Assert.Contains("would open https://", said);
		Assert.Contains("[share] My best score is 50", said);
		// The reported 100 differs from the saved best of 50.
		Assert.Contains("Reporting score 100 on leaderboard JustGetHighScore", said);
		Assert.Contains("[leaderboards]", said);
		Assert.Contains("audioClipNewBestScore", said);
		Assert.Equal(Obj("GamePanel").transform, Obj("BestEffect(Clone)").transform.parent);
		Click("Exit");
		Assert.True(Engine.isQuit);
	}

	[Fact]
	public void SavedProgress_IsThereAfterTheSceneLoadsAgain() {
		Start();
		GVarSets.gDataMgr.mData.mUnlockGameLvl = 9;
		GVarSets.gDataMgr.mData.mScore = 120;
		GVarSets.gDataMgr.mData.mScoreTimeMode = 30;
		// SaveData writes to the prefs file, and the second Start reloads the scene from it.
		GVarSets.gDataMgr.SaveData();
		Start();
		Assert.Equal(9, GVarSets.gDataMgr.mData.mUnlockGameLvl);
		Assert.Equal(120, GVarSets.gDataMgr.mData.mScore);
		Assert.Equal(30, GVarSets.gDataMgr.mData.mScoreTimeMode);
	}

	[Fact]
	public void FpsReadoutAndDebugRectangles() {
		Start();
		Obj("Camera").SendMessage("MsgAddNewRect", new Vector4(-10, -10, 20, 30));
		Engine.Wait(1f);
		Assert.Contains("    Fps:60.00", GUILayout.labels);
		// One rectangle yields eight GL vertices. On a 640-wide screen x = -10 becomes 310, that
		// is 320 - 10.
		Assert.Equal(8, GL.vertices.Count);
		Assert.Equal(310f, GL.vertices[0].x);
		Assert.Equal(510f, GL.vertices[3].y);
		Obj("Camera").SendMessage("MsgClearRectArray");
		Engine.Wait(0.1f);
		Assert.Empty(GL.vertices);
	}

	[Fact]
	public void Selection_LoneTileNewGroupAndLShape() {
		Start();
		StartGame("Normal");
		SetBoard((0, 0, 1), (1, 0, 1), (2, 0, 1), (2, 1, 1), (5, 5, 2), (4, 5, 2), (3, 3, 3));
		Tap(3, 3);
		Tap(3, 3);
		Engine.Wait(0.5f);
		Assert.Equal(3, Cell(3, 3).type);
		Assert.False(Selected(3, 3));
		Tap(5, 5);
		Assert.True(Selected(4, 5));
		Tap(0, 0);
		Assert.False(Selected(4, 5) || Selected(5, 5));
		Assert.True(Selected(0, 0) && Selected(1, 0) && Selected(2, 0) && Selected(2, 1));
		Assert.Equal(4, Enumerable.Range(0, GVarSets.giBlockCnt).Count(i => Selected(i % GVarSets.giBlockCntPerRow, i / GVarSets.giBlockCntPerRow)));
	}

	[Fact]
	public void CheckFailing_SeesEdgePairsButNotAcrossRowEnds() {
		Start();
		StartGame("Normal");
		SetBoard();
		// These two cells match but sit at the end of one row and the start of the next, so
		// CheckFailing still reports no move. A vertical pair on the left edge or in the
		// bottom-right corner counts as a move.
		Assert.Equal(Cell(5, 0).type, Cell(0, 1).type);
		Assert.True(Board.CheckFailing());
		SetBoard((0, 0, 7), (0, 1, 7));
		Assert.False(Board.CheckFailing());
		SetBoard((5, 4, 7), (5, 5, 7));
		Assert.False(Board.CheckFailing());
	}

	[Fact]
	public void Score_UsesTheTableAndTheFourthRootAndKeepsPointsDuringTheCountUp() {
		Start();
		StartGame("Normal");
		// A 4x4 block of 7s (16 tiles, whose fourth root is 2) plus a pair of 1s.
		SetBoard(Block(4, 4, 7).Concat(new[] { (4, 5, 1), (5, 5, 1) }).ToArray());
		Merge(0, 0);
		Merge(5, 5);
		// GetCurScore holds the full total at once, while the label counts up and matches it only
		// after the wait.
		Assert.Equal(64 * 7 * 2 + 1, Board.GetCurScore());
		Engine.Wait(2f);
		Assert.Equal((64 * 7 * 2 + 1).ToString(), Text("Score"));
	}

	[Fact]
	public void EmptySave_StartsAtLevel3() {
		Start();
		Assert.Equal(3, GVarSets.gDataMgr.mData.mUnlockGameLvl);
		Assert.Equal(0, GVarSets.gDataMgr.mData.mScore);
	}
}
