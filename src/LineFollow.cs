/*
 * While the game is not over, driving is enabled and the second scene has started, snaps this
 * object each frame to a fixed point near the Player-tagged object.
 */
using UnityEngine;

public class LineFollow : MonoBehaviour
{
    private Transform lookAt;
    private Vector3 startOffSet;
    private float smoothSpeed = 2f;
    int step = 1;

	void Start ()
	{
		
	}


    void Update()
    {
        if (MainLevelUp.gameOverBool == false && DriveCar.canDrive && CountDownScript.start2ndScene)
        {
            // The offset is in world axes, 2 up and 150 along Z, and the Player is looked up by
            // tag on every frame.
            transform.position = GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0, 2, 150);
         }
    }
}
