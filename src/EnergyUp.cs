/*
 * Animates an effect object upward from its position, swaying sideways along a freshly randomized
 * curve, until it reaches a UI target's height, then bursts and removes itself.
 */
using UnityEngine;
using System.Collections;

public class EnergyUp : MonoBehaviour {

	public RectTransform FinishPosition;
	public Transform myTr;
	public AnimationCurve randomCurve;
	public ParticleSystem lineEffect;
	public ParticleSystem boomEffect;
	public float speed = 0.3F;
	public float min = -1F;
	public float max = 1F;

	// Use this for initialization
	void Start () {
	}
	
	public void EnergyUpEffect(RectTransform fp){
		FinishPosition = fp;
		// The coroutine is started by name, so renaming moveEffect breaks this call.
		StartCoroutine("moveEffect");
	}

	IEnumerator moveEffect(){
		lineEffect.gameObject.SetActive (true);
		float maxTimer = 10F;
		Vector3 startTransform = myTr.position;
		Keyframe key_1 = new Keyframe ();
		Keyframe key_2 = new Keyframe ();
		Keyframe key_3 = new Keyframe ();
		key_1.time = UnityEngine.Random.Range(0.1f, 0.2f);
		key_1.value = UnityEngine.Random.Range (min, max);
		key_2.time = UnityEngine.Random.Range(0.3f, 0.4f);
		key_2.value = UnityEngine.Random.Range (min, max);
		key_3.time = UnityEngine.Random.Range(0.5f, 0.7f);
		key_3.value = UnityEngine.Random.Range (min, max);

		// Keys 1 to 3 are overwritten, so the curve needs at least four keys.
		randomCurve.MoveKey (1, key_1);
		randomCurve.MoveKey (2, key_2);
		randomCurve.MoveKey (3, key_3);

		float curTime = 0f;
		while (curTime < maxTimer) {
			if (CheckDestroy ()) {
				break;
			}
			// Sideways offset is the curve value at elapsed time; height rises by speed every
			// step, independent of frame time.
			myTr.position = new Vector2 (startTransform.x + randomCurve.Evaluate (curTime), myTr.position.y + speed);
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		lineEffect.Stop ();
		boomEffect.gameObject.SetActive (true);
		// The delay leaves 0.75 seconds for the burst effect to play.
		Destroy (myTr.gameObject,0.75f);
	}

	public bool CheckDestroy() {
		if (FinishPosition.position.y <= myTr.position.y) {
			return true;
		} else {
			return false;
		}
	}
}
