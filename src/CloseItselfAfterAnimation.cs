/*
 * Close deactivates the GameObject this component sits on, hiding it.
 */
using UnityEngine;

public class CloseItselfAfterAnimation : MonoBehaviour {
    public void Close ()
    {
        gameObject.SetActive(false);
    }
}
