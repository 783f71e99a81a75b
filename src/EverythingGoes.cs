/*
 * Moves on to the scene named in _scene, either on any key after _waitTime real seconds or
 * automatically after ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EverythingGoes : MonoBehaviour
{
    [SerializeField] 
    private float _waitTime = 3f;

    [SerializeField]
    private string _scene = "Credits";
    private bool _itsTime;

    

    IEnumerator Start()
    {
        StartCoroutine(AutoSkip());
        // This is a realtime wait, so a timeScale of zero does not hold the key gate; AutoSkip
        // uses scaled time.
        yield return new WaitForSecondsRealtime(_waitTime);
        _itsTime = true;
    }

    void Update()
    {
        if (Input.anyKeyDown && _itsTime)
        {
            LoadScene();
        }
        
    }

    IEnumerator AutoSkip()
    {
        yield return new WaitForSeconds(10f);
        LoadScene();
    }

    void LoadScene()
    {
        _itsTime = false;
        SceneManager.LoadScene(_scene);
    }
}
