/*
 * Caps the frame rate at 60 in Awake and, two seconds of scaled time after Start, loads the scene
 * at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitScene : MonoBehaviour
{


    private void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        StartCoroutine(DelayNextScene());
    }

    IEnumerator DelayNextScene()
    {
        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene(1);
    }
  
}
