/*
 * Moves the object up along its local Y axis at 90 units per second each frame.
 */
using UnityEngine;

public class LikeFireRing : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

        transform.Translate(new Vector3(0, 90 * Time.deltaTime, 0));

        if (MainLevelUp.gameOverBool == true || DriveCar.canDrive == false)
        {
        }
    }

}
