using UnityEngine;

/// <summary>
/// On every truck. GameManager sets isEnabled on the truck being driven and clears it on the one
/// it leaves.
/// </summary>
public class CarStatus : MonoBehaviour {

	public bool isEnabled;
}
