/*
 * Routes presses to the matching Scope with the up and grab flags, starts and stops the Korpus,
 * and swaps face parts by emotion. showOczy shows one random matching part in both oczy and usta;
 * SURPRISED also opens a 1 to 1.5 s window that canShowNormal waits out. setAutoJuggling starts
 * the Korpus at once and puts both Scopes on auto after a 1 to 1.3 s delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Juggler : MonoBehaviour {



	public int jugglerId;

	public string jugglerName = "MOUSTACHED";

	public Scope leftScope;
	public Scope rightScope;

	public Korpus korpus;

	public List<Eyes> oczy;
	public List<Eyes> usta;

	protected bool playing = true;

	private float lastTime;

	private float changeBase = 2.0f;

	private float nextTimeout = 2.0f;

	public GameObject lockObj;

	protected Color lockedColor = new Color(0.3f, 0.3f, 0.3f, 0.7f);

	protected bool autoJuggling;

	public bool unlockedByStars = true;
	public bool unlockedByLike;

	public GameObject ballPrefab;

	public void start() {
		korpus.start();
	}

	public void showOczy(Emotion emotion) {
		showPart(emotion, oczy);
		showPart(emotion, usta);
		if(emotion == Emotion.SURPRISED) {
			lastTime = Time.time;
			nextTimeout = 1.0f + Random.value * 0.5f;
		}
	}

	public void setLocked() {
		playing = false;
		// Locking stops play and dims every child sprite to translucent grey before showing
		// lockObj.
		SpriteRenderer[] rnds = GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < rnds.Length; i++) {
			rnds[i].color = lockedColor;
		}
		lockObj.SetActive(true);
	}

	public bool canShowNormal() {
		return Time.time - lastTime > nextTimeout;
	}

	public void handleLost() {
		showOczy(Emotion.ANGRY);
		playing = false;
	}

	public void setAutoJuggling() {
		Debug.Log("Setting auto: " + Time.time);
		autoJuggling = true;
		start();
		StartCoroutine(scheduledStart(1.0f + Random.value * 0.3f));
	}

	private IEnumerator scheduledStart(float t) {
		yield return new WaitForSeconds(t);
		Debug.Log("Starting auto " + Time.time);
		leftScope.setAuto();
		rightScope.setAuto();
	}

	/// <summary>
	/// Parts tagged with the emotion are collected; if none match, the current display stays,
	/// otherwise exactly the picked one stays active.
	/// </summary>
	protected void showPart(Emotion em, List<Eyes> ey) {
		List<Eyes> ey1 = new List<Eyes>();
		for(int i = 0; i < ey.Count; i++) {
			if(ey[i].emotion == em) {
				ey1.Add(ey[i]);
			}
		}
		if(ey1.Count == 0) {return;}
		// Random.value can be 1, so the index is clamped to the last part.
		int ind = Mathf.Min((int) (Random.value * ey1.Count), ey1.Count - 1);
		Eyes eye = ey1[ind];
		for(int i = 0; i < ey.Count; i++) {
			ey[i].gameObject.SetActive(ey[i] == eye);
		}
	}

	public void handleDone() {
		playing = false;
		hideScopes(false);
	}

	public bool handlePressed(bool left, bool up, bool shouldGrab) {
		// Every press resets the face to NORMAL before the Scope decides.
		showOczy(Emotion.NORMAL);
		if(left) {
			return leftScope.handlePressed(shouldGrab, up);
		} else {
			return rightScope.handlePressed(shouldGrab, up);
		}
	}

	public void stop() {
		korpus.stop();
	}

	public void hideScopes(bool immed) {
		if(immed) {
			leftScope.hideImmed();
			rightScope.hideImmed();
		} else {
			leftScope.hide();
			rightScope.hide();
		}
	}

	public void showScopes() {
		leftScope.show();
		rightScope.show();
	}
}
