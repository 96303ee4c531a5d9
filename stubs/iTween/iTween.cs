// Stand-in for the iTween tweening library: moves, scales or fades an object linearly over the
// given time by a coroutine on it; an inactive object gets the end value at once.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class iTween {
	public static void MoveTo(GameObject target, Vector3 position, float time) {
		Vector3 from = target.transform.position;
		tween(target, time, t => target.transform.position = from + (position - from) * t);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Vector3 from = target.transform.localScale;
		tween(target, time, t => target.transform.localScale = from + (scale - from) * t);
	}

	// Sets the alpha of the object's SpriteRenderer and Graphic, if it has them.
	public static void FadeTo(GameObject target, float alpha, float time) {
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
		Graphic graphic = target.GetComponent<Graphic>();
		float spriteFrom = sprite != null ? sprite.color.a : 0f;
		float graphicFrom = graphic != null ? graphic.color.a : 0f;
		tween(target, time, t => {
			if (sprite != null) {
				Color c = sprite.color;
				c.a = spriteFrom + (alpha - spriteFrom) * t;
				sprite.color = c;
			}
			if (graphic != null) {
				Color c = graphic.color;
				c.a = graphicFrom + (alpha - graphicFrom) * t;
				graphic.color = c;
			}
		});
	}

	static void tween(GameObject target, float time, Action<float> apply) {
		if (time <= 0f || !target.activeInHierarchy) {
			apply(1f);
			return;
		}
		iTweenRunner runner = target.GetComponent<iTweenRunner>();
		if (runner == null) runner = target.AddComponent<iTweenRunner>();
		runner.StartCoroutine(run(time, apply));
	}

	static IEnumerator run(float time, Action<float> apply) {
		float elapsed = 0f;
		while (elapsed < time) {
			yield return null;
			elapsed += Time.deltaTime;
			apply(Math.Min(elapsed / time, 1f));
		}
	}
}
