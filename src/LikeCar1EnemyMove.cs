/*
 * Moves the object along its local Z axis at a speed set once from the saved level, and destroys
 * it once Instantiation.canDeleteRoadAfterOver is set.
 */
using UnityEngine;

public class LikeCar1EnemyMove : MonoBehaviour
{
    private float speed;

    void Start()
    {
        // Levels 5 to 19 give 250; any other value, including a missing key read as 0, gives 200.
        if (PlayerPrefs.GetFloat("level") >= 5 && PlayerPrefs.GetFloat("level") <= 19)
        {
            speed = 250;
        }
        else
        {
            speed = 200;
        }
    }

    void LateUpdate()
    {
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

        if (Instantiation.canDeleteRoadAfterOver)
            Destroy(gameObject);
    }

}
