using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On every truck. GameManager fills trackedObjects with the level's stops and end points.
/// </summary>
public class RadarDrive : MonoBehaviour {

	public List<GameObject> trackedObjects;
}
