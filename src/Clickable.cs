using UnityEngine;

/// <summary>
/// Marks whether a board cell's button takes clicks; GM.setLevel sets it for each cell.
/// </summary>
public class Clickable : MonoBehaviour {
    public bool clickable;
}
