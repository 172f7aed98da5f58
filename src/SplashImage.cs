/*
 * Starts loading build scene 1 in the background but holds its activation for 2 scaled seconds, so
 * the splash stays at least that long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashImage : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(JumpScene());
    }

    IEnumerator JumpScene()
    {
        Debug.Log("JumpScene----------------加载第一个场景");
        AsyncOperation ao = SceneManager.LoadSceneAsync(1);
        ao.allowSceneActivation = false;
        yield return new WaitForSeconds(2f);
        ao.allowSceneActivation = true;
    }
}
