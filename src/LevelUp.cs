/*
 * Keeps the last awoken instance in a static for other scripts, and hides the second or third
 * car's buy button when asked.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour
{
    public static LevelUp instance;
    public GameObject secondCarButton, thirdCarButton;

    void Awake()
    {
        instance = this;
    }

    // A bought car's buy button is hidden.
    public void secondCarButtonOff()
    {
        secondCarButton.SetActive(false);
    }

    public void thirdCarButtonOff()
    {
        thirdCarButton.SetActive(false);
    }
}
