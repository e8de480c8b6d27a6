/*
 * Quits the application as soon as any key is held, or once a coroutine has waited the configured
 * number of seconds.
 */
using UnityEngine;
using System.Collections;

public class EndScreen : MonoBehaviour
{
    public int seconds = 6;

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKey)
        {
            Application.Quit();
        }
        else
        {
            StartCoroutine(Waiting());
        }
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(seconds);
        Application.Quit();
    }
}
