/*
 * A Unity component whose Awake does nothing.
 */
using UnityEngine;

public class UserFunction : MonoBehaviour {

	void Awake () {
	}
}
