/*
 * Component that holds only a private heyzaponce flag, which starts false.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour {
	bool heyzaponce = false;
}
