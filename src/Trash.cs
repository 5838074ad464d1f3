/*
 * Marks stickers and dream signs for deletion while they overlap a trash area. Start maps the
 * loaded scene name to a number. The 2D trigger callbacks use that number to set or clear deletion
 * flags on the matching scene's singleton. They also tint the overlapping item grey on entry and
 * back to white on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trash : MonoBehaviour {

    /// <summary>
    /// Stays 0 for any other scene; in that case the triggers still tint items but set no flags.
    /// </summary>
    private int scene;
    private bool photoObject;
	// Use this for initialization
	void Start () {
        if (Application.loadedLevelName.Equals("S1_DiaryDesign"))
        {
            scene = 1;
        }
        else if (Application.loadedLevelName.Equals("S3_SelfieDiary"))
        {
            scene = 3;
        }
        else if (Application.loadedLevelName.Equals("S4_DreamDiary"))
        {
            scene = 4;
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only objects tagged Sticker or DreamSign react, and the collider's object needs an Image
        // component for the tint line below.
        if (col.transform.CompareTag("Sticker") || col.transform.CompareTag("DreamSign"))
        {
            switch (scene)
            {
                case 1:
                    S1_DiaryDesign.Instance.prepareToDeleteSticker = true;
                    S1_DiaryDesign.Instance.nearTrash = true;
                    break;
                case 3:
                    S3_SelfieDiary.Instance.prepareToDeleteSticker = true;
                    break;
                case 4:
                    S4_DreamDiary.Instance.prepareToDeleteSticker = true;
                    // Only dream signs are stored as the object to delete; plain stickers in this
                    // scene only raise the flag.
                    if (col.transform.CompareTag("DreamSign"))
                    {
                        S4_DreamDiary.Instance.dreamSignToDelete = col.gameObject;
                    }
                    break;
                default:
                    break;
            }
            // Half-intensity grey marks the item while it overlaps the trash.
            col.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.transform.CompareTag("Sticker") || col.transform.CompareTag("DreamSign"))
        {
            switch (scene)
            {
                case 1:
                    S1_DiaryDesign.Instance.prepareToDeleteSticker = false;
                    S1_DiaryDesign.Instance.nearTrash = false;
                    break;
                case 3:
                    S3_SelfieDiary.Instance.prepareToDeleteSticker = false;
                    break;
                case 4:
                    S4_DreamDiary.Instance.prepareToDeleteSticker = false;
                    // Exit clears the stored dream sign for any tagged item, whether it is a
                    // sticker or a sign.
                    S4_DreamDiary.Instance.dreamSignToDelete = null;
                    break;
                default:
                    break;
            }
            // Restores full white, so any tint the item had before entering is not kept.
            col.GetComponent<Image>().color = Color.white;
        }
    }
}
