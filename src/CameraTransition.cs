using UnityEngine;
using System.Collections;

public class CameraTransition : MonoBehaviour {

	/// <summary>
	/// Moves the target to random offsets within maxX, maxY of where it was, each frame for time
	/// seconds, then puts it back.
	/// </summary>
	public IEnumerator Shake(GameObject target, float time, float maxX, float maxY) {
		Vector3 start = target.transform.localPosition;
		float elapsed = 0.0f;

		while(elapsed < time) {
			target.transform.localPosition = start + new Vector3(Random.Range(-maxX, maxX), Random.Range(-maxY, maxY), 0.0f);
			elapsed += Time.deltaTime;
			yield return null;
		}

		target.transform.localPosition = start;
	}
}
