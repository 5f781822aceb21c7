/*
 * A MonoBehaviour whose per-frame Update hook is empty, so it does nothing.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	void Update () {
		
	}
}
