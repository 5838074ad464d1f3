using UnityEngine;

/// <summary>
/// Keeps where the player is, so that the back button knows what to close.
/// </summary>
public class EscapeButtonManager : MonoBehaviour {

	public enum LocationType { MainMenu, CustomPopup }

	public LocationType previousLocation;
	public LocationType currentLocation;

	private static EscapeButtonManager instance;
	public static EscapeButtonManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(EscapeButtonManager)) as EscapeButtonManager;
			}
			return instance;
		}
	}
}
