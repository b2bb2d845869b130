/*
 * Shows the level-completed summary. When a next-item prefab is given, it also stages a reveal:
 * the item and rotable start at zero scale, grow after 0.3 s with a sound, and the item gets a
 * punch 0.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using BRARIVEL.FaceGuess.Presentation;
using GameToolkit.Localization;

public class LevelCompletedScreen : View {

	public Text levelCompetedNumber;
	public Text starsNumber;

	public RectTransform nextItem;
	public RectTransform nextPos;
	public RectTransform rotable;
	public GameObject nextItemArrow;

	public Text allLevelsL;

	public LocalizedText levelTitle;

	public LocalizedText allNormal;
	public LocalizedText allExtreme;


	protected Vector3 newItemScale = new Vector3(1.5f, 1.5f, 1f);

	public void init(int level, GameObject nextItemPrefab, int stars, bool allLevels, bool normal){
		levelCompetedNumber.text = levelTitle.Value + " " + (level + 1).ToString();

		// When all levels are done, the arrow hides and normal picks the mode's message; otherwise
		// the message is cleared.
		if (allLevels){
			nextItemArrow.SetActive(false);
			if (normal){
				allLevelsL.text = allNormal.Value;
			}else{
				allLevelsL.text = allExtreme.Value;
			}
		}else{
			nextItemArrow.SetActive(true);
			allLevelsL.text = string.Empty;
		}
		starsNumber.text = "+" + stars;
		// The item from a previous call is destroyed before a new one is created, so only one sits
		// under nextPos.
		if (nextItem != null){
			Destroy(nextItem.gameObject);
		}

		if (nextItemPrefab != null){
			GameObject go = Instantiate(nextItemPrefab);
			nextItem = go.GetComponent<RectTransform>();
			nextItem.SetParent(nextPos);
			nextItem.anchoredPosition = Vector2.zero;
			// Starts at zero so scheduledScale can grow it into view.
			nextItem.localScale = Vector3.zero;
			rotable.localScale = Vector3.zero;

			StartCoroutine(scheduledScale(0.3f, newItemScale));
		}
	}

	IEnumerator scheduledScale(float t, Vector3 sc)
	{
		yield return new WaitForSeconds(t);
		nextItem.DOScale(sc, 0.3f);
		// rotable grows to half size while the item grows to newItemScale.
		rotable.DOScale(Vector3.one * 0.5f, 0.3f);
		StartCoroutine(scheduledPunch(0.5f));
		SoundEngine.getInstance().playUIClip(UIClipType.FREE_GIFT);
	}

	IEnumerator scheduledPunch(float t)
	{
		yield return new WaitForSeconds(t);
		nextItem.DOPunchScale(new Vector3(0.3f, 0.3f, 1f), 2f, 4, 1f);
	}
}
