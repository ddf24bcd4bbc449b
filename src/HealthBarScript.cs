/*
 * Fills this object's Image with the static health over a maximum of 100 while play runs, and sets
 * DriveCar.camMove once health drops to zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarScript : MonoBehaviour {

    Image healthBar;
    float maxHealth;
    public static float health;
    float fill;

    // Use this for initialization
    void Start () {
        maxHealth = 100;
        healthBar = GetComponent<Image>();
        // Every Start resets the shared health to full.
        health = maxHealth;
    }
	
	// Update is called once per frame
	void Update () {
        if (DriveCar.canDrive && !MainLevelUp.gameOverBool && CountDownScript.start2ndScene)
        {
            fill = health / maxHealth;
            if (fill <= 0)//dead Event
            {
                DriveCar.camMove = true;
            }

            healthBar.fillAmount = fill;
        }
	}
}
