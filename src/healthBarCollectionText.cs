using System.Collections;
using UnityEngine;

public class healthBarCollectionText : MonoBehaviour
{
    public static bool canStartDisableForHealth;
    public GameObject healthBar;

    void Update()
    {
        // A hit shows the health bar; it is hidden again two seconds later.
        if (canStartDisableForHealth == true)
        {
            canStartDisableForHealth = false;
            StartCoroutine(DisableHealthBar());
        }
    }

    IEnumerator DisableHealthBar()
    {
        yield return new WaitForSeconds(2f);
        healthBar.SetActive(false);
    }
}
