/*
 * Builds the whole playable scene in memory and drives it as the engine would. The constructor
 * clears every singleton, creates each object with the field values an inspector would give it,
 * and then sends Awake and Start once all of them exist. After that, run advances time by sending
 * Update, click and press deliver OnMouseDown to buttons, and show and showMainScreen print the
 * state to the console. Every object made through art joins one list in creation order, and send
 * walks that list, so the order of the add calls is the order in which objects wake and update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: creates the objects that the scene would hold, sets their fields as the
/// inspector would, and sends Awake, Start, Update, OnMouseDown and OnApplicationQuit to them.
/// Art is a blank, named GameObject. Board b (0–5) has its centre at x = b % 3, y = 0 for the
/// pack boards and y = -2 for the daily boards.
/// </summary>
public class Scene {

    /// <summary>
    /// Objects made by art, in creation order; send iterates only this list, so objects created
    /// elsewhere, such as the piece prefabs below, never receive messages.
    /// </summary>
    private readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Handles that the start program and the tests use to read and drive the scene after
    /// construction.
    /// </summary>
    public GM gm;
    public InfiniteLoopController loop;
    public cameraMovement camera;
    public layoutController layout;
    public AchievementManager achievements;
    /// <summary>0–2 back and 3–5 forward on boards 0–2, 6–8 back and 9–11 forward on boards 3–5.</summary>
    public GameObject[] movementButtons = new GameObject[12];
    /// <summary>The zero-move buttons on boards 1 and 4.</summary>
    public GameObject[] packButtons = new GameObject[2];

    public Scene(){
        // A new scene in this process starts without the singletons of an earlier one.
        GM.instance = null; InfiniteLoopController.instance = null; cameraMovement.instance = null; layoutController.instance = null;
        // Without this reset, each Awake would find the instance of an earlier scene and
        // deactivate its own new object through Destroy instead of registering it.
        saveFile.instance = null; AchievementManager.instance = null; SoundEffectController.instance = null; SoundEffectController2.instance = null;

        camera = add<cameraMovement>("Main Camera");
        // constantSpeed stays false, so this is a Lerp fraction: each Update closes 3.5% of the
        // remaining distance, and 10 units away becomes 9.65 after one frame.
        camera.speed = 0.035f;
        layout = add<layoutController>("Layout");
        layout.levelClear = art("Level Clear");
        // Starts hidden; layoutController.levelCleared is what shows it.
        layout.levelClear.SetActive(false);
        layout.levelPackText = art("Level Pack Text");
        layout.version = art("Version");
        layout.levelPackClearedTextTitle = add<Text>("Level Pack Cleared Title");
        layout.levelPackClearedText = add<Text>("Level Pack Cleared Text");
        for (int i = 0; i < 6; i++){ layout.levelTexts[i] = add<Text>("Level Text " + i); }
        for (int i = 0; i < 9; i++){ layout.levelPackProgressTexts[i] = add<Text>("Level Pack Progress " + i); }
        add<saveFile>("Save File");
        achievements = add<AchievementManager>("Achievements");
        // Each object is named after its enum member, so object i lines up with character i of
        // acquiredAchievements.
        for (int i = 0; i < 11; i++){ achievements.achievements[i] = art(((AchievementManager.Achievement)i).ToString()); }
        // A single kind, index 0, with two clips, so getRandomSound(0) returns move1 or move2 at
        // random.
        add<SoundEffectController>("Sound Effects").kinds = new[] { new SoundEffectController.Sounds { clips = new[] { new AudioClip { name = "move1" }, new AudioClip { name = "move2" } } } };
        // playSound looks up this AudioSource with GetComponent on every call, so it has to exist
        // before any sound plays.
        add<SoundEffectController2>("Sound Player").gameObject.AddComponent<AudioSource>();

        loop = add<InfiniteLoopController>("Infinite Loop Controller");
        loop.positionList = new Transform[6];
        for (int b = 0; b < 6; b++){ loop.positionList[b] = place("Board " + b, b % 3, b < 3 ? 0 : -2); }
        loop.levelPackPositions = new Transform[9];
        // Pack p has its spot at x = p, y = 3, above the board rows.
        for (int p = 0; p < 9; p++){ loop.levelPackPositions[p] = place("Level Pack " + p, p, 3); }
        for (int i = 0; i < 12; i++){
            // Example: i = 7 gives board 3 + 7 % 3 = 4 and a back button because 7 % 6 = 1 < 3; i
            // = 10 gives board 4 and a next button because 10 % 6 = 4.
            int board = i < 6 ? i % 3 : 3 + i % 3;
            bool back = i % 6 < 3;
            movementButtons[i] = button((back ? "Back " : "Next ") + board, back ? -1 : 1, board);
        }
        // A movementValue of 0 marks these as the zero-move buttons, one on the centre board of
        // each row.
        packButtons[0] = button("Level Pack Button 1", 0, 1);
        packButtons[1] = button("Level Pack Button 4", 0, 4);
        loop.movementButtons = movementButtons;
        loop.otherButtons = packButtons;

        // GM comes last, so that it wakes after the others.
        gm = add<GM>("GM");
        // Camera targets set well apart from the boards: y 10 and y 6 above them, and x 10 to
        // their right.
        gm.arzolas = place("Arzolas", 0, 10);
        gm.titleScreen = place("Title Screen", 0, 6);
        gm.levelPackCleared = place("Level Pack Cleared", 10, 3);
        // One 5×5 grid for each of the six boards, passed as previous, current and next, first for
        // the pack row and then for the daily row.
        gm.previousLevelPositions = cells(0);
        gm.currentLevelPositions = cells(1);
        gm.nextLevelPositions = cells(2);
        gm.previousDailyLevelPositions = cells(3);
        gm.currentDailyLevelPositions = cells(4);
        gm.nextDailyLevelPositions = cells(5);
        gm.levelButtons = cellButtons("Level Button ");
        gm.dailyButtons = cellButtons("Daily Button ");
        // The loop gets a single 50-slot array: pack cell buttons in slots 0–24 and daily cell
        // buttons in slots 25–49.
        loop.levelButtons = new GameObject[50];
        gm.levelButtons.CopyTo(loop.levelButtons, 0);
        gm.dailyButtons.CopyTo(loop.levelButtons, 25);
        gm.levelPack = art("Level Pack");
        gm.brown = new Texture2D { name = "brown" };
        // These prefabs never pass through art, so send skips them; Instantiate names each copy
        // with a "(Clone)" suffix, which the tests match on.
        gm.pieces = new GM.Pieces {
            blueKnight = new GameObject("Blue Knight"), blueKnightOutline = new GameObject("Blue Knight Outline"), blueKnightGoal = new GameObject("Blue Knight Goal"),
            redKnight = new GameObject("Red Knight"), redKnightOutline = new GameObject("Red Knight Outline"), redKnightGoal = new GameObject("Red Knight Goal"),
            yellowKnight = new GameObject("Yellow Knight"), yellowKnightOutline = new GameObject("Yellow Knight Outline"), blockTile = new GameObject("Block Tile"),
        };

        // All Awakes run before any Start, so every instance field is already set when the first
        // Start runs.
        send("Awake");
        send("Start");
    }
    private GameObject art(string name){
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }
    /// <summary>
    /// Creates a named object and attaches one script to it; the component takes the object's name.
    /// </summary>
    private T add<T>(string name) where T : Component, new(){
        return art(name).AddComponent<T>();
    }
    private Transform place(string name, float x, float y){
        Transform transform = art(name).transform;
        transform.position = new Vector3(x, y, 0);
        return transform;
    }
    /// <summary>
    /// Cell i lies in row i / 5 and column i % 5, 0.15 apart and centred on the board: on board 1,
    /// cell 0 is at (0.7, 0.3) and cell 7 at (1, 0.15).
    /// </summary>
    private Transform[] cells(int board){
        Transform[] cells = new Transform[25];
        for (int i = 0; i < 25; i++){
            cells[i] = place("Board " + board + " Cell " + i, board % 3 + (i % 5 - 2) * 0.15f, (board < 3 ? 0 : -2) + (2 - i / 5) * 0.15f);
        }
        return cells;
    }
    private GameObject[] cellButtons(string name){
        GameObject[] buttons = new GameObject[25];
        for (int i = 0; i < 25; i++){
            buttons[i] = add<Clickable>(name + i).gameObject;
            // click reads this collider's enabled flag, so every clickable object needs one.
            buttons[i].AddComponent<Collider2D>();
        }
        return buttons;
    }
    /// <summary>
    /// movementValue is -1 for back, 1 for next and 0 for the zero move; currentAreaPosition gets
    /// the number of the board the button sits on.
    /// </summary>
    private GameObject button(string name, int movementValue, int board){
        InfiniteMovementLoopButton button = add<InfiniteMovementLoopButton>(name);
        button.movementValue = movementValue;
        button.currentAreaPosition = board;
        button.gameObject.AddComponent<Collider2D>();
        return button.gameObject;
    }
    private void send(string methodName){
        // ToArray takes a snapshot, so an object added while a message is being handled waits for
        // the next send; inactive objects, including any that Destroy has deactivated, are
        // skipped.
        foreach (GameObject gameObject in objects.ToArray()){
            if (gameObject.activeSelf){ gameObject.SendMessage(methodName); }
        }
    }
    //Run frames of 1/60 s
    public void run(int frames){
        for (int i = 0; i < frames; i++){
            // The step is a fixed 1/60 s before every Update, so run(60) always stands for one
            // second of game time.
            Time.deltaTime = 1f / 60f;
            send("Update");
        }
    }
    //Pass a click to a button, unless the screen would ignore it
    public bool click(GameObject button){
        // A hidden button, or one whose collider is disabled, is refused and false is returned, so
        // press then runs no frames.
        if (!button.activeSelf || !button.GetComponent<Collider2D>().enabled){
            Console.WriteLine("refused: " + button.name + (button.activeSelf ? " takes no clicks now" : " is not shown"));
            return false;
        }
        button.SendMessage("OnMouseDown");
        return true;
    }
    //0 on the pack boards, 1 on the daily boards
    private int area(){
        // Packs 0–5 play on the upper boards, and 6–8, the daily packs, on the lower ones.
        return gm.selectedLevelPack < 6 ? 0 : 1;
    }
    //Select a level as the level-select screen would, and have the zero-move button build it
    public void open(int pack, int cell){
        gm.selectedLevelPack = pack;
        gm.selectedLevel = cell;
        // packButtons[0] sits on board 1 and packButtons[1] on board 4, so area() chooses the row.
        click(packButtons[area()]);
        run(60);
    }
    //Click back, next or pack on the current board, then run until the move has ended
    public void press(string word){
        GameObject button;
        switch (word){
            // 1 + 6 * area is the back button of the centre board and 4 + 6 * area its next
            // button; a daily pack gives area 1, so buttons 7 and 10, both on board 4.
            case "back": button = movementButtons[1 + 6 * area()]; break;
            case "next": button = movementButtons[4 + 6 * area()]; break;
            case "pack": button = packButtons[area()]; break;
            default: Console.WriteLine("unknown click: " + word + " (back, next or pack)"); return;
        }
        if (click(button)){ run(60); }
    }
    //Print the main screen
    public void showMainScreen(){
        string progress = string.Empty;
        // Each progress text reads cleared/levels, for example "0/9" for the first pack on a fresh
        // save.
        foreach (Text text in layout.levelPackProgressTexts){ progress += " " + text.text; }
        Console.WriteLine("main screen: version " + (layout.version.activeSelf ? "shown" : "hidden") + ", achievements " + achievements.acquiredAchievements + ", progress" + progress);
        Console.WriteLine("camera: " + camera.transform.position);
    }
    //Print the current board
    public void show(){
        // The centre board, 1 or 4, is the one that holds the current level.
        int board = 1 + 3 * area();
        Console.WriteLine("level: pack " + gm.selectedLevelPack + " cell " + gm.selectedLevel + ", " + layout.levelTexts[board].text);
        // currentLevel is printed as 25 characters in five rows of five, top row first; a shorter
        // string would make Substring throw.
        for (int row = 0; row < 5; row++){ Console.WriteLine("  " + gm.currentLevel.Substring(row * 5, 5)); }
        Console.WriteLine("buttons: back " + (movementButtons[1 + 6 * area()].activeSelf ? "on" : "off") + ", next " + (movementButtons[4 + 6 * area()].activeSelf ? "on" : "off"));
        Console.WriteLine("camera: " + camera.transform.position);
        // The pack-cleared texts are printed only while the camera is heading to the pack-cleared
        // spot.
        if (camera.end == gm.levelPackCleared){ Console.WriteLine(layout.levelPackClearedTextTitle.text + "\n" + layout.levelPackClearedText.text.Trim()); }
    }
    //Close the game as the engine does
    public void quit(){
        // saveFile answers this by writing the save, which is how the save test carries data from
        // one scene to the next.
        send("OnApplicationQuit");
    }
}
