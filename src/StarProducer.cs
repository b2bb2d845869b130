using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one hidden star every baseThrows to baseThrows + throwsDiff - 1 throws.
/// </summary>
public class StarProducer : MonoBehaviour {

	public Star[] stars;

	public int baseThrows = 4;
	public int throwsDiff = 4;

	protected int nextStar;

	public void init() {
		for(int i = 0; i < stars.Length; i++) {
			stars[i].hide();
		}
		nextStar = baseThrows + (int) (Random.value * throwsDiff);
	}

	public void handleScore(int hits) {
		if(hits < nextStar) {
			return;
		}
		List<Star> hidden = new List<Star>();
		for(int i = 0; i < stars.Length; i++) {
			if(stars[i].isHidden()) {
				hidden.Add(stars[i]);
			}
		}
		// With every star already showing none is added, and the next count is picked anyway.
		if(hidden.Count > 0) {
			hidden[Mathf.Min((int) (Random.value * hidden.Count), hidden.Count - 1)].show();
		}
		nextStar = hits + baseThrows + (int) (Random.value * throwsDiff);
	}
}
