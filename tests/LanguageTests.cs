/*
 * Tests the language manager. At a first start, English words and the Normal font are loaded and
 * the culture table has six entries. Each language in turn then sets the saved choice, its words
 * and its font, and the last choice is restored at a new start.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
	[Fact]
	public void EnglishIsLoadedAtFirstStartWithItsFontAndCultures()
	{
		StartApp();
		Assert.Equal("Diary Design", LanguageManager.diaryDesign);
		Assert.Equal("Congratulations!", LanguageManager.congratulations);
		Assert.Equal("Pisces", LanguageManager.pisces);
		Assert.Equal("Normal", LanguageManager.currentFont.name);
		Assert.Equal("en", PlayerPrefs.GetString("SelectedLanguage"));
		Assert.Equal("pt-PT", LanguageManager.cultureInfo["pt"]);
		Assert.Equal(6, LanguageManager.cultureInfo.Count);
	}

	[Fact]
	public void EachOfTheSixLanguagesSetsItsWordsAndFontAndTheLastChoiceIsRestoredAtTheNextStart()
	{
		StartApp();
		string[][] languages =
		{
			new[] { "de", "Tagebuch-Design", "Fische", "Normal" },
			new[] { "es", "Diseño del diario", "Piscis", "Normal" },
			new[] { "en", "Diary Design", "Pisces", "Normal" },
			new[] { "pt", "Design do diário", "Peixes", "Normal" },
			new[] { "ru", "Дизайн дневника", "Рыбы", "Universal" },
			new[] { "tr", "Günlük Tasarımı", "Balık", "Universal" },
		};
		foreach (string[] language in languages)
		{
			LanguageManager.Instance.ChangeLanguage(language[0]);
			Assert.Equal(language, new[] { PlayerPrefs.GetString("SelectedLanguage"), LanguageManager.diaryDesign, LanguageManager.pisces, LanguageManager.currentFont.name });
		}
		// Reload drops the preferences held in memory, so the restored "tr" can only come from the
		// file, which GameTest emptied at the start.
		Engine.Reset();
		PlayerPrefs.Reload();
		// Clearing this word proves the next start loads it again rather than keeping the old
		// value.
		LanguageManager.diaryDesign = null;
		StartApp();
		Assert.Equal("tr", LanguageManager.selectedLanguage);
		Assert.Equal("Günlük Tasarımı", LanguageManager.diaryDesign);
		Assert.Equal("Universal", LanguageManager.currentFont.name);
	}
}
