/*
 * An options screen whose buttons step the game's language forward or back through the engine's
 * localsManager.
 */
using UnityEngine;
using BRARIVEL.FaceGuess.Presentation;

public class OptionsScreen : View {

	public GameObject[] flags;
	protected int currentLanguageIndex;

	public void setNextLanguage(){
		GameEngine.instance.localsManager.setNextLanguage();
	}

	public void setPrevLanguage(){
		GameEngine.instance.localsManager.setPrevLanguage();
	}
}
