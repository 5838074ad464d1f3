using UnityEngine;

/// <summary>
/// Persistent object of the love calculator, zodiac match and security check timers.
/// </summary>
public class TimerTick : MonoBehaviour {

	/// <summary>
	/// Build index of the scene that holds this object.
	/// </summary>
	public static int timerScene;

	private static TimerTick instance;
	public static TimerTick Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(TimerTick)) as TimerTick;
			}
			return instance;
		}
	}

	void Awake(){
		DontDestroyOnLoad (gameObject);
		timerScene = Application.loadedLevel;
	}

	/// <summary>
	/// Stores the three remaining times with SetFloat; GlobalVariables calls it on pause outside
	/// the timer scene and on quit.
	/// </summary>
	public void SaveParameters(){
		PlayerPrefs.SetFloat("RTLC", GlobalVariables.remainingTimeLoveCalculator);
		PlayerPrefs.SetFloat("RTZM", GlobalVariables.remainingTimeZodiacMatch);
		PlayerPrefs.SetFloat("RTSC", GlobalVariables.remainingTimeSecurityCheck);
		PlayerPrefs.Save();
	}
}
