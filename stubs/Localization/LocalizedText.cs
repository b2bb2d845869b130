// Stand-in for GameToolkit.Localization's localized assets (LocaleItem<T>, LocalizedAsset<T>, LocalizedText):
// an asset holding one value per language; Value is the one for Localization.Instance.CurrentLanguage.
using UnityEngine;

namespace GameToolkit.Localization
{
	public class LocaleItem<T>
	{
		public SystemLanguage Language { get; set; }
		public T Value { get; set; }

		public LocaleItem(SystemLanguage language, T value)
		{
			Language = language;
			Value = value;
		}
	}

	public abstract class LocalizedAsset<T> : ScriptableObject
	{
		/// <summary>The values per language; the first one stands for languages that have none.</summary>
		public LocaleItem<T>[] LocaleItems = new LocaleItem<T>[0];

		public T Value {
			get {
				SystemLanguage language = Localization.Instance.CurrentLanguage;
				foreach (LocaleItem<T> item in LocaleItems) {
					if (item.Language == language) {
						return item.Value;
					}
				}
				return LocaleItems.Length > 0 ? LocaleItems[0].Value : default(T);
			}
		}
	}

	public class LocalizedText : LocalizedAsset<string>
	{
	}
}
