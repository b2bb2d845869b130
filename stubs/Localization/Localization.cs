// Stand-in for GameToolkit.Localization: the Localization singleton (CurrentLanguage, SetSystemLanguage,
// LocaleChanged) and LocalizationSettings (AvailableLanguages, filled by the scene).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameToolkit.Localization
{
	public sealed class Localization
	{
		static Localization instance;

		SystemLanguage currentLanguage = SystemLanguage.English;

		/// <summary>Created on first use with the first available language, as the package's default language.</summary>
		public static Localization Instance {
			get {
				if (instance == null) {
					instance = new Localization();
					List<SystemLanguage> available = LocalizationSettings.Instance.AvailableLanguages;
					if (available.Count > 0) {
						instance.currentLanguage = available[0];
					}
				}
				return instance;
			}
		}

		public SystemLanguage CurrentLanguage {
			get { return currentLanguage; }
			set {
				if (currentLanguage != value) {
					SystemLanguage previous = currentLanguage;
					currentLanguage = value;
					if (LocaleChanged != null) {
						LocaleChanged(this, new LocaleChangedEventArgs(previous, value));
					}
				}
			}
		}

		public event EventHandler<LocaleChangedEventArgs> LocaleChanged;

		public void SetSystemLanguage()
		{
			CurrentLanguage = Application.systemLanguage;
		}
	}

	public class LocaleChangedEventArgs : EventArgs
	{
		public SystemLanguage PreviousLanguage { get; private set; }
		public SystemLanguage CurrentLanguage { get; private set; }

		public LocaleChangedEventArgs(SystemLanguage previousLanguage, SystemLanguage currentLanguage)
		{
			PreviousLanguage = previousLanguage;
			CurrentLanguage = currentLanguage;
		}
	}

	public class LocalizationSettings : ScriptableObject
	{
		static LocalizationSettings instance;

		List<SystemLanguage> availableLanguages = new List<SystemLanguage>();

		public static LocalizationSettings Instance {
			get {
				if (instance == null) {
					instance = CreateInstance<LocalizationSettings>();
				}
				return instance;
			}
		}

		public List<SystemLanguage> AvailableLanguages {
			get { return availableLanguages; }
		}
	}
}
