/*
 * Moves between levels laid out in a loop. A click calls loop, which turns off button input,
 * places a dummy of the destination level through GM, picks the next selected level and sends the
 * camera toward a target Transform. Update first waits out waitBeforeCountdown while holding the
 * camera still. It then counts down transitionWaitTime while the camera moves, and when that ends
 * it calls changeMainLevel once to build the new level, snap the camera and turn input back on.
 * enableButtons shows or hides movement buttons 0 to 11 by how close the level ID is to the last
 * level of the selected pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteLoopController : MonoBehaviour
{
	/// <summary>
	/// Awake keeps the first instance and destroys the GameObject of any later duplicate.
	/// </summary>
	public static InfiniteLoopController instance;
	/// <summary>
	/// Indexed by currentPosition + movementValue, so it must hold every position a move can reach.
	/// </summary>
	public Transform[] positionList;
	public GameObject[] movementButtons;
	public GameObject[] levelButtons;
	public GameObject[] otherButtons;
	public int targetPosition;
	public bool atEnd, nearEnd;
	public Transform[] levelPackPositions;

	public float transitionWaitTime = 0.5f;
	public float clearLevelWaitTime = 1f;
	/// <summary>
	/// Holds -1 when no transition is pending; Update resets it to -1 after changeMainLevel has
	/// run.
	/// </summary>
	private int currentPosition = -1;
	public float speed = 0.035f;
	/// <summary>
	/// Awake zeroes this, so only a write made after Awake delays a transition; while it is
	/// positive, Update holds the camera speed at 0.
	/// </summary>
	public float waitBeforeCountdown;
	private float countdown;
	/// <summary>
	/// Set by loop and cleared right after changeMainLevel runs, so each loop commits the level
	/// only once.
	/// </summary>
	private bool issueCommand;
	/// <summary>
	/// A one-shot flag for the first countdown frame, which plays the sound and starts the camera.
	/// </summary>
	private bool startMoving;
	private int movementValue;

	void Awake()
	{
		countdown = transitionWaitTime;

		waitBeforeCountdown = 0;
		
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);
	}

	/// <summary>
	/// Level buttons are switched on or off as whole objects, while movement and other buttons only
	/// have their Collider2D toggled, so they stay visible but cannot be clicked; objects with no
	/// Collider2D are skipped.
	/// </summary>
	public void setButtonColliders(bool value)
	{
		foreach (GameObject buttonGameObject in levelButtons)
		{
			buttonGameObject.SetActive(value);
		}

		foreach (GameObject buttonGameObject in movementButtons)
		{
			Collider2D collider = buttonGameObject.GetComponent<Collider2D>();
			if (collider != null)
				collider.enabled = value;
		}

		foreach (GameObject buttonGameObject in otherButtons)
		{
			Collider2D collider = buttonGameObject.GetComponent<Collider2D>();
			if (collider != null)
				collider.enabled = value;
		}
	}

    /// <summary>
    /// The pack's last level ID is 8, 11, 15 or 19 for packs 0 to 3, and 24 for any other pack; for
    /// example, pack 1 with level 10 gives nearEnd true and atEnd false, which hides buttons 5 and
    /// 11.
    /// </summary>
    public void enableButtons() {
        int levelPackID = GM.instance.selectedLevelPack;
        int levelID = GM.instance.getLevelID();

        switch (levelPackID) {
            case 0:
                this.atEnd = levelID == 8;
                this.nearEnd = levelID == 7;
                break;
            case 1:
                this.atEnd = levelID == 11;
                this.nearEnd = levelID == 10;
                break;
            case 2:
                this.atEnd = levelID == 15;
                this.nearEnd = levelID == 14;
                break;
            case 3:
                this.atEnd = levelID == 19;
                this.nearEnd = levelID == 18;
                break;
            default:
                this.atEnd = levelID == 24;
                this.nearEnd = levelID == 23;
                break;
        }

        // Level 0 and level 1 are checked before atEnd and nearEnd. Level 0 hides 0–2 and 6–8,
        // while atEnd does the mirror image and hides 3–5 and 9–11.
        if (levelID == 0) {
            this.movementButtons[0].SetActive(false);
            this.movementButtons[1].SetActive(false);
            this.movementButtons[2].SetActive(false);

            this.movementButtons[3].SetActive(true);
            this.movementButtons[4].SetActive(true);
            this.movementButtons[5].SetActive(true);

            this.movementButtons[6].SetActive(false);
            this.movementButtons[7].SetActive(false);
            this.movementButtons[8].SetActive(false);           

            this.movementButtons[9].SetActive(true);
            this.movementButtons[10].SetActive(true);
            this.movementButtons[11].SetActive(true);
        } else if (levelID == 1) {
            this.movementButtons[0].SetActive(false);

            this.movementButtons[1].SetActive(true);
            this.movementButtons[2].SetActive(true);
            this.movementButtons[3].SetActive(true);

            this.movementButtons[4].SetActive(true);
            this.movementButtons[5].SetActive(true);
            this.movementButtons[6].SetActive(false);

            this.movementButtons[7].SetActive(true);
            this.movementButtons[8].SetActive(true);
            this.movementButtons[9].SetActive(true);
            this.movementButtons[10].SetActive(true);
            this.movementButtons[11].SetActive(true);
        } else if (this.atEnd) {
            this.movementButtons[0].SetActive(true);
            this.movementButtons[1].SetActive(true);
            this.movementButtons[2].SetActive(true);

            this.movementButtons[3].SetActive(false);
            this.movementButtons[4].SetActive(false);
            this.movementButtons[5].SetActive(false);

            this.movementButtons[6].SetActive(true);
            this.movementButtons[7].SetActive(true);
            this.movementButtons[8].SetActive(true);

            this.movementButtons[9].SetActive(false);
            this.movementButtons[10].SetActive(false);
            this.movementButtons[11].SetActive(false);
        } else if (this.nearEnd) {
            this.movementButtons[0].SetActive(true);
            this.movementButtons[1].SetActive(true);
            this.movementButtons[2].SetActive(true);

            this.movementButtons[3].SetActive(true);
            this.movementButtons[4].SetActive(true);
            this.movementButtons[5].SetActive(false);

            this.movementButtons[6].SetActive(true);
            this.movementButtons[7].SetActive(true);
            this.movementButtons[8].SetActive(true);

            this.movementButtons[9].SetActive(true);
            this.movementButtons[10].SetActive(true);
            this.movementButtons[11].SetActive(false);
        } else {
            // Every button in the array is shown here, including any past index 11.
            foreach (GameObject go in this.movementButtons) {
                go.SetActive(true);
            }
        }
    }

	/// <summary>
	/// Builds the destination level at position currentPosition + movementValue, so position 2 with
	/// a move of +1 places it at 3; a move of 0 builds nothing.
	/// </summary>
	public void makeDummies(int currentPosition, int movementValue)
	{
		string nextLevel = GM.instance.getTargetLevel (movementValue);

		bool smallMovement = true;

		//skip making a dummy when not moving
		if (movementValue == 0)
			smallMovement = false; 

		//make dummy for nextLevel
		if (smallMovement)
			GM.instance.setLevel (nextLevel, (currentPosition + movementValue));
	}

	/// <summary>
	/// Runs once, from Update, after the countdown ends. The old level is cleared before the
	/// selected level is placed at currentPosition, and the current level and its solution are
	/// copied before makeMetaLevel.
	/// </summary>
	private void changeMainLevel()
	{
        this.enableButtons();

		GM.instance.clearLevel ();
		GM.instance.setLevel (GM.instance.getSelectedLevel (), currentPosition);
		GM.instance.currentLevel = GM.instance.getSelectedLevel();
		GM.instance.currentLevelSolution = GM.instance.getSelectedLevelSolution();
		GM.instance.makeMetaLevel();
		
		layoutController.instance.setCurrentLevelText (currentPosition);
		layoutController.instance.levelClear.SetActive(false);
		
		// With a move of 0, including one zeroed by loop when a pack is completed, the camera
		// stays where it stopped.
		if (movementValue != 0)
		{
			cameraMovement.instance.end = positionList[currentPosition];
			cameraMovement.instance.gameObject.transform.position = positionList[currentPosition].position;
		}

		setButtonColliders (true);
	}

	/// <summary>
	/// The arguments are stored in fields only at the end, because changeMainLevel reads those
	/// fields after the countdown.
	/// </summary>
	public void loop(int currentPosition, int movementValue)
	{
		// The buttons take no clicks until changeMainLevel turns them back on.
		setButtonColliders (false);

        // first make the dummy
		makeDummies (currentPosition, movementValue);

		//then transition to the movement destination
		GM.instance.touchedYellow = false;
		// The destination is chosen now, but changeMainLevel builds it only after the countdown.
		GM.instance.selectedLevel = GM.instance.getAnotherValidLevel(movementValue);

		startMoving = true;
		
		layoutController.instance.setCurrentLevelText (currentPosition + movementValue);

		// Pack completion overrides the move: the camera heads to levelPackCleared, and
		// movementValue becomes 0 so changeMainLevel will not snap it to positionList. makeDummies
		// has already run with the original value.
		if (GM.instance.checkIfLevelPackCompleted())
		{
			cameraMovement.instance.end = GM.instance.levelPackCleared;
			GM.instance.levelPack.SetActive(false);
			layoutController.instance.levelPackText.SetActive(false);
			
			movementValue = 0;
		}
		else if (movementValue != 0)
		{
			cameraMovement.instance.constantSpeed = true;
			// For example, position 3 with a move of -1 targets positionList[2].
			cameraMovement.instance.end = positionList[currentPosition + movementValue];
		}
		else
		{
			cameraMovement.instance.end = levelPackPositions[GM.instance.selectedLevelPack];
		}

		cameraMovement.instance.speed = speed;

		// While a delay is pending the camera is frozen, and Update keeps it at 0 until the delay
		// runs out.
		if (waitBeforeCountdown > 0)
		{
			cameraMovement.instance.speed = 0;
		}


		// Resetting the countdown keeps leftover time from an earlier transition from carrying
		// over.
		countdown = transitionWaitTime;
		issueCommand = true;

		this.currentPosition = currentPosition;
		this.movementValue = movementValue;
	}

	public void changeCountdown(float value)
	{
		countdown = value;
	}

	/// <summary>
	/// Runs in three phases: the delay, then the countdown, then a single commit; the countdown
	/// only decreases once the delay has reached 0.
	/// </summary>
	private void Update()
	{
		if (waitBeforeCountdown > 0)
		{
			waitBeforeCountdown -= Time.deltaTime;
			cameraMovement.instance.speed = 0;
		}
		else
		if (countdown > 0)
		{
			if (startMoving)
			{
				SoundEffectController2.instance.playSound(SoundEffectController.instance.getRandomSound(0));
				
				// A move of 0 uses a fixed 0.035 instead of the speed field.
				if (movementValue != 0)
				{
				cameraMovement.instance.speed = speed;
				}
				else
				{
				cameraMovement.instance.speed = 0.035f;
				
				}
				
				startMoving = false;
			}
			countdown -= Time.deltaTime;
		}
		else if (issueCommand)
		{
			// Turned off before changeMainLevel, which may place the camera directly.
			cameraMovement.instance.constantSpeed = false;

			changeMainLevel();

			issueCommand = false;
			currentPosition = -1;
			movementValue = 0;
		}
	}
}
