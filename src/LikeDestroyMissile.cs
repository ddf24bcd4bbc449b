/*
 * Pushes the object along its local Z axis at a speed chosen once from the saved level, and
 * destroys it when Instantiation.canDeleteRoadAfterOver is set.
 */
using UnityEngine;

public class LikeDestroyMissile : MonoBehaviour
{
    private float speed;

    void Start()
    {
        // Levels 0 to 4 give 420 and 5 to 12 give 475; everything else gives 500, including values
        // above 12, negatives and gaps such as 4.5.
        if (PlayerPrefs.GetFloat("level") >= 5 && PlayerPrefs.GetFloat("level") <= 12)
        {
            speed = 475;
        }
        else if (PlayerPrefs.GetFloat("level") >= 0 && PlayerPrefs.GetFloat("level") <= 4)
        {
            speed = 420;
        }
        else
        {
            speed = 500;
        }
    }

    void LateUpdate()
    {
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

        if (Instantiation.canDeleteRoadAfterOver)
            Destroy(gameObject);
    }
}
