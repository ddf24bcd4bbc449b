using UnityEngine;
using UnityEngine.UI;

public class HealthBarScript : MonoBehaviour {

    Image healthBar;
    float maxHealth;
    public static float health;
    float temp;

    // Use this for initialization
    void Start () {
        maxHealth = 100;
        healthBar = GetComponent<Image>();
        health = maxHealth;
    }
	
	// Update is called once per frame
	void Update () {
        if (DriveCar.canDrive && !MainLevelUp.gameOverBool && CountDownScript.start2ndScene)
        {
            temp = health / maxHealth;
            if (temp <= 0)//dead Event
            {
                DriveCar.camMove = true;
            }

            healthBar.fillAmount = temp;
        }
	}
}
