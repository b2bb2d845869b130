/*
 * Two-state option switch where images[0] shows on and images[1] shows off, with only the matching
 * one active. Start loads the stored music, sound or ads-tracking value, and handleSwitched flips
 * it and reports the new value to GameEngine.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsToggle : MonoBehaviour {

	public Image[] images;
	public Button button;
	private bool turned = false;

	public OptionType optionType;

	// Use this for initialization
	void Start () {
		if (optionType == OptionType.MUSIC) {
			setTurned(GameEngine.instance.playerVals.getMusic());
		} else if (optionType == OptionType.SOUND) {
			setTurned(GameEngine.instance.playerVals.getSound());
		} else if (optionType == OptionType.ADS_TRACKING) {
			setTurned(GameEngine.instance.playerVals.hasAdsTracking());
		} 
	}

	public void setTurned(bool on) {
		turned = on;


		int index = on ? 0 : 1;
		for (int i = 0; i < images.Length; i++) {
			images[i].gameObject.SetActive( i==index);
		}
		// The button's transition targets the image that is now visible.
		button.targetGraphic = images [index];
	}

	public void handleSwitched() {
		turned = !turned;
		setTurned (turned);
		GameEngine.instance.handleOptionSwitched(optionType, turned);
	}
}
