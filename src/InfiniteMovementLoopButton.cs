/*
 * On click, it refreshes the movement buttons, generates a daily level when the area position is
 * 4, then starts a loop transition.
 */
using UnityEngine;

public class InfiniteMovementLoopButton : MonoBehaviour
{
	public int movementValue;
    public int currentAreaPosition = -1;
	
    private void OnMouseDown()
	{
        InfiniteLoopController.instance.enableButtons();
        if (this.currentAreaPosition == 4) {
            GM.instance.generateADailyLevel(this.movementValue);
        }
        InfiniteLoopController.instance.loop(currentAreaPosition, movementValue);
	}
}
