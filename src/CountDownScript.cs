using System.Collections;
using UnityEngine;

public class CountDownScript : MonoBehaviour
{
    public static bool start2ndScene;

    void Start()
    {
        start2ndScene = false;
        StartCoroutine(CountDown());
    }

    // The race starts once the three-second countdown has run.
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(3f);
        start2ndScene = true;
    }
}
