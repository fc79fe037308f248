/*
 * Holds a building's floor sprites: RemoveFloor hides one floor by index, and ActiveBuilding shows
 * the building and all of its floors again.
 */
using UnityEngine;

public class BuildControl : MonoBehaviour {
	public PackedSprite[] mFloors;

	public void RemoveFloor(int floor)
	{
		mFloors[floor].gameObject.SetActive(false);
	}

	public void ActiveBuilding()
	{
		gameObject.SetActive(true);
		foreach(PackedSprite sp in mFloors)
		{
			sp.gameObject.SetActive(true);
		}
	}
}
