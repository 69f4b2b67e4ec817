/*
 * On start, asks the MopubMediation singleton for a banner and three interstitial ads, then waits
 * seven seconds and loads the scene at build index 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Splash : MonoBehaviour
{
    void Start()
    {
        MopubMediation.Instance.RequestBanner();
        MopubMediation.Instance.requestMainMenuInterstitial();
        MopubMediation.Instance.requestlevelselInterstitial();
        MopubMediation.Instance.requestgameplayInterstitial();
        StartCoroutine(loadScene());


    }
    void Update()
    {

    }
    public void gotoscene1()
    {

    }
    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(7);
        // The scene is chosen by build index, so reordering the scenes in build settings changes
        // which one loads.
        Application.LoadLevel(2);

    }
}
