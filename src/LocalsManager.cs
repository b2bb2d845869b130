/*
 * Picks the active localization language at startup and lets the player cycle through the
 * configured languages, saving each choice. Awake caches the available-language list. Start adopts
 * the system language on the first run and restores the stored language otherwise, then finds that
 * language's position in the list. setPrevLanguage and setNextLanguage move that position with
 * wraparound, apply the language, store it and play a click.
 */
using System.Collections.Generic;
using UnityEngine;

using GameToolkit.Localization;
public class LocalsManager : MonoBehaviour {
    public static LocalsManager instance;

    private LocalizationSettings localizationSettings;
    private List<SystemLanguage> availableLanguages;

    private int currentInd;

    void Awake(){
	
		instance = this;

        localizationSettings = LocalizationSettings.Instance;
        availableLanguages = localizationSettings.AvailableLanguages;

        for (int i = 0; i < availableLanguages.Count; i++){
            Debug.Log("Lan : " + availableLanguages[i]);       
        }
    }

    public int getCurrentLanguageInd() {
        return currentInd;
    }

    void Start() {

       PlayerVals playerVals = GameEngine.instance.playerVals;
       int numRuns = playerVals.getRunsNumber();

       // A run count of 1 marks the first launch, because PlayerVals.loadPrefs adds one to the
       // stored count each time it loads.
       if (numRuns == 1) {
            Localization.Instance.SetSystemLanguage();
            SystemLanguage lang = Localization.Instance.CurrentLanguage;
            playerVals.storeCurrentLanguage(lang);
       } else {
           SystemLanguage lang = playerVals.getStoredLanguage();
           Localization.Instance.CurrentLanguage = lang;
       }

       // If the current language is not in the list, currentInd keeps its previous value, which is
       // 0 before any change.
       for (int i = 0; i < availableLanguages.Count; i++){
            if (availableLanguages[i] == Localization.Instance.CurrentLanguage) {
                    currentInd = i;
                    Debug.Log("LOCS: currnetInd: "+currentInd);
            }        

       }

    }
    public void setPrevLanguage() {
	    currentInd--;
	    // Wraps from the first entry to the last: with three languages, index 0 becomes -1 and
	    // then 2.
	    if (currentInd < 0) {
		    currentInd = availableLanguages.Count-1;
		}

        Localization.Instance.CurrentLanguage = availableLanguages[currentInd];
        PlayerVals playerVals = GameEngine.instance.playerVals;
        playerVals.storeCurrentLanguage(Localization.Instance.CurrentLanguage);


        SoundEngine.getInstance().playUIClip(UIClipType.CLICK);

    }
    public void setNextLanguage() {

	    currentInd++;
	    if (currentInd >= availableLanguages.Count) {
            currentInd = 0;
		}

        Localization.Instance.CurrentLanguage = availableLanguages[currentInd];
        PlayerVals playerVals = GameEngine.instance.playerVals;
        playerVals.storeCurrentLanguage(Localization.Instance.CurrentLanguage);

        SoundEngine.getInstance().playUIClip(UIClipType.CLICK);

        Debug.Log("LOCS lang: "+Localization.Instance.CurrentLanguage);

        
    }
}
