/*
 * One map button. It shows its one-based level number, places a copy of a miniature beside it,
 * switches between locked and unlocked visuals, and reports its zero-based level to the game
 * engine when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelButton : MonoBehaviour {
	public Text[] levelNumber;
	public Text levelLabel;
	public RectTransform miniaturePos;

	public Color lockedColor;
	public Color unlockedColor = Color.white;

	public GameObject unlockedObj;
	public GameObject lockedObj;

	protected int currentLevel;
	protected bool unlocked;

	/// <summary>
	/// Both levelNumber entries get the same text. The miniature copy is parented to miniaturePos's
	/// parent at its anchored position with unit scale, so it sits beside that marker.
	/// </summary>
	public void init(int level, GameObject miniature, bool unl){
		currentLevel = level;
		levelNumber[0].text = (currentLevel + 1).ToString();
		levelNumber[1].text = (currentLevel + 1).ToString();
		GameObject go = Instantiate(miniature);
		RectTransform rct = go.GetComponent<RectTransform>();
		rct.SetParent(miniaturePos.parent);
		rct.localScale = Vector3.one;
		rct.anchoredPosition = miniaturePos.anchoredPosition;
		unlocked = unl;
		setUnlocked(unl);
	}

	public void setUnlocked(bool unl){
		unlockedObj.SetActive(unl);
		lockedObj.SetActive(!unl);
	}

	public void onButtonPressed(){
		GameEngine.instance.handleLevelPressed(currentLevel);
	}
}
