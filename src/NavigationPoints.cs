using UnityEngine;

/// <summary>
/// The level's waypoints for one soldier and the start point of each team.
/// </summary>
public class NavigationPoints : MonoBehaviour {
	public GameObject[] wayArr = new GameObject[0];
	// -1 while no waypoint is taken.
	public int index = -1;
	public GameObject lastPoint;

	/// <summary>
	/// The start point of the team with that tag: the scene object named tag + "Start".
	/// </summary>
	public Vector3 getStartPoint(string tag) {
		return GameObject.Find(tag + "Start").transform.position;
	}

	/// <summary>
	/// The waypoint after index, or the nearest one to position while index is -1. Past the end
	/// it wraps to the first. It becomes lastPoint.
	/// </summary>
	public Vector3 getPoint(Vector3 position) {
		if (index == -1) {
			float nearest = float.MaxValue;
			for (int i = 0; i < wayArr.Length; i++) {
				if (Vector3.Distance(position, wayArr[i].transform.position) < nearest) {
					nearest = Vector3.Distance(position, wayArr[i].transform.position);
					index = i;
				}
			}
		} else {
			index++;
			if (index >= wayArr.Length)
				index = 0;
		}
		lastPoint = wayArr[index];
		return lastPoint.transform.position;
	}
}
