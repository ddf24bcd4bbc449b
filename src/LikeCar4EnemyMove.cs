/*
 * Moves the object forward on local Z at a speed fixed at Start from the saved level, stepping in
 * Update.
 */
using UnityEngine;

public class LikeCar4EnemyMove : MonoBehaviour
{
    private float speed;

    void Start()
    {
        if (PlayerPrefs.GetFloat("level") >= 5 && PlayerPrefs.GetFloat("level") <= 19)
        {
            speed = 250;
        }
        else
        {
            speed = 200;
        }
    }


    void Update()
    {
        // Scaling by Time.deltaTime makes speed per second, so 250 over a 0.02 s frame moves 5
        // units.
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

        if (Instantiation.canDeleteRoadAfterOver)
            Destroy(gameObject);
    }
}
