using UnityEngine;

public class Instantiation : MonoBehaviour
{
    // While true, the enemy cars and missiles remove themselves.
    public static bool canDeleteRoadAfterOver;

    void Start()
    {
        canDeleteRoadAfterOver = false;
    }
}
