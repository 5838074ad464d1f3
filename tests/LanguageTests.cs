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
}
