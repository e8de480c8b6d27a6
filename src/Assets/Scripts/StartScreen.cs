/*
 * Loads the scene at build index screen, which is 21 by default, when any key is held, or after a
 * coroutine waits seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class StartScreen : MonoBehaviour
{
    public int seconds = 4;
    public int screen = 21;
    // Update is called once per frame
    void Update()
    {
        if (Input.anyKey)
        {
            SceneManager.LoadScene(screen);
        }
        else
        {
            StartCoroutine(Waiting());
        }
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene(screen);
    }
}
