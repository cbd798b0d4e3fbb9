/*
 * Runs a 5x5 grid puzzle of coloured pieces, where each level is a 25-character string with one
 * letter per tile in row-major order. setLevel turns a level string into prefabs placed on one of
 * six rows of anchor transforms, and marks each tile's button as clickable or not. getLevelID maps
 * the selected pack and menu slot to an index into the per-pack level and solution arrays. A level
 * counts as complete when currentMetaLevel equals the solution string, and cleared slots are
 * recorded as O in the progress strings. Daily levels are built from a date-derived random seed by
 * scrambling a solved layout, and Update destroys spawned pieces after callers set a delay and the
 * destroying flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Singleton: Awake keeps the first instance in the static field and destroys the game object of
/// any later copy, and the level builders below reach shared helpers through instance.
/// </summary>
public class GM : MonoBehaviour {

    //Variables
    public static GM instance;
    /// <summary>
    /// Awake copies the camera's position and rotation from arzolas, then sets titleScreen as the
    /// camera's end target.
    /// </summary>
    public Transform arzolas, titleScreen;
    /// <summary>
    /// Anchors for the 25 tiles of each grid. Awake copies the six arrays, in the order declared,
    /// into rows 0 to 5 of piecePositions: previous, current and next for regular packs, then the
    /// same three for daily packs.
    /// </summary>
    public Transform[] previousLevelPositions = new Transform[25];
    public Transform[] currentLevelPositions = new Transform[25];
    public Transform[] nextLevelPositions = new Transform[25];
    /// <summary>
    /// Daily grids occupy piecePositions rows 3, 4 and 5.
    /// </summary>
    public Transform[] previousDailyLevelPositions = new Transform[25];
    public Transform[] currentDailyLevelPositions = new Transform[25];
    public Transform[] nextDailyLevelPositions = new Transform[25];
    public Transform levelPackCleared;
    /// <summary>
    /// levelButtons and dailyButtons are indexed by tile 0 to 24. setLevel uses levelButtons when
    /// selectedLevelPack is below 6 and dailyButtons otherwise, toggling each button's Clickable
    /// flag.
    /// </summary>
    public GameObject[] tutorialText, levelButtons, dailyButtons;
    public GameObject generatingLevel, levelPack, tutorial, muted, unmuted;
    /// <summary>
    /// Texture used for the opening camera fade in Start.
    /// </summary>
    public Texture2D brown;
    /// <summary>
    /// -1 means nothing is selected. The pack index runs from 0 (pawn) to 8 (daily C), following
    /// the switch comments below. selectedLevel is a grid slot from 0 to 24 on the pack's menu, not
    /// an array index; getLevelID does that conversion.
    /// </summary>
    public int selectedLevelPack = -1, selectedLevel = -1;
    /// <summary>
    /// Both start at -1 and are only read and written through the small accessor methods below.
    /// </summary>
    private int thereAreOutlinesFromThisPiece = -1, currentSelectedPiece = -1;
    /// <summary>
    /// Both dates are UTC strings in the form "MMMM-dd-yyyy". Awake compares them after saveFile
    /// load has run, and a mismatch wipes the daily packs.
    /// </summary>
    public string today, lastPlayedDate;
    /// <summary>
    /// Duration in seconds passed to the iTween camera fades in Start.
    /// </summary>
    public float openingTime = 2f;
    /// <summary>
    /// Every GameObject that setLevel instantiates is stored here as an object, so clearLevel can
    /// cast each one back and destroy them all together.
    /// </summary>
    public ArrayList currentPieces = new ArrayList();
    /// <summary>
    /// Indexed as [grid row, tile]: row 0 to 5 as filled in Awake, tile 0 to 24 in row-major order.
    /// </summary>
    public Transform[,] piecePositions = new Transform[6, 25];
    /// <summary>
    /// Prefab references serialized for the inspector; setLevel chooses which prefabs to
    /// instantiate from each tile letter.
    /// </summary>
    [System.Serializable] public class Pieces{
        public GameObject blueKnight, blueKnightOutline, blueKnightGoal, redKnight, redKnightOutline, redKnightGoal, yellowKnight, yellowKnightOutline, blockTile, selectedPiece;
    }
    public Pieces pieces;
    public bool doubleClickSamePiece = false, autoSelectPiece = true, tutorialCompleted = false, touchedYellow;
    /// <summary>
    /// While true, Update calls clearLevel every frame.
    /// </summary>
    private bool destroying = false;
    /// <summary>
    /// Seconds still to wait before clearLevel destroys the pieces; each frame it is reduced by
    /// Time.deltaTime.
    /// </summary>
    private float timeToWait = 0f;
    /// <summary>
    /// levelPacksCleared has one character per pack 0 to 4, which becomes O when that pack's
    /// cleared message is shown. In levelPacksUnlocked, index k becomes O when pack k+1 becomes
    /// available: index 0 when pawn is cleared, 1 for bishop, 2 for queen, 3 for king and the daily
    /// packs. currentMetaLevel is the comparable form that makeMetaLevel builds from currentLevel.
    /// </summary>
    public string levelPacksCleared = "XXXXX", levelPacksUnlocked = "XXXX", currentLevel, currentLevelSolution, currentMetaLevel;
    public int piecesMoved = 0, dailyLevelsCleared = 0;
    /// <summary>
    /// Nine progress strings, indexed by pack 0 to 8 and grid slot. X marks a playable uncleared
    /// slot, O a cleared one, and E a slot with no level; pawn's X slots are 2-4, 7-9 and 12-14,
    /// the slots getAnotherValidLevel steps between. Below, each level array and its solution array
    /// pair up by index. Solutions contain only I, Z, E, J and N, meaning blue and red pieces
    /// standing on their own goals, which is the form checkIfLevelIsComplete compares.
    /// </summary>
    private string[] 
        levelPacksProgress = {"EEXXXEEXXXEEXXXEEEEEEEEEE", "EXXXXEXXXXEXXXXEEEEEEEEEE", "EXXXXEXXXXEXXXXEXXXXEEEEE", "XXXXXXXXXXXXXXXXXXXXEEEEE", "XXXXXXXXXXXXXXXXXXXXXXXXX", 
            "XXXXXXXXXXXXXXXXXXXXXXXXX", "XXXXXXXXXXXXXXXXXXXXXXXXX", "XXXXXXXXXXXXXXXXXXXXXXXXX", "XXXXXXXXXXXXXXXXXXXXXXXXX"},
        //Easy Level Packs
        pawnLevelPackLevels = {"IIIIIIAEEIIZZEIICZEIIIIII", "IIIIIIEECIIZZEIIEEAIIIIII", "IIIIIIAEEIICZCIIEEAIIIIII", "IIIIIIEJEIIAZCIIEEJIIIIII", "IIIIIIZJEIIAZCIIEEEIIIIII",
            "IIIIIIZEEIIAZCIICAEIIIIII", "IIIIIIAZEIIDZCIIEZBIIIIII", "IIIIIIMEEIIEZEIIEEKIIIIII", "IIIIIIBEEIIDZEIICEAIIIIII"},
        pawnLevelsSolutions = {"IIIIIIEEEIIZZEIIJZEIIIIII", "IIIIIIEEJIIZZEIIEEEIIIIII", "IIIIIIEEEIIJZJIIEEEIIIIII", "IIIIIIEJEIIEZJIIEEJIIIIII", "IIIIIIZJEIIEZJIIEEEIIIIII",
            "IIIIIIZEEIIEZJIIJEEIIIIII", "IIIIIIEZEIINZJIIEZEIIIIII", "IIIIIINEEIIEZEIIEEJIIIIII", "IIIIIIEEEIINZEIIJEEIIIIII"},
        rookLevelPackLevels = {"IIIIIEBDAIZCECIEBDAIIIIII", "IIIIIEDEEIZDABIKEEEIIIIII", "IIIIIEJEAIEZDDIEKEBIIIIII", "IIIIICBDAIEZEZIDBCAIIIIII", "IIIIIEEDEIZKZEIZJEAIIIIII",
            "IIIIIEECCIZEBZIAAEDIIIIII", "IIIIIMEEKIEEEEIACDBIIIIII", "IIIIIBDBEIACZEIACEDIIIIII", "IIIIIDEZCIEBABIEEDEIIIIII", "IIIIIMEEMIEZEZIKEEKIIIIII",
            "IIIIIZAEDIEEKZIEJDBIIIIII", "IIIIIBCEZIJZZNIZEDAIIIIII"},
        rookLevelsSolutions = {"IIIIIEENEIZJEJIEENEIIIIII", "IIIIIENEEIZNEEIJEEEIIIIII", "IIIIIEJEEIEZNNIEJEEIIIIII", "IIIIIJENEIEZEZINEJEIIIIII", "IIIIIEENEIZJZEIZJEEIIIIII",
            "IIIIIEEJJIZEEZIEEENIIIIII", "IIIIINEEJIEEEEIEJNEIIIIII", "IIIIIENEEIEJZEIEJENIIIIII", "IIIIINEZJIEEEEIEENEIIIIII",
            "IIIIINEENIEZEZIJEEJIIIIII", "IIIIIZEENIEEJZIEJNEIIIIII", "IIIIIEJEZIJZZNIZENEIIIIII"},
        bishopLevelPackLevels = {"IIIIIEEKKIEEZKIMZZEIMMEEI", "IIIIIBCEMIAEZEIZDECICZABI", "IIIIIZEEZIMZKKIMMZKIZEEZI", "IIIIIEECEIBEZCIDZBDIAAEEI", "IIIIICZECIMEBMIEBZZIZDAKI",
            "IIIIIDBEZIZKNEIEJJZIZEADI", "IIIIIDBBCIADCAIACDAICBBDI", "IIIIIENBDIAZCAICZEZIDABCI", "IIIIIEBACICADZIDCBAIBZEDI", "IIIIIBCDZIADAZIZAECIKBDZI",
            "IIIIICDCDIBABAIABABIDCDCI", "IIIIICZEMIDMBKIAZEZIECBZI", "IIIIIMBZCIBZBBIDBDDIEDEZI", "IIIIIEDEZIBCBMIABZZICEMCI", "IIIIIEEEEIKMKMIMKMKIEEEEI",
            "IIIIIMECBIZBMCICMBZIEZZEI"},
        bishopLevelsSolutions = {"IIIIIEEJJIEEZJINZZEINNEEI", "IIIIIEJENIEEZEIZNEJIJZEEI", "IIIIIZEEZINZJJINNZJIZEEZI", "IIIIIEEJEIEEZJINZENIEEEEI", "IIIIIJZEJINEENIEEZZIZNEJI",
            "IIIIINEEZIZJNEIEJJZIZEENI", "IIIIINEEJIENJEIEJNEIJEENI", "IIIIIENENIEZJEIJZEZINEEJI", "IIIIIEEEJIJENZINJEEIEZENI", "IIIIIEJNZIENEZIZEEJIJENZI",
            "IIIIIJNJNIEEEEIEEEEINJNJI", "IIIIIJZENINNEJIEZEZIEJEZI", "IIIIINEZJIEZEEINENNIENEZI", "IIIIIENEZIEJENIEEZZIJENJI", "IIIIIEEEEIJNJNINJNJIEEEEI",
            "IIIIINEJEIZENJIJNEZIEZZEI"},
        queenLevelPackLevels = {"IIIIIMZEEKMZEZKMZEZKMEEZK", "IIIIIMMMMEZZEEZZEEZZEKKKK", "IIIIIAAEDDZZYZZZZYZZCCEBB", "IIIIIKZEEZKEYYMEYYMMKZEEZ",
            "IIIIIKEZBLYYMYZZABYEOELEM", "IIIIIEKZOEZBOBZZALAZEMZLE", "IIIIILZBEMBOYZEAZEYYOLAZK", "IIIIIEYYBELZMZOEKYAYMYZEK",
            "IIIIIAYECYZZBZMZZOZYZZBCE", "IIIIIZYEKZEYYAOLBYEZMZYMK", "IIIIIEKOYZLZYBAYAOZEEKZMY", "IIIIIEAEZOKZAAKEOYYZKZYYO",
            "IIIIIZZZKMYEYYZYEYYZZZZMK", "IIIIIMYAZLZOYLBKEBYZEZZEM", "IIIIIZBKEBEMZYLYYMYYELYZM", "IIIIILBAOZYZELEEOKZAZAEOB",
            "IIIIIYEBZELOZKYZBAYOOALAE", "IIIIIYLZABZBMYEAEYLZLOZBD", "IIIIIEABLLAYEOZOZYZBOBLEA", "IIIIIKDCEAAEAEBOOZZZYKZZZ"},
        queenLevelsSolutions = {"IIIIINZEEJNZEZJNZEZJNEEZJ", "IIIIINNNNEZZEEZZEEZZEJJJJ", "IIIIIEEENNZZEZZZZEZZJJEEE", "IIIIIJZEEZJEEENEEENNJZEEZ",
            "IIIIIJEZEJEENEZZEEEENEJEN", "IIIIIEJZNEZENEZZEJEZENZJE", "IIIIIJZEENENEZEEZEEENJEZJ", "IIIIIEEEEEJZNZNEJEEENEZEJ",
            "IIIIIEEEJEZZEZNZZNZEZZEJE", "IIIIIZEEJZEEEENJEEEZNZENJ", "IIIIIEJNEZJZEEEEENZEEJZNE", "IIIIIEEEZNJZEEJENEEZJZEEN",
            "IIIIIZZZJNEEEEZEEEEZZZZNJ", "IIIIINEEZJZNEJEJEEEZEZZEN", "IIIIIZEJEEENZEJEENEEEJEZN", "IIIIIJEENZEZEJEENJZEZEENE",
            "IIIIIEEEZEJNZJEZEEENNEJEE", "IIIIIEJZEEZENEEEEEJZJNZEN", "IIIIIEEEJJEEENZNZEZENEJEE", "IIIIIJNJEEEEEEENNZZZEJZZZ"},
        kingLevelPackLevels = {"OYYYBEALZEBLZOAEZOAEBYYYL", "YYEYYYZKZYAOYOAZKZKEEYMYE", "AKAKAEZKZEEYEYEYYYYYOZOZO", "EYAYOZKYKZMEZEMZKYKZEYAYO", "EMYEZYZMYEYKZMYEYKZYZEYKE",
            "EYMYEYZMZYKKZKKYZMZYEYMYE", "LZAEYYBLYEMANZOYBLYELZAEY", "EEYYMYYMZYKZYKYYMZYYYKYEE", "YBZBYEYZYEKEYEKMZLZMZMLMZ", "ZMKMZEYYYEEKZKEAYKYAOZYZO",
            "EYOYEOZYZOBZOZBCKYKCAAEAA", "OEYEAZOYKZBYJYBEKZOEAYZYO", "ZYKYZYOEOYAZLZAEAEAEYKOKY", "OZEZOBKYAMZYYEZAMYBKLZEZL", "LEBELZYZYZBEAEBAZOZALOAOL",
            "MZELEZYNZKENBMYLZMBZEKYZM", "YENEBMZEZMZLYLZJZEZJBENEY", "ZAKBEEAOZYLOYOLYZOAEEBKAZ", "EAYYEBOLZYKZZMJBOLZYEAYYE", "KZKYEZYLEZKLMZMYEZYAEZMAZ",
            "OZADBYKZYEZYLYAYKZYEOZADB", "MEYEZLMYLBYZBZYBJYMOZEYEK", "EYMYEBZYZBKOLOKYZAZYEYMYE", "YYMYZEAOBEKLZLKEBOAEZYMYY", "YEMEYYOZOYLBZBLAZEZABLMLB"},
        kingLevelsSolutions = {"NEEEEEEJZEEJZNEEZNEEEEEEJ", "EEEEEEZJZEENENEZJZJEEENEE", "EJEJEEZJZEEEEEEEEEEENZNZN", "EEEENZJEJZNEZENZJEJZEEEEN",
            "ENEEZEZNEEEJZNEEEJZEZEEJE", "EENEEEZNZEJJZJJEZNZEEENEE", "JZEEEEEJEENENZNEEJEEJZEEE", "EEEENEENZEJZEJEENZEEEJEEE",
            "EEZEEEEZEEJEEEJNZJZNZNJNZ", "ZNJNZEEEEEEJZJEEEJEENZEZN", "EENEENZEZNEZNZEJJEJJEEEEE", "NEEEEZNEJZEEJEEEJZNEEEZEN",
            "ZEJEZENENEEZJZEEEEEEEJNJE", "NZEZNEJEENZEEEZENEEJJZEZJ", "JEEEJZEZEZEEEEEEZNZEJNENJ", "NZEJEZENZJENENEJZNEZEJEZN",
            "EENEENZEZNZJEJZJZEZJEENEE", "ZEJEEEENZEJNENJEZNEEEEJEZ", "EEEEEENJZEJZZNJENJZEEEEEE", "JZJEEZEJEZJJNZNEEZEEEZNEZ",
            "NZENEEJZEEZEJEEEJZEENZENE", "NEEEZJNEJEEZEZEEJENNZEEEJ", "EENEEEZEZEJNJNJEZEZEEENEE", "EENEZEENEEJJZJJEENEEZENEE",
            "EENEEENZNEJEZEJEZEZEEJNJE"},
        knightLevelPackLevels = {"IIIIIIMEKIIEEEIIMEKIIIIII", "IIIIIKEEMIKEEMIKEEMIIIIII", "ZZZZZZZEEZMMZEZMMKKZZZKKZ", "ZZZZZZEKKZMZZZKMZEZKZMMZZ", "ZZZZZZEYLZZAZZKYBYYDZMZZZ",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
        knightLevelsSolutions = {"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""};
    //Daily Levels
    public string[]
        dailyLevelPackALevels = new string[25],
        dailyLevelPackBLevels = new string[25],
        dailyLevelPackCLevels = new string[25],
        dailyLevelsASolutions = new string[25],
        dailyLevelsBSolutions = new string[25],
        dailyLevelsCSolutions = new string[25];
    //Variables for making random levels
    private int[] maxMovements = { 2, 5, 9, 12, 14, 17, 21, 27, 31, 34, 38, 44, 52, 58, 62, 65, 69, 75, 79, 82, 84, 87, 91, 94, 96 },
        validMovements = { 7, 11, 8, 10, 12, 5, 9, 11, 13, 6, 12, 14, 7, 13, 2, 12, 16, 3, 13, 15, 17, 0, 4, 10, 14, 16, 18, 1, 11, 17, 19, 2, 12, 18, 
       1, 7, 17, 21, 0, 2, 8, 18, 20, 22, 1, 3, 5, 9, 15, 19, 21, 23, 2, 4, 6, 16, 22, 24, 3, 7, 17, 23, 6, 12, 22, 5, 7, 13, 23, 6, 8, 10, 14, 20,
       24, 7, 9, 11, 21, 8, 12, 22, 11, 17, 10, 12, 18, 11, 13, 15, 19, 12, 14, 16, 13, 17 };

    //Additive Level Value
    public int getAnotherValidLevel(int newValue){
        // Returns the grid slot reached by moving newValue slots from selectedLevel, jumping over
        // E slots in the pack's layout. For pawn, 4+1 gives 5, which maps to 7; 7-1 gives 6, which
        // maps to 4; 9+1 gives 10, which maps to 12; and 12-1 gives 11, which maps to 9.
        switch (selectedLevelPack){
            case 0:
                switch (selectedLevel + newValue){
                    case 5: return 7;
                    case 6: return 4;
                    case 10: return 12;
                    case 11: return 9;
                    default: return selectedLevel + newValue;
                }
            // Rook leaves column 0 empty, so a sum of 5 can come from slot 4 moving forward or
            // slot 6 moving back. The check on selectedLevel picks slot 6 or slot 4 accordingly,
            // and 10 is handled the same way.
            case 1:
                switch (selectedLevel + newValue){
                    case 5: if (selectedLevel == 4){ return 6; } else{ return 4; }
                    case 10: if (selectedLevel == 9){ return 11; } else{ return 9; }
                    default: return selectedLevel + newValue;
                }
            // Bishop fills four rows up to slot 19, so the boundary at 15 needs the same forward
            // and backward handling.
            case 2:
                switch (selectedLevel + newValue){
                    case 5: if (selectedLevel == 4){ return 6; } else{ return 4; }
                    case 10: if (selectedLevel == 9){ return 11; } else{ return 9; }
                    case 15: if (selectedLevel == 14){ return 16; } else{ return 14; }
                    default: return selectedLevel + newValue;
                }
            // Queen uses slots 0 to 19 and every other pack uses all 25, so these slots are
            // contiguous and the plain sum is returned.
            default: return selectedLevel + newValue;
        }
    }
    //Get LevelID from Pack.
    public int getLevelID(){
        // Subtracts the number of E slots that come before the selected slot. Pawn: slot 2 gives
        // 0, slot 7 gives 3, slot 12 gives 6, slot 14 gives 8. Rook: slot 1 gives 0, slot 6 gives
        // 4, slot 14 gives 11. Bishop: slot 19 gives 15.
        switch (selectedLevelPack){
            case 0:
                if (selectedLevel < 5){ return selectedLevel - 2; } else if (selectedLevel < 10){ return selectedLevel - 4; } else { return selectedLevel - 6; }
            case 1:
                if (selectedLevel < 5){ return selectedLevel - 1; } else if (selectedLevel < 10){ return selectedLevel - 2; } else if (selectedLevel < 15){ return selectedLevel - 3; } else { return selectedLevel - 4; }
            case 2:
                if (selectedLevel < 5){ return selectedLevel - 1; } else if (selectedLevel < 10){ return selectedLevel - 2; } else if (selectedLevel < 15){ return selectedLevel - 3; } else { return selectedLevel - 4; }
            // For queen, king, knight and the daily packs the slot and the array index are the
            // same.
            default: return selectedLevel;
        }
    }
    //Get the specific position in the diamond list of the current level
    public string getLevelTextID(){
        // Builds "- " followed by a row letter and a 1-based column taken from the level ID. Rows
        // hold 3 levels for pawn, 4 for rook and bishop, and 5 otherwise: pawn ID 4 gives "- B2",
        // and queen ID 12 gives "- C3".
        int levelID = getLevelID();
        string levelTextID = "- ";
        switch (selectedLevelPack){
            case 0://Pawn
                if (levelID < 3){ levelTextID += "A"; } else if (levelID < 6){ levelTextID += "B"; } else{ levelTextID += "C"; }
                levelTextID += "" + (levelID % 3 + 1);
                return levelTextID;
            case 1://Rook
                if (levelID < 4){ levelTextID += "A"; } else if (levelID < 8){ levelTextID += "B"; } else{ levelTextID += "C"; }
                levelTextID += "" + (levelID % 4 + 1);
                return levelTextID;
            case 2://Bishop
                if (levelID < 4){ levelTextID += "A"; } else if (levelID < 8){ levelTextID += "B"; } else if(levelID < 12){ levelTextID += "C"; } else{ levelTextID += "D"; }
                levelTextID += "" + (levelID % 4 + 1);
                return levelTextID;
            case 3://Queen
                if (levelID < 5){ levelTextID += "A"; } else if (levelID < 10){ levelTextID += "B"; } else if (levelID < 15){ levelTextID += "C"; } else{ levelTextID += "D"; }
                levelTextID += "" + (levelID % 5 + 1);
                return levelTextID;
            // Up to five rows of five; ID 24 gives "- E5".
            default://King & Knight & Daily
                if (levelID < 5){ levelTextID += "A"; } else if (levelID < 10){ levelTextID += "B"; } else if (levelID < 15){ levelTextID += "C"; } else if(levelID < 20){ levelTextID += "D"; } else{ levelTextID += "E"; }
                levelTextID += "" + (levelID % 5 + 1);
                return levelTextID;
        }
    }
    //Make Meta Levels where Yellow and Red are equal to Blue.
    public void makeMetaLevel(){
        // Produces the form compared against the solution. Outline letters F, G and H become the
        // blue goal C, P, Q and R become the red goal D, T, U and V become E, and a free-standing
        // yellow piece Y also becomes E. Every other letter is copied as is, so a tile G becomes C
        // and a tile J stays J.
        string temporalMetaLevel = string.Empty;
        for (int i = 0; i < 25; i++){
            switch (string.Empty + currentLevel[i]){
                case "F": temporalMetaLevel += "C"; break; case "G": temporalMetaLevel += "C"; break; case "H": temporalMetaLevel += "C"; break;//Blue
                case "P": temporalMetaLevel += "D"; break; case "Q": temporalMetaLevel += "D"; break; case "R": temporalMetaLevel += "D"; break;//Red
                case "T": temporalMetaLevel += "E"; break; case "U": temporalMetaLevel += "E"; break; case "V": temporalMetaLevel += "E"; break; case "Y": temporalMetaLevel += "E"; break;//Yellow
                default: temporalMetaLevel += string.Empty + currentLevel[i]; break;
            }
            currentMetaLevel = temporalMetaLevel;
        }
    }
    //Change a char at a given position with a new char.
    public string changeCharAtPosition(string stringToChange, int newCharPosition, string newChar){
        // Builds a new string one character at a time and leaves the input untouched. A position
        // outside 0 to Length-1 returns an unchanged copy, and because newChar is inserted as
        // given, a longer or empty string changes the length.
        string tempString = string.Empty;
        for(int i = 0; i < stringToChange.Length; i++){
            if(i != newCharPosition){tempString += string.Empty + stringToChange[i];} else{tempString += newChar;}
        }
        return tempString;
    }
    //Get What Piece is Rendering Tiles
    public int areThereOutlines(){
        // Returns whatever piece value was last stored, or -1 if none has been stored yet.
        return thereAreOutlinesFromThisPiece;
    }
    //Change What Piece is Rendering Tiles
    public void changeIfThereAreOutlines(int piece){
        thereAreOutlinesFromThisPiece = piece;
    }
    //Clear PossibleMoves from a Level
    public void clearPossibleMoves(){
        // Removes outline markers from currentLevel itself, mapping G to C, Q to D and U to E.
        // Unlike makeMetaLevel it leaves Y alone, so yellow pieces stay on the board.
        string tempString = string.Empty;
        for(int i = 0; i < 25; i++){
            switch (string.Empty + currentLevel[i]){
                case "F": tempString += "C"; break; case "G": tempString += "C"; break; case "H": tempString += "C"; break;//Blue
                case "P": tempString += "D"; break; case "Q": tempString += "D"; break; case "R": tempString += "D"; break;//Red
                case "T": tempString += "E"; break; case "U": tempString += "E"; break; case "V": tempString += "E"; break;//Yellow
                default: tempString += string.Empty + currentLevel[i]; break;
            }
        }
        currentLevel = tempString;
    }
    //Change the position of the currentSelectedPiece
    public void setCurrentSelectedPiece(int selectedPiece){
        // setCurrentSelectedPiece and changeCurrentSelectedPiece write the same field.
        currentSelectedPiece = selectedPiece;
    }
    //Get the position of the currentSelectedPiece
    public int getCurrentSelectedPiece(){
        return currentSelectedPiece;
    }
    //Check if the level is complete or if you still need to move some pieces.
    public bool checkIfLevelIsComplete(){
        // Requires an exact string match, so makeMetaLevel must run after the last board change,
        // and currentLevelSolution must already be set because calling Equals on a null string
        // throws.
        if(currentLevelSolution.Equals(currentMetaLevel)){return true;}
        return false;
    }
    //Check if a Level Pack is completed check if it needs to unlock any additional packs.
    public bool checkIfLevelPackCompleted(){
        // The knight pack (5) and the daily packs (6 to 8) never unlock or clear anything here.
        if(selectedLevelPack > 4){return false;}
        // Counts the O characters in the pack's progress string, which is the number of cleared
        // levels in that pack.
        int piecesCounter = 0;
        for(int i = 0; i < 25; i++){
            if((string.Empty + levelPacksProgress[selectedLevelPack][i]).Equals("O")){
                piecesCounter++;
            }
        }
        switch (selectedLevelPack){
            case 0:
                // A count of exactly 1 requests the pack's first-level achievement. The full count
                // of 9 matches pawn's nine X slots.
                if(piecesCounter == 1){
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.ALORIL);
                }
                else if((string.Empty+levelPacksCleared[0]).Equals("X") && piecesCounter == 9){
                    layoutController.instance.levelPackClearedTextTitle.text = "PAWN Pack Cleared!";
                    layoutController.instance.levelPackClearedText.text = "\nYou Have Completed All the Levels in the PAWN Level Pack! Nicely done!\n\nROOK Level Pack Is Now Available!\n\n";
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.PAWNS);
                    levelPacksCleared = changeCharAtPosition(levelPacksCleared, 0 , "O");
                    levelPacksUnlocked = changeCharAtPosition(levelPacksUnlocked, 0 , "O");
                    return true;
                }
                break;
            case 1:
                if(piecesCounter == 1){
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.KRYUKOV);
                }else{
                    // The unlock check runs first. At 9 or more the bishop pack is unlocked; the
                    // cleared message at 12 only fires on a call where the unlock flag is already
                    // O, so each call shows at most one message.
                    if((string.Empty+levelPacksUnlocked[1]).Equals("X") && piecesCounter >= 9){
                        layoutController.instance.levelPackClearedTextTitle.text = "BISHOP Pack Unlocked!";
                        layoutController.instance.levelPackClearedText.text = "\nCongratulations on Clearing Most of the Levels in the ROOK Level Pack!\n\nBISHOP Level Pack Is Now Available!\n\n";
                        levelPacksUnlocked = changeCharAtPosition(levelPacksUnlocked, 1, "O");
                        return true;
                    }
                    else if((string.Empty+levelPacksCleared[1]).Equals("X") && piecesCounter == 12){
                        layoutController.instance.levelPackClearedTextTitle.text = "ROOK Pack Cleared!";
                        layoutController.instance.levelPackClearedText.text = "\nYou Have Completed All the Levels in the ROOK Level Pack!\n\nSee? You Are Getting the Hang of It.\n\n";
                        AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.ROOKS);
                        levelPacksCleared = changeCharAtPosition(levelPacksCleared, 1 , "O");
                        return true;
                    }
                }
                break;
            case 2:
                if(piecesCounter == 1){
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.SILVERMAN);
                }else{
                    // Bishop unlocks queen at 12 or more cleared levels and counts as cleared at
                    // all 16.
                    if((string.Empty+levelPacksUnlocked[2]).Equals("X") && piecesCounter >= 12){
                        layoutController.instance.levelPackClearedTextTitle.text = "QUEEN Pack Unlocked!";
                        layoutController.instance.levelPackClearedText.text = "\nCongratulations on Clearing Most of the Levels in the BISHOP Level Pack!\n\nQUEEN Level Pack Is Now Available!\n\n";
                        levelPacksUnlocked = changeCharAtPosition(levelPacksUnlocked, 2, "O");
                        return true;
                    }
                    else if((string.Empty+levelPacksCleared[2]).Equals("X") && piecesCounter == 16){
                        layoutController.instance.levelPackClearedTextTitle.text = "BISHOP Pack Cleared!";
                        layoutController.instance.levelPackClearedText.text = "\nYou Have Completed All the Levels in the BISHOP Level Pack!\n\nMy, Way to Go! Aren't You the Smart One?\n\n";
                        AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.BISHOPS);
                        levelPacksCleared = changeCharAtPosition(levelPacksCleared, 2 , "O");
                        return true;
                    }
                }
                break;
            case 3:
                if(piecesCounter == 1){
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.GLIMNE);
                }else{
                    // Queen unlocks king at 16 or more, and that same step requests the
                    // daily-levels achievement; the pack counts as cleared at all 20.
                    if((string.Empty+levelPacksUnlocked[3]).Equals("X") && piecesCounter >= 16){
                        layoutController.instance.levelPackClearedTextTitle.text = "KING Pack Unlocked!";
                        layoutController.instance.levelPackClearedText.text = "Congratulations on Clearing Most of the Levels in the QUEEN Level Pack!\n\nKING Level Pack Is Now Available!\n\nAlso... Daily Levels Are Unlocked!\n";
                        AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.DAILY);
                        levelPacksUnlocked = changeCharAtPosition(levelPacksUnlocked, 3, "O");
                        return true;
                    }
                    else if((string.Empty+levelPacksCleared[3]).Equals("X") && piecesCounter == 20){
                        layoutController.instance.levelPackClearedTextTitle.text = "QUEEN Pack Cleared!";
                        layoutController.instance.levelPackClearedText.text = "\nYou Have Completed All the Levels in the QUEEN Level Pack!\n\nNot a Surprise Given How Capable You Are.\n\n";
                        AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.QUEENS);
                        levelPacksCleared = changeCharAtPosition(levelPacksCleared, 3 , "O");
                        return true;
                    }
                }
                break;
            case 4:
                if(piecesCounter == 1){
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.GARDNER);
                }else if((string.Empty+levelPacksCleared[4]).Equals("X") && piecesCounter == 25){
                    layoutController.instance.levelPackClearedTextTitle.text = "CONGRATULATIONS!";
                    layoutController.instance.levelPackClearedText.text = "You Have Cleared the KING Level Pack, the Hardest One in the Game!\nThank You Very Much For Making it This Far!" +
                        "\n\nLet This Be the Beggining of More to Come. Once Again, THANK YOU.\n- Dana Marsh -\n";
                    AchievementManager.instance.unlockAchievementRequest(AchievementManager.Achievement.KINGS);
                    levelPacksCleared = changeCharAtPosition(levelPacksCleared, 4, "O");
                    return true;
                }
                break;
        }
        // True means the layoutController title and text were just filled in for a message; false
        // means nothing changed.
        return false;
    }
    //Level is acomplished so that position of the progress list changes into O
    public void levelCleared(){
        // Writes O at selectedLevel, which is the grid slot rather than the level ID, matching how
        // the progress strings are laid out. It then tells layoutController.
        levelPacksProgress[selectedLevelPack] = changeCharAtPosition(levelPacksProgress[selectedLevelPack], selectedLevel, "O");
        layoutController.instance.levelCleared();
    }
    //Currently Loaded Level in a Given String
    public string getSelectedLevelSolution(){
        // Chooses the solution array by pack and indexes it with getLevelID. An unknown pack
        // returns an error text instead of throwing.
        switch (selectedLevelPack){
            case 0://Pawn
                return pawnLevelsSolutions[getLevelID()];
            case 1://Rook
                return rookLevelsSolutions[getLevelID()];
            case 2://Bishop
                return bishopLevelsSolutions[getLevelID()];
            case 3://Queen
                return queenLevelsSolutions[getLevelID()];
            case 4://King
                return kingLevelsSolutions[getLevelID()];
            case 5://Knight
                return knightLevelsSolutions[getLevelID()];
            case 6://Daily Pack A
                return dailyLevelsASolutions[getLevelID()];
            case 7://Daily Pack B
                return dailyLevelsBSolutions[getLevelID()];
            case 8://Daily Pack C
                return dailyLevelsCSolutions[getLevelID()];
            default: return "Error Getting Level Solution";
        }
    }
    //Get a Valid Level After the Current Level + whatever additive Value was Placed into this function.
    public string getTargetLevel(int additiveValue){
        // additiveValue is added to the level ID, not the slot, because IDs are contiguous. Pawn
        // slot 4 has ID 2, and +1 gives ID 3, the level shown at slot 7. An ID outside the array
        // throws IndexOutOfRangeException.
        switch (selectedLevelPack){
            case 0: return pawnLevelPackLevels[getLevelID() + additiveValue];
            case 1: return rookLevelPackLevels[getLevelID() + additiveValue];
            case 2: return bishopLevelPackLevels[getLevelID() + additiveValue];
            case 3: return queenLevelPackLevels[getLevelID() + additiveValue];
            case 4: return kingLevelPackLevels[getLevelID() + additiveValue];
            case 5: return knightLevelPackLevels[getLevelID() + additiveValue];
            case 6: return dailyLevelPackALevels[getLevelID() + additiveValue];
            case 7: return dailyLevelPackBLevels[getLevelID() + additiveValue];
            case 8: return dailyLevelPackCLevels[getLevelID() + additiveValue];
            default: return "Error Getting Target Level";
        }
    }
    //Currently Loaded Level in a Given String
    public string getSelectedLevel(){
        // Same lookup as getTargetLevel with an offset of 0.
        switch (selectedLevelPack){
            case 0: return pawnLevelPackLevels[getLevelID()];
            case 1: return rookLevelPackLevels[getLevelID()];
            case 2: return bishopLevelPackLevels[getLevelID()];
            case 3: return queenLevelPackLevels[getLevelID()];
            case 4: return kingLevelPackLevels[getLevelID()];
            case 5: return knightLevelPackLevels[getLevelID()];
            case 6: return dailyLevelPackALevels[getLevelID()];
            case 7: return dailyLevelPackBLevels[getLevelID()];
            case 8: return dailyLevelPackCLevels[getLevelID()];
            default: return "Error Getting Selected Level";
        }
    }
    //Spawns a level on a given File
    public void setLevel(string level, int position){
        for(int i = 0; i < 25; i++){
            switch (string.Empty + level[i]){
                case "A":
                    currentPieces.Add(Instantiate(pieces.blueKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    // Regular packs 0 to 5 use levelButtons and daily packs 6 to 8 use
                    // dailyButtons; every case below repeats this choice.
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "B":
                    currentPieces.Add(Instantiate(pieces.redKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "C":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    break;
                case "D":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    break;
                case "E":
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    break;
                // Combined tiles instantiate two objects, the goal first and then the outline or
                // piece on top, and both go into currentPieces so both are destroyed.
                case "F":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.blueKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "G":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.redKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "H":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.yellowKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "I":
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    break;
                case "J":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.blueKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "K":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.redKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "L":
                    currentPieces.Add(Instantiate(pieces.blueKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.yellowKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "M":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.blueKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "N":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.redKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "O":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.yellowKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "P":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.blueKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "Q":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.redKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "R":
                    currentPieces.Add(Instantiate(pieces.redKnightGoal, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    currentPieces.Add(Instantiate(pieces.yellowKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "T":
                    currentPieces.Add(Instantiate(pieces.blueKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "U":
                    currentPieces.Add(Instantiate(pieces.redKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "V":
                    currentPieces.Add(Instantiate(pieces.yellowKnightOutline, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "Y":
                    currentPieces.Add(Instantiate(pieces.yellowKnight, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = true; }
                    break;
                case "Z":
                    currentPieces.Add(Instantiate(pieces.blockTile, piecePositions[position, i].position, piecePositions[position, i].rotation));
                    if (selectedLevelPack < 6) { levelButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    else { dailyButtons[i].gameObject.GetComponent<Clickable>().clickable = false; }
                    break;
            }
        }
    }
    //Clears the Level by removing all pieces
    public void clearLevel(){
        // Runs once per frame from Update while destroying is true. For example, a wait of 0.5
        // seconds at the 60 fps set in Awake lasts about 30 frames before the else branch runs.
        if(timeToWait > 0){
            timeToWait -= Time.deltaTime;
        }else{
            // The count is read once before the loop, and the list is cleared afterwards so the
            // destroyed objects are not used again.
            for (int i = currentPieces.Count, tempCounter = 0; tempCounter < i; tempCounter++){
                Destroy((GameObject)currentPieces[tempCounter]);
            }
            currentPieces.Clear();
            // Resetting the flag stops Update from calling clearLevel every frame.
            setDestroying(false);
        }
    }
    //Set whether the level is currently clearing
    public void setDestroying(bool value){
        // Callers set timeToWait before turning this on. If it is turned on while timeToWait is 0,
        // the pieces are destroyed on the next Update.
        destroying = value;
    }
    //Set a time to wait before destroying pieces
    public void setTimeToWait(float time){
        timeToWait = time;
    }
    //Gets the string on the Mobile Level Selection Screen
    public string[] getLevelPacksProgress(){
        // Arrays are reference types, so the caller gets the live array, and its edits change this
        // state directly.
        return levelPacksProgress;
    }
    //Change the string on the Mobile Level Selection Screen
    public void changeLevelPacksProgress(string[] progress){
        // Replaces the whole array. Packs index it up to 8, so the new array needs at least nine
        // entries.
        levelPacksProgress = progress;
    }
    //Change the currentSelectedPiece using position
    public void changeCurrentSelectedPiece(int position){
        currentSelectedPiece = position;
    }
    //Rotates the given Level by the given rotation value
    private string rotateLevel(string level, string solutionCopy, out string solution, int rotationValue){
        // Treats both strings as a 5x5 grid where tile r*5+c is row r, column c, and applies the
        // same permutation to each so the level and its solution stay aligned. Case 1 builds row 0
        // from column 0 read from bottom to top (20, 15, 10, 5, 0), a quarter turn clockwise. Case
        // 2 reverses the string, a half turn. Case 3 builds row 0 from column 4 read from top to
        // bottom, a quarter turn counterclockwise.
        string rotatedLevel = string.Empty, rotatedSolution = string.Empty;
        switch(rotationValue){
            case 0:
                solution = solutionCopy;
                return level;
            case 1:
                rotatedLevel = string.Empty + level[20] + level[15] + level[10] + level[5] + level[0] + level[21] + level[16] + level[11] + level[6] + level[1]
                    + level[22] + level[17] + level[12] + level[7] + level[2] + level[23] + level[18] + level[13] + level[8] + level[3] + level[24] + level[19] + level[14] + level[9] + level[4];
                rotatedSolution = string.Empty + solutionCopy[20] + solutionCopy[15] + solutionCopy[10] + solutionCopy[5] + solutionCopy[0] + solutionCopy[21] + solutionCopy[16] + solutionCopy[11] + solutionCopy[6] + solutionCopy[1]
                    + solutionCopy[22] + solutionCopy[17] + solutionCopy[12] + solutionCopy[7] + solutionCopy[2] + solutionCopy[23] + solutionCopy[18] + solutionCopy[13] + solutionCopy[8] + solutionCopy[3] + solutionCopy[24] + solutionCopy[19] + solutionCopy[14] + solutionCopy[9] + solutionCopy[4];
                break;
            case 2:
                rotatedLevel = string.Empty + level[24] + level[23] + level[22] + level[21] + level[20] + level[19] + level[18] + level[17] + level[16] + level[15]
                    + level[14] + level[13] + level[12] + level[11] + level[10] + level[9] + level[8] + level[7] + level[6] + level[5] + level[4] + level[3] + level[2] + level[1] + level[0];
                rotatedSolution = string.Empty + solutionCopy[24] + solutionCopy[23] + solutionCopy[22] + solutionCopy[21] + solutionCopy[20] + solutionCopy[19] + solutionCopy[18] + solutionCopy[17] + solutionCopy[16] + solutionCopy[15]
                    + solutionCopy[14] + solutionCopy[13] + solutionCopy[12] + solutionCopy[11] + solutionCopy[10] + solutionCopy[9] + solutionCopy[8] + solutionCopy[7] + solutionCopy[6] + solutionCopy[5] + solutionCopy[4] + solutionCopy[3] + solutionCopy[2] + solutionCopy[1] + solutionCopy[0];
                break;
            case 3:
                rotatedLevel = string.Empty + level[4] + level[9] + level[14] + level[19] + level[24] + level[3] + level[8] + level[13] + level[18] + level[23]
                    + level[2] + level[7] + level[12] + level[17] + level[22] + level[1] + level[6] + level[11] + level[16] + level[21] + level[0] + level[5] + level[10] + level[15] + level[20];
                rotatedSolution = string.Empty + solutionCopy[4] + solutionCopy[9] + solutionCopy[14] + solutionCopy[19] + solutionCopy[24] + solutionCopy[3] + solutionCopy[8] + solutionCopy[13] + solutionCopy[18] + solutionCopy[23]
                    + solutionCopy[2] + solutionCopy[7] + solutionCopy[12] + solutionCopy[17] + solutionCopy[22] + solutionCopy[1] + solutionCopy[6] + solutionCopy[11] + solutionCopy[16] + solutionCopy[21] + solutionCopy[0] + solutionCopy[5] + solutionCopy[10] + solutionCopy[15] + solutionCopy[20];
                break;
            // Any other value prints a message and leaves both outputs as empty strings.
            default:
                print("There was an error rotating a daily level, or making it.");
                break;
        }
        solution = rotatedSolution;
        return rotatedLevel;
    }
    //Removes Pieces as we remove them from other places by moving them from other positions.
    private string whatToRemove(string level, int currentPos){//During the level creation we choose what to remove only if what is indicated on the above conditionals.
        // After a piece leaves currentPos, the tile goes back to its base: J, K and L become the
        // blue goal C, M, N and O become the red goal D, and A, B and Y become the plain tile E.
        string tempLevel = level;
        if ("JKL".Contains(string.Empty + level[currentPos])){ //Fill tile with Cyan
            tempLevel = instance.changeCharAtPosition(tempLevel, currentPos, "C");
        } else if ("MNO".Contains(string.Empty + level[currentPos])){ //Fill tile with Magenta
            tempLevel = instance.changeCharAtPosition(tempLevel, currentPos, "D");
        } else if ("ABY".Contains(string.Empty + level[currentPos])){ //Fill tile with White
            tempLevel = instance.changeCharAtPosition(tempLevel, currentPos, "E");
        }
        return tempLevel;
    }
    //Adds Pieces to as we move other Pieces.
    private string whatToPut(string level, int currentPos, int targetPos){//When moving levels and building the level we use this method.
        // The colour group of the source letter decides the piece, and the target's base tile
        // decides the combined letter. For example, a blue piece from J moving onto D becomes M. A
        // target that is not C, D or E is left unchanged.
        string tempLevel = level;
        if ("AJM".Contains(string.Empty + level[currentPos])){ //A Blue Piece is on the current position?
            switch(string.Empty + level[targetPos]) { //Fill target by checking the tile
                case "E": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "A"); break; //A Blue Piece at the target.
                case "C": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "J"); break; //A Blue Piece By an Exit.
                case "D": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "M"); break; //A Blue Piece Above an Exit.
            }
        } else if ("BKN".Contains(string.Empty + level[currentPos])){ //A Red Piece is on the current position?
            switch(string.Empty + level[targetPos]) { //Fill target by checking the tile
                case "E": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "B"); break; //A Red Piece at the target.
                case "C": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "K"); break; //A Red Piece By an Exit.
                case "D": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "N"); break; //A Red Piece Above an Exit.
            }
        } else if ("YLO".Contains(string.Empty + level[currentPos])){ //A Yellow Piece is on the current position?
            switch(string.Empty + level[targetPos]) { //Fill target by checking the tile
                case "E": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "Y"); break; //A Yellow Piece at the target.
                case "C": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "L"); break; //A Yellow Piece By an Exit.
                case "D": tempLevel = instance.changeCharAtPosition(tempLevel, targetPos, "O"); break; //A Yellow Piece Above an Exit.
            }
        }
        return tempLevel;
    }
    //Gets a piece and reviews its moves, if it finds an empty tile it will move/update and then change WhatToRemove
    private string moveAPiece(string level, int position){
        string tempLevel = level;
        int iterateInitialPoint = 0, iterateMaxPoint = 0;
        //Optimization based on graph model of the levels:
        //Each tile has a position and we can check the max number of movements, as well as what tiles CAN lead to from that position.
        //This prevents us from running the most expensive function multiple times.
        if(position != 0){
            iterateInitialPoint = maxMovements[position - 1];
            iterateMaxPoint = maxMovements[position];
        }else{
            iterateInitialPoint = 0;
            iterateMaxPoint = maxMovements[0];
        }
        for(int i = iterateInitialPoint; i < iterateMaxPoint; i++){
            // Each candidate draws a fresh Random.Range, whose upper bound is exclusive, and a
            // move happens only when the draw equals the current index and the target is free (C,
            // D or E). After a move the source becomes C, D or E, which whatToPut and whatToRemove
            // both ignore, so each call moves at most one piece and may move none. Tiles without a
            // piece are returned unchanged.
            if ( i == UnityEngine.Random.Range(iterateInitialPoint, iterateMaxPoint) && "CDE".Contains(string.Empty + tempLevel[validMovements[i]])){
                tempLevel = whatToPut(tempLevel, position, validMovements[i]);
                tempLevel = whatToRemove(tempLevel, position);
            }
        }
        return tempLevel;
    }
    //Creates a level from scratch basic.
    private string createValidLevel(out string solution, int date){
        // The seed fixes the whole random sequence, so the same date and slot rebuild the same
        // level and solution.
        UnityEngine.Random.seed = date;
        string level = string.Empty, tempSolution = string.Empty;
        // The upper bounds are exclusive: 5 to 8 blocks, 2 or 3 empty tiles, and 3 to 5 each of
        // blue and red pieces. Yellow gets the rest, from 4 to 12; for example 6, 2, 4 and 3 leave
        // 10 yellow. The counts always add up to 25.
        int blockTilesCounter = UnityEngine.Random.Range(5, 9),
            emptyTilesCounter = UnityEngine.Random.Range(2, 4),
            blueKnightsCounter = UnityEngine.Random.Range(3, 6),
            redKnightsCounter = UnityEngine.Random.Range(3, 6),
            yellowKnightsCounter = 25 - blockTilesCounter - emptyTilesCounter - redKnightsCounter - blueKnightsCounter;
        for(int i = 0; i < 25; i++){ //max = 25
            // When the chosen kind has run out, i-- retries the same tile. Because the counts add
            // up to 25, the loop ends with every tile filled.
            switch (UnityEngine.Random.Range(0, 5)){
                case 0:
                    if (blockTilesCounter > 0){
                        level += 'Z'; tempSolution += "Z"; blockTilesCounter--;
                    } else { i--; }
                    break;
                case 1:
                    if (emptyTilesCounter > 0){
                        level += 'E'; tempSolution += "E"; emptyTilesCounter--;
                    } else{ i--; }
                    break;
                case 2:
                    if (yellowKnightsCounter > 0){
                        // Yellow pieces go into the level as Y but into the solution as E,
                        // matching makeMetaLevel. Blue and red pieces start as J and N, already on
                        // their own goals, so the solution string records this starting layout
                        // before any scrambling.
                        level += 'Y'; tempSolution += 'E'; yellowKnightsCounter--;
                    } else{ i--; }
                    break;
                case 3:
                    if (redKnightsCounter > 0){
                        level += 'N'; tempSolution += "N"; redKnightsCounter--;
                    } else{ i--; }
                    break;
                case 4:
                    if (blueKnightsCounter > 0){
                        level += 'J'; tempSolution += "J"; blueKnightsCounter--;
                    } else{ i--; }
                    break;
            }
        }
        // Runs 400 to 499 sweeps, each calling moveAPiece on tiles 0 to 24 in order. A piece that
        // moves to a higher tile can move again later in the same sweep.
        for (int i = UnityEngine.Random.Range(400, 500); i > 0; i--){
            for (int j = 0; j < 25; j++){
                level = moveAPiece(level, j);
            }
        }
        // tempSolution is passed by value as the source and also receives the rotated result, so
        // the solution is read before it is overwritten. The rotation, 0 to 3 quarter turns, is
        // applied to both strings.
        level = rotateLevel(level, tempSolution, out tempSolution, UnityEngine.Random.Range(0, 4));
        solution = tempSolution;
        return level;
    }
    //Create a Daily Level in case there hasnt been created one today for the DailyPack.
    public void generateADailyLevel(int target){
        // The seed is these eight date digits followed by the slot index plus an offset: 0 for
        // pack A, 25 for B and 50 for C, so the three packs get different seeds for the same slot.
        // For example, slot 3 of pack B appends "28" before Int32.Parse.
        string datetime = System.DateTime.UtcNow.ToString("MMyyyydd");
        switch (selectedLevelPack){
            case 6: //A
                // clearDailyLevels writes the string of 25 I's as a marker. A slot is generated
                // only while it still holds that marker, so later calls on the same day reuse the
                // stored level.
                if(dailyLevelPackALevels[selectedLevel + target].Equals("IIIIIIIIIIIIIIIIIIIIIIIII")){ //We create them all at once so no need to check for more than 1 position.
                    dailyLevelPackALevels[selectedLevel + target] = createValidLevel(out dailyLevelsASolutions[selectedLevel + target], Int32.Parse(string.Empty + datetime + (selectedLevel + target)));
                }
                break;
            case 7: //B
                if (dailyLevelPackBLevels[selectedLevel + target].Equals("IIIIIIIIIIIIIIIIIIIIIIIII")){
                    dailyLevelPackBLevels[selectedLevel + target] = createValidLevel(out dailyLevelsBSolutions[selectedLevel + target], Int32.Parse(string.Empty + datetime + (selectedLevel + target + 25)));
                }
                break;
            case 8: //C
                if (dailyLevelPackCLevels[selectedLevel + target].Equals("IIIIIIIIIIIIIIIIIIIIIIIII")){
                    dailyLevelPackCLevels[selectedLevel + target] = createValidLevel(out dailyLevelsCSolutions[selectedLevel + target], Int32.Parse(string.Empty + datetime + (selectedLevel + target + 50)));
                }
                break;
        }
    }
    //Clears the given DailyLevels at a new day.
    public void clearDailyLevels(){
        // Resets all 25 slots of the three daily packs, levels and solutions alike, to the marker
        // that generateADailyLevel looks for. It also resets their progress to all X, so every
        // daily slot becomes playable and uncleared.
        for(int i = 0; i < 25; i++){
            dailyLevelPackALevels[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
            dailyLevelsASolutions[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
            dailyLevelPackBLevels[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
            dailyLevelsBSolutions[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
            dailyLevelPackCLevels[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
            dailyLevelsCSolutions[i] = "IIIIIIIIIIIIIIIIIIIIIIIII";
        }
        levelPacksProgress[6] = "XXXXXXXXXXXXXXXXXXXXXXXXX";
        levelPacksProgress[7] = "XXXXXXXXXXXXXXXXXXXXXXXXX";
        levelPacksProgress[8] = "XXXXXXXXXXXXXXXXXXXXXXXXX";
    }

    //Unity built in method
    private void Awake(){
        //Always be sure to render at 60 fps
        Application.targetFrameRate = 60;

        //If there is no instance of this script make it the FIRST object!
        if (instance == null){
            // The first instance becomes the shared one; another copy destroys its own game
            // object.
            instance = this;
        }else if (instance != this){ //If there is already an instance then destroy it
            Destroy(gameObject);
        }
        // Runs before the date comparison below, which reads lastPlayedDate.
        saveFile.instance.load(); //Load Daily Level Information
        //Init camera
        cameraMovement.instance.end = arzolas;
        // The camera starts exactly at arzolas. end is then reassigned to titleScreen, replacing
        // the arzolas value set just above.
        cameraMovement.instance.gameObject.transform.position = arzolas.transform.position;
        cameraMovement.instance.gameObject.transform.rotation = arzolas.transform.rotation;
        cameraMovement.instance.end = titleScreen;
        //Make the version visible
        layoutController.instance.showVersion = true;
        //Set all the positions
        for (int i = 0; i < 25; i++){
            // Fills the 6x25 lookup once so setLevel can reach any grid by row number.
            piecePositions[0, i] = previousLevelPositions[i];
            piecePositions[1, i] = currentLevelPositions[i];
            piecePositions[2, i] = nextLevelPositions[i];
            piecePositions[3, i] = previousDailyLevelPositions[i];
            piecePositions[4, i] = currentDailyLevelPositions[i];
            piecePositions[5, i] = nextDailyLevelPositions[i];
        }
        //Check what day is this in order to clear some player data.
        today = DateTime.UtcNow.ToString("MMMM-dd-yyyy");
        // Compares UTC date strings, the day generateADailyLevel seeds from, so any change of day,
        // forward or back, clears the daily levels and saves at once.
        if (!today.Equals(lastPlayedDate)){ //If it is a new day then reinstall daily levels.
            // Clears the daily packs, records today's date and saves at once, so the cleared state
            // and the new date are stored together.
            clearDailyLevels();
            lastPlayedDate = today;
            saveFile.instance.save();
        }
    }
    private void Start(){
        // Start runs after every Awake in the scene, so the singletons used here are set by then.
        AchievementManager.instance.checkAcquiredAchievements(); //Check what achievements the player has.
        layoutController.instance.changeLevelPackProgress(); //Change the main screen levels progress.
        //Fade Camera to brown for opening animation
        iTween.CameraFadeAdd(brown);
        iTween.CameraFadeFrom(1f, openingTime);
        iTween.CameraFadeTo(0f, openingTime);
    }
    private void Update(){
        // Destroying the pieces is spread over frames: clearLevel counts down the delay on each
        // call and removes the pieces once it runs out.
        if(destroying){ //Check if we are currently clearing a level
            clearLevel();
        }
    }
}
