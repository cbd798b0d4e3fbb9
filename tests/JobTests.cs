/*
 * Builds whole scenes through Scene and checks the game's behaviour from the outside: start-up and
 * the main screen, a move to a neighbouring level with its buttons locked while it runs, the
 * skipping of cells without levels, daily level generation, level completion, pack clearing and
 * unlocking, deferred clearing of pieces, and the save round trip. Tests use click, press, open
 * and run to stand for input and time, and they read or set fields directly. Each test builds its
 * scene in a temporary folder of its own, except the save test, which shares one folder across
 * several scenes on purpose.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's singletons and the engine's time are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

    // Each scene saves in a folder of its own unless it is given one.
    private static Scene newScene(string folder = null){
        // Has to be set before new Scene, because the constructor already writes save.txt and
        // persistentDataPath reads the variable on every access.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder ?? Directory.CreateTempSubdirectory().FullName);
        return new Scene();
    }
    private static bool pieceAt(Scene scene, string name, Transform cell){
        // A piece on the board is an Instantiate copy, so it is matched by its "(Clone)" name and
        // by exact equality of its position with the cell's.
        return scene.gm.currentPieces.Cast<GameObject>().Any(piece => piece.name == name + "(Clone)" && piece.transform.position.Equals(cell.position));
    }
    private static void assertOnlyOnBoard(Scene scene, int board){
        // NotEmpty comes first so that an empty board cannot pass the All check vacuously; any
        // piece left on another board fails Contains.
        Vector3[] cells = Enumerable.Range(0, 25).Select(i => scene.gm.piecePositions[board, i].position).ToArray();
        Assert.NotEmpty(scene.gm.currentPieces);
        Assert.All(scene.gm.currentPieces.Cast<GameObject>(), piece => Assert.Contains(piece.transform.position, cells));
    }

    [Fact]
    public void startUpWritesTheSavePlacesTheCameraAndShowsTheMainScreen(){
        Scene scene = newScene();
        // The constructor alone, with no quit, leaves a save file behind.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save.txt")));
        Assert.Equal(scene.gm.today, scene.gm.lastPlayedDate);
        Assert.Equal("IIIIIIIIIIIIIIIIIIIIIIIII", scene.gm.dailyLevelPackCLevels[24]);
        // The camera has not moved yet; after 30 frames at 3.5% a frame about 0.965^30 ≈ 0.34 of
        // the 4-unit gap remains, so y is near 7.4.
        Assert.Equal(scene.gm.arzolas.position, scene.camera.transform.position);
        Assert.Same(scene.gm.titleScreen, scene.camera.end);
        scene.run(30);
        Assert.InRange(scene.camera.transform.position.y, 6.1f, 9.9f);
        Assert.True(scene.layout.version.activeSelf);
        Assert.All(scene.achievements.achievements, achievement => Assert.False(achievement.activeSelf));
        // The counts skip E cells: pack 0 has 9 levels and pack 4 has all 25.
        Assert.Equal("0/9", scene.layout.levelPackProgressTexts[0].text);
        Assert.Equal("0/25", scene.layout.levelPackProgressTexts[4].text);
        Assert.Same(scene.gm.brown, iTween.cameraFadeTexture);
        Assert.Equal(0f, iTween.cameraFadeAmount);
    }

    [Fact]
    public void aMoveBuildsTheNeighbourGlidesThereAndRebuildsTheCurrentBoard(){
        Scene scene = newScene();
        scene.open(0, 4);
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            // Button 4 is next on board 1, and the neighbour is built on board 2 at once, before
            // any frame runs.
            Assert.True(scene.click(scene.movementButtons[4]));
            // Level index 3 holds a blue knight on a goal at cell 7; cells 5 and 6 hold no level.
            Assert.True(pieceAt(scene, "Blue Knight", scene.gm.piecePositions[2, 7]));
            Assert.Equal(7, scene.gm.selectedLevel);
            // While the move runs, every movement and pack collider is off and the cell buttons
            // are hidden, so the second click below is refused.
            Assert.All(scene.movementButtons.Concat(scene.packButtons), button => Assert.False(button.GetComponent<Collider2D>().enabled));
            Assert.All(scene.gm.levelButtons, button => Assert.False(button.activeSelf));
            Assert.False(scene.click(scene.movementButtons[4]));
            // After 20 frames the camera is only partway: its target is board 2, but it has not
            // yet arrived there.
            scene.run(20);
            Assert.Same(scene.loop.positionList[2], scene.camera.end);
            Assert.InRange(scene.camera.transform.position.x, 0.1f, 2f);
            scene.run(40);
        } finally {
            Console.SetOut(console);
        }
        // The move's sound shows only as a printed line, so the console is captured, and restored
        // in finally even when an assert fails.
        Assert.Contains("sound: move", output.ToString());
        Assert.Equal("IIIIIIEJEIIAZCIIEEJIIIIII", scene.gm.currentLevel);
        Assert.Equal("IIIIIIEJEIIEZJIIEEJIIIIII", scene.gm.currentLevelSolution);
        // After the move the level is rebuilt on board 1, and the meta level equals the freshly
        // loaded level.
        Assert.Equal(scene.gm.currentLevel, scene.gm.currentMetaLevel);
        Assert.Equal("PAWN - B1", scene.layout.levelTexts[1].text);
        // The test expects the exact centre board position, not a point still easing toward it.
        Assert.Equal(scene.loop.positionList[1].position, scene.camera.transform.position);
        assertOnlyOnBoard(scene, 1);
        Assert.All(scene.movementButtons.Concat(scene.packButtons), button => Assert.True(button.GetComponent<Collider2D>().enabled));
        // Everything locked at the start of the move is usable again after the full second.
        Assert.All(scene.gm.levelButtons, button => Assert.True(button.activeSelf));
    }

    [Fact]
    public void movementButtonsFollowTheLevel(){
        Scene scene = newScene();
        // Sets pack and cell directly, calls enableButtons, and expects exactly the listed indices
        // to be hidden and the rest shown.
        void check(int pack, int cell, params int[] off){
            scene.gm.selectedLevelPack = pack;
            scene.gm.selectedLevel = cell;
            scene.loop.enableButtons();
            for (int i = 0; i < 12; i++){ Assert.Equal(!off.Contains(i), scene.movementButtons[i].activeSelf); }
        }
        // Cell 2 is pack 0's first level, so all six back buttons are hidden; cell 14 is its last,
        // so all six next buttons are hidden.
        check(0, 2, 0, 1, 2, 6, 7, 8);
        // From cell 3 only the back buttons of the leftmost boards, 0 and 6, are hidden; from cell
        // 13 only the next buttons of the rightmost boards, 5 and 11.
        check(0, 3, 0, 6);
        check(0, 8);
        check(0, 13, 5, 11);
        check(0, 14, 3, 4, 5, 9, 10, 11);
        check(1, 14, 3, 4, 5, 9, 10, 11);
        check(2, 19, 3, 4, 5, 9, 10, 11);
        check(3, 19, 3, 4, 5, 9, 10, 11);
        check(7, 24, 3, 4, 5, 9, 10, 11);
    }

    [Fact]
    public void stepsSkipCellsWithoutLevelsAndTextsNameTheLevel(){
        Scene scene = newScene();
        // Each tuple is pack, start cell, step, expected cell and the expected tail of the label;
        // pack 0 from 4 forward skips 5 and 6 and lands on 7, while pack 1 from 4 skips only 5.
        foreach ((int pack, int cell, int step, int landing, string text) in new[] {
            (0, 4, 1, 7, "- B1"), (0, 7, -1, 4, "- A3"), (0, 9, 1, 12, "- C1"), (0, 12, -1, 9, "- B3"),
            (1, 4, 1, 6, "- B1"), (1, 6, -1, 4, "- A4"), (1, 9, 1, 11, "- C1"), (2, 14, 1, 16, "- D1"),
            (2, 16, -1, 14, "- C4"), (3, 4, 1, 5, "- B1"), (4, 20, -1, 19, "- D5"), (6, 24, -1, 23, "- E4") }){
            scene.gm.selectedLevelPack = pack;
            scene.gm.selectedLevel = cell;
            // getAnotherValidLevel returns the landing cell and is assigned here, so the label is
            // read for that cell.
            scene.gm.selectedLevel = scene.gm.getAnotherValidLevel(step);
            Assert.Equal(landing, scene.gm.selectedLevel);
            // Only the suffix is returned; setCurrentLevelText puts the pack name and a space
            // before it, giving "PAWN - B1".
            Assert.Equal(text, scene.gm.getLevelTextID());
        }
    }

    [Fact]
    public void theZeroMoveGoesBackToThePackAndRebuildsTheBoard(){
        Scene scene = newScene();
        scene.open(0, 4);
        int pieces = scene.gm.currentPieces.Count;
        // The zero move on a built level sends the camera toward pack 0's spot at once and leaves
        // the pieces on board 1.
        Assert.True(scene.click(scene.packButtons[0]));
        assertOnlyOnBoard(scene, 1);
        Assert.Same(scene.loop.levelPackPositions[0], scene.camera.end);
        scene.run(60);
        Assert.Equal(4, scene.gm.selectedLevel);
        // After the glide, the same cell is selected and the board is rebuilt with the same number
        // of pieces.
        Assert.Equal(pieces, scene.gm.currentPieces.Count);
        assertOnlyOnBoard(scene, 1);
        Assert.Same(scene.loop.levelPackPositions[0], scene.camera.end);
        // Pack 0's spot is at y = 3, and after 60 frames of easing the camera is just short of it.
        Assert.InRange(scene.camera.transform.position.y, 3f, 3.2f);
    }

    [Fact]
    public void dailyLevelsComeFromTheDateAndSlot(){
        Scene scene = newScene();
        scene.open(6, 0);
        scene.press("next");
        string level = scene.gm.dailyLevelPackALevels[1], solution = scene.gm.dailyLevelsASolutions[1];
        Assert.Equal(1, scene.gm.selectedLevel);
        Assert.Equal(level, scene.gm.currentLevel);
        Assert.NotEqual(level, scene.gm.dailyLevelPackALevels[0]);
        // Slot 2 is still empty: only the slots reached so far have been generated.
        Assert.Equal("IIIIIIIIIIIIIIIIIIIIIIIII", scene.gm.dailyLevelPackALevels[2]);
        assertOnlyOnBoard(scene, 4);
        // The solution is turned with the level: blocks stand on the same cells, and each knight
        // has its goal.
        Assert.Equal(level.Select(cell => cell == 'Z'), solution.Select(cell => cell == 'Z'));
        Assert.Equal(level.Count(cell => "AJM".Contains(cell)), solution.Count(cell => cell == 'J'));
        Assert.Equal(level.Count(cell => "BKN".Contains(cell)), solution.Count(cell => cell == 'N'));
        // With slot 1 emptied and regenerated, the same level and solution come back, so the
        // result depends on the date and the slot.
        scene.gm.dailyLevelPackALevels[1] = "IIIIIIIIIIIIIIIIIIIIIIIII";
        scene.gm.generateADailyLevel(0);
        Assert.Equal(level, scene.gm.dailyLevelPackALevels[1]);
        Assert.Equal(solution, scene.gm.dailyLevelsASolutions[1]);
        // Pack 7 gives a different level for the same slot.
        scene.gm.selectedLevelPack = 7;
        scene.gm.generateADailyLevel(0);
        Assert.NotEqual(level, scene.gm.dailyLevelPackBLevels[1]);
        // getLevelPacksProgress hands back the live array, so this write changes the game's own
        // row 6, which clearDailyLevels resets to all X.
        scene.gm.getLevelPacksProgress()[6] = "OXXXXXXXXXXXXXXXXXXXXXXXX";
        scene.gm.clearDailyLevels();
        Assert.All(scene.gm.dailyLevelPackALevels.Concat(scene.gm.dailyLevelsBSolutions), slot => Assert.Equal("IIIIIIIIIIIIIIIIIIIIIIIII", slot));
        Assert.Equal("XXXXXXXXXXXXXXXXXXXXXXXXX", scene.gm.getLevelPacksProgress()[6]);
    }

    [Fact]
    public void aLevelIsCompleteWhenItsKnightsStandOnTheirGoals(){
        Scene scene = newScene();
        GM gm = scene.gm;
        gm.currentLevelSolution = "IIIIIIEEEIIZZEIIJZEIIIIII";
        void check(bool complete, string level){
            gm.currentLevel = level;
            // The meta level is rebuilt from each new currentLevel before the check.
            gm.makeMetaLevel();
            Assert.Equal(complete, gm.checkIfLevelIsComplete());
        }
        check(true, "IIIIIIYTEIIZZEIIJZEIIIIII");
        check(false, "IIIIIIAEEIIZZEIILZEIIIIII");
        check(false, "IIIIIIAEEIIZZEIICZEIIIIII");
        // In this example clearPossibleMoves turns F, P and T back into C, D and E and leaves Y as
        // it is.
        gm.currentLevel = "IIIIIFPTYIIZZEIIJZEIIIIII";
        gm.clearPossibleMoves();
        Assert.Equal("IIIIICDEYIIZZEIIJZEIIIIII", gm.currentLevel);
    }

    [Fact]
    public void aClearedLevelMarksTheProgressAndShowsThePanel(){
        Scene scene = newScene();
        scene.gm.selectedLevelPack = 1;
        scene.gm.selectedLevel = 6;
        // Only the cell of pack 1 at index 6 turns from X to O.
        scene.gm.levelCleared();
        Assert.Equal("EXXXXEOXXXEXXXXEEEEEEEEEE", scene.gm.getLevelPacksProgress()[1]);
        Assert.True(scene.layout.levelClear.activeSelf);
        // Row 1 has 12 cells that are not E, so one cleared level reads "1/12".
        Assert.Equal("1/12", scene.layout.levelPackProgressTexts[1].text);
    }

    [Fact]
    public void aMoveAfterThePacksLastLevelShowsThePackCleared(){
        Scene scene = newScene();
        scene.open(0, 4);
        // Every level of pack 0 is already O, so the next move leads to the pack-cleared view
        // instead of another level.
        scene.gm.getLevelPacksProgress()[0] = "EEOOOEEOOOEEOOOEEEEEEEEEE";
        scene.press("next");
        Assert.Same(scene.gm.levelPackCleared, scene.camera.end);
        // After a second of easing toward x = 10 the camera has passed halfway but has not yet
        // arrived.
        Assert.InRange(scene.camera.transform.position.x, 5f, 10f);
        Assert.False(scene.gm.levelPack.activeSelf);
        Assert.False(scene.layout.levelPackText.activeSelf);
        Assert.Equal("PAWN Pack Cleared!", scene.layout.levelPackClearedTextTitle.text);
        Assert.Equal("OXXXX", scene.gm.levelPacksCleared);
        Assert.Equal("OXXX", scene.gm.levelPacksUnlocked);
        // Clearing pack 0 also shows the PAWNS achievement object.
        Assert.True(scene.achievements.achievements[(int)AchievementManager.Achievement.PAWNS].activeSelf);
    }

    [Fact]
    public void packsUnlockAndClearOnceAtTheirCounts(){
        Scene scene = newScene();
        GM gm = scene.gm;
        string[] progress = gm.getLevelPacksProgress();
        // Sets one pack's row, selects that pack and reports what checkIfLevelPackCompleted
        // returns.
        bool check(int pack, string row){
            gm.selectedLevelPack = pack;
            progress[pack] = row;
            return gm.checkIfLevelPackCompleted();
        }
        Assert.False(check(0, "EEOXXEEXXXEEXXXEEEEEEEEEE"));
        // A single cleared level of pack 0 raises no panel but acquires ALORIL, the first
        // achievement.
        Assert.Equal("OXXXXXXXXXX", scene.achievements.acquiredAchievements);
        // In pack 1, 6 of 12 cleared does nothing, 9 unlocks the next pack, and all 12 clear it.
        Assert.False(check(1, "EOOOOEOOXXEXXXXEEEEEEEEEE"));
        Assert.True(check(1, "EOOOOEOOOOEOXXXEEEEEEEEEE"));
        Assert.Equal("BISHOP Pack Unlocked!", scene.layout.levelPackClearedTextTitle.text);
        Assert.Equal("XOXX", gm.levelPacksUnlocked);
        Assert.Equal("XXXXX", gm.levelPacksCleared);
        Assert.True(check(1, "EOOOOEOOOOEOOOOEEEEEEEEEE"));
        Assert.Equal("ROOK Pack Cleared!", scene.layout.levelPackClearedTextTitle.text);
        Assert.Equal("XOXXX", gm.levelPacksCleared);
        // A second check of a pack already marked cleared returns false, so the panel appears only
        // once.
        Assert.False(check(1, "EOOOOEOOOOEOOOOEEEEEEEEEE"));
        Assert.True(check(3, "OOOOOOOOOOOOOOOOXXXXEEEEE"));
        Assert.True(check(4, "OOOOOOOOOOOOOOOOOOOOOOOOO"));
        // Clearing pack 4 as well shows the final title, and ROOKS, DAILY and KINGS are acquired
        // by then.
        Assert.Equal("CONGRATULATIONS!", scene.layout.levelPackClearedTextTitle.text);
        Assert.Equal("OXXOXXXOXXO", scene.achievements.acquiredAchievements);
        // Pack 6, a daily pack, raises nothing.
        Assert.False(check(6, "OOOOOOOOOOOOOOOOOOOOOOOOO"));
    }

    [Fact]
    public void theSaveBringsBackProgressAndTodaysDailyLevels(){
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Every scene in this test reads the save that the scene before it wrote on quit.
        Scene first = newScene(folder);
        first.open(6, 0);
        first.gm.selectedLevelPack = 0;
        first.gm.selectedLevel = 2;
        first.gm.levelCleared();
        first.gm.checkIfLevelPackCompleted();
        first.gm.levelPacksCleared = "OXXXX";
        first.gm.levelPacksUnlocked = "OXXX";
        first.quit();

        Scene second = newScene(folder);
        Assert.Equal("EEOXXEEXXXEEXXXEEEEEEEEEE", second.gm.getLevelPacksProgress()[0]);
        Assert.Equal("OXXXX", second.gm.levelPacksCleared);
        Assert.Equal("OXXX", second.gm.levelPacksUnlocked);
        Assert.Equal(first.gm.dailyLevelPackALevels, second.gm.dailyLevelPackALevels);
        Assert.Equal(first.gm.dailyLevelsASolutions, second.gm.dailyLevelsASolutions);
        Assert.True(second.achievements.achievements[(int)AchievementManager.Achievement.ALORIL].activeSelf);
        Assert.Equal("1/9", second.layout.levelPackProgressTexts[0].text);

        // A start on a new local day within the same UTC day keeps the daily levels.
        second.quit();
        string zone = Environment.GetEnvironmentVariable("TZ");
        // Etc/GMT+12 is 12 hours behind UTC and Etc/GMT-14 is 14 hours ahead, so the local date
        // differs from the UTC date whatever the hour.
        Environment.SetEnvironmentVariable("TZ", DateTime.UtcNow.Hour < 12 ? "Etc/GMT+12" : "Etc/GMT-14");
        // Clearing the cache makes TimeZoneInfo.Local read TZ again; the finally restores the zone
        // so that later tests see the usual one.
        TimeZoneInfo.ClearCachedData();
        Scene shifted;
        try {
            shifted = newScene(folder);
        } finally {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
        Assert.Equal(first.gm.dailyLevelPackALevels, shifted.gm.dailyLevelPackALevels);

        // A save of an earlier day keeps the progress but not the daily levels.
        shifted.gm.lastPlayedDate = "January-01-2000";
        shifted.quit();
        Scene third = newScene(folder);
        Assert.Equal("EEOXXEEXXXEEXXXEEEEEEEEEE", third.gm.getLevelPacksProgress()[0]);
        Assert.Equal("IIIIIIIIIIIIIIIIIIIIIIIII", third.gm.dailyLevelPackALevels[0]);
        // That start rewrites the save at once, with today's date on its first line.
        Assert.Equal(third.gm.today, File.ReadLines(Path.Combine(folder, "save.txt")).First());
    }

    [Fact]
    public void deferredClearingRemovesThePiecesOnceTheWaitHasPassed(){
        Scene scene = newScene();
        scene.open(0, 4);
        GameObject[] pieces = scene.gm.currentPieces.Cast<GameObject>().ToArray();
        // A wait of 0.5 s is 30 frames at 1/60 s, so the pieces are still there after 20 frames
        // and gone after 40.
        scene.gm.setTimeToWait(0.5f);
        scene.gm.setDestroying(true);
        scene.run(20);
        Assert.Equal(pieces.Length, scene.gm.currentPieces.Count);
        scene.run(20);
        Assert.Empty(scene.gm.currentPieces);
        // The cleared pieces are deactivated, not only removed from currentPieces.
        Assert.All(pieces, piece => Assert.False(piece.activeSelf));
    }
}
