/*
 * Cycles a RawImage through textures every timePeriodOfChange seconds. It uses the downloaded
 * offer-wall icons when CrossPromotion has data and the inspector's listOfIcons otherwise, and
 * that choice is made once in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class OfferWallIconChanger : MonoBehaviour {
    private RawImage iconHolder;
    public Texture[] listOfIcons;
    public float timePeriodOfChange = 3f;
    private int currentIconNumber = 0;


    // Use this for initialization
    void Start () {
        iconHolder = GetComponent<RawImage>();
        if(CrossPromotion.internetOn==true && CrossPromotion.hasData==true)
        StartCoroutine("ChangeIconOnline");
        else
        StartCoroutine("ChangeIconOffline");
    }

    private IEnumerator ChangeIconOnline()
    {
        iconHolder.texture = CrossPromotion.ListGamesOfferWall[currentIconNumber].appIcon;

        // Advances and wraps around: with three icons the index runs 0, 1, 2, 0.
        if (currentIconNumber < CrossPromotion.ListGamesOfferWall.Count - 1)
            currentIconNumber++;
        else
            currentIconNumber = 0;

        yield return new WaitForSeconds(timePeriodOfChange);        
        // Each pass starts a fresh coroutine by name after its wait, so calling StopCoroutine with
        // this name ends the loop.
        StartCoroutine("ChangeIconOnline");
    }

    private IEnumerator ChangeIconOffline()
    {
        iconHolder.texture = listOfIcons[currentIconNumber];

        if (currentIconNumber < listOfIcons.Length - 1)
            currentIconNumber++;
        else
            currentIconNumber = 0;

        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("ChangeIconOffline");
    }
}
