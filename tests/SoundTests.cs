/*
 * These tests check SoundManager's play and stop methods, reaching each effect by reflection. The
 * clip field name is the effect name with a lowercase first letter, and the method is "Play_" plus
 * the name. Tests toggle the static switches soundOn, soundsAllowed and musicOn and then count
 * plays or check isPlaying.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	static AudioSource Clip(SoundManager sound, string name)
	{
		// Maps an effect name to its clip field, for example "ButtonClick" to buttonClick.
		return (AudioSource)typeof(SoundManager).GetField(char.ToLower(name[0]) + name.Substring(1)).GetValue(sound);
	}

	static void Play(SoundManager sound, string name)
	{
		typeof(SoundManager).GetMethod("Play_" + name).Invoke(sound, null);
	}

	[Fact]
	public void EachSoundPlaysItsOwnClipAndObeysItsSwitches()
	{
		StartApp();
		SoundManager sound = SoundManager.Instance;
		string[] effects = { "ButtonClick", "InAppBought", "Locked", "ItemUnlocked", "PageTurning", "ItemPlaced", "WrongButton", "TakePicture", "Calculating", "CalculateWin" };
		foreach (string effect in effects)
			Play(sound, effect);
		Assert.All(effects, effect => Assert.Equal(1, Clip(sound, effect).plays));
		Assert.Equal(0, sound.gameplayMusic.plays);

		// With soundOn at 0, neither playing nor Stop_Calculating takes effect, so calculating
		// keeps playing from the loop above.
		SoundManager.soundOn = 0;
		Play(sound, "ButtonClick");
		sound.Stop_Calculating();
		Assert.True(sound.calculating.isPlaying);
		SoundManager.soundOn = 1;
		// With soundsAllowed false, the click and the music are both blocked, yet Stop_Calculating
		// does stop the clip.
		SoundManager.soundsAllowed = false;
		Play(sound, "ButtonClick");
		sound.Play_GameplayMusic();
		Assert.Equal(1, sound.buttonClick.plays);
		Assert.Equal(0, sound.gameplayMusic.plays);
		sound.Stop_Calculating();
		Assert.False(sound.calculating.isPlaying);

		SoundManager.soundsAllowed = true;
		// A null clip field must be tolerated: Play_TakePicture is expected to return without
		// throwing.
		sound.takePicture = null;
		Play(sound, "TakePicture");
		SoundManager.musicOn = 0;
		sound.Play_GameplayMusic();
		Assert.Equal(0, sound.gameplayMusic.plays);
	}

	[Fact]
	public void MusicIsNotRestartedWhilePlayingAndStopsWithMusicOn()
	{
		StartApp();
		SoundManager sound = SoundManager.Instance;
		sound.Play_GameplayMusic();
		// The second call comes while the music is already playing and must not count as another
		// play.
		sound.Play_GameplayMusic();
		Assert.Equal(1, sound.gameplayMusic.plays);
		SoundManager.musicOn = 0;
		// With musicOn at 0, stopping the music is ignored too.
		sound.Stop_GameplayMusic();
		Assert.True(sound.gameplayMusic.isPlaying);
		SoundManager.musicOn = 1;
		sound.Stop_GameplayMusic();
		Assert.False(sound.gameplayMusic.isPlaying);
	}

	[Fact]
	public void FadeOutStepsTheVolumeDownStopsAndRestoresIt()
	{
		StartApp();
		SoundManager sound = SoundManager.Instance;
		sound.gameplayMusic.volume = 0.8f;
		sound.gameplayMusic.Play();
		// Each step lowers the volume by 0.2. The first step runs inside StartCoroutine, giving
		// 0.8 to 0.6, and one frame later it reaches 0.4. Once playback stops, the volume is back
		// at 0.8.
		sound.StartCoroutine(sound.FadeOut(sound.gameplayMusic, 0.2f));
		Assert.Equal(0.6f, sound.gameplayMusic.volume, 3);
		Engine.Frame();
		Assert.Equal(0.4f, sound.gameplayMusic.volume, 3);
		RunUntil(() => !sound.gameplayMusic.isPlaying);
		Assert.Equal(0.8f, sound.gameplayMusic.volume);
	}

	[Fact]
	public void MusicOnPreferenceIsStoredAtFirstStartAndSwitchesBothLater()
	{
		StartApp();
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Engine.Reset();
		// After a reset, a stored MusicOn of 0 turns off both music and sound effects at start.
		PlayerPrefs.SetInt("MusicOn", 0);
		StartApp();
		Assert.Equal(0, SoundManager.musicOn);
		Assert.Equal(0, SoundManager.soundOn);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}
}
