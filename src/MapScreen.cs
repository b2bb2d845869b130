/*
 * Builds and refreshes the level-select grid. init orders the normal and extreme pages and title
 * colours for the chosen mode, destroys any earlier buttons and places one LevelButton per level
 * in rows of four. Show and update then refresh each button's lock state, the endless lock and the
 * best score from player values, using the mode stored by init.
 */
using UnityEngine;
using System.Collections.Generic;
using BRARIVEL.FaceGuess.Presentation;
using UnityEngine.UI;
using GameToolkit.Localization;

public class MapScreen : View {

	public RectTransform buttonsParent;
	public GameObject buttonPrefab;

	/// <summary>
	/// Button i belongs to level i, and update relies on that order.
	/// </summary>
	protected List<LevelButton> buttons;

	protected int levelsInRow = 4;
	protected int rows = 5;
	public float widthDelta = 90f;

	public float heightDelta = 90f;

	public Text best;
	public GameObject lockedEndless;
	public GameObject unlockedEndless;


	public Color activeColor = Color.white;
	public Color inactiveColor = new Color(1f, 1f, 1f, 0.6f);

	protected bool normalLevels;

	public Transform normalPage;
	public Transform extremePage;


	public Text normalTitle;
	public Text extremeTitle;

	public LocalizedText bestLoc;

	public void init(LevelData[] levels, 
	                 GameObject defMiniature, 
	                 bool normal){
		normalLevels = normal;
		if (normalLevels){
			// The page with the higher sibling index is drawn later, so the chosen mode's page is
			// on top.
			normalPage.SetSiblingIndex(1);
			extremePage.SetSiblingIndex(0);
			normalTitle.color = activeColor;
			extremeTitle.color = inactiveColor;
		}else{
			normalPage.SetSiblingIndex(0);
			extremePage.SetSiblingIndex(1);
			normalTitle.color = inactiveColor;
			extremeTitle.color = activeColor;
		}
		int row = 0;
		int index = 0;

		// Centers the row: with four per row and 90 units spacing, x runs -135, -45, 45, 135, and
		// y starts at the parent's anchored y.
		Vector3 pos = -(levelsInRow - 1) * 0.5f * widthDelta * Vector3.right;
		pos.y += buttonsParent.anchoredPosition.y;
		Vector3 currentPos = pos;


		if (buttons != null){
			for (int i = 0; i < buttons.Count; i++){
				Destroy(buttons[i].gameObject);
			}
			buttons.Clear();
		}
		buttons = new List<LevelButton>();

		for (int i = 0; i < levels.Length; i++){
			placeButton(i, levels[i], defMiniature, currentPos);
			index ++;
			currentPos += Vector3.right * widthDelta;
			// After four buttons, the fifth starts the next row at the left, 90 units lower per
			// row.
			if (index == levelsInRow){
				row++;
				index = 0;
				currentPos = pos + row * heightDelta * Vector3.down;
				
			}
		}
	}

	public override void Show(){
		update();
		best.text = bestLoc.Value + " " + GameEngine.instance.playerVals.getBestScore();
		base.Show();
	}

	/// <summary>
	/// Requires init to have run, since buttons is created there.
	/// </summary>
	public void update(){
			for (int i = 0; i < buttons.Count; i++){
				buttons[i].setUnlocked(GameEngine.instance.playerVals.isLevelUnlocked(i, normalLevels));
			}

		if (GameEngine.instance.isEndlessUnlocked()){
				lockedEndless.SetActive(false);
				unlockedEndless.SetActive(true);
		}else{
			lockedEndless.SetActive(true);
			unlockedEndless.SetActive(false);
		}
	}

	protected void placeButton(int index, LevelData ld, GameObject defMiniature, 
	                           Vector3 anchpos){
		GameObject go = Instantiate(buttonPrefab);
		RectTransform rct = go.GetComponent<RectTransform>();
		rct.SetParent(buttonsParent);
		rct.localScale = buttonPrefab.transform.localScale;
		rct.anchoredPosition = anchpos;

		LevelButton lb = go.GetComponent<LevelButton>();
		// The miniature is chosen in order: the level's own, then the first ball prefab's, then
		// the default.
		GameObject mini = defMiniature;
		if (ld.levelMiniature != null){
			mini = ld.levelMiniature;
		}else if (ld.ballPrefabs.Count > 0){
			mini = ld.ballPrefabs[0].GetComponent<Ball>().levelMiniature;
		}

		lb.init(index, mini, GameEngine.instance.playerVals.isLevelUnlocked(index, normalLevels));
		buttons.Add(lb);

	}
}
