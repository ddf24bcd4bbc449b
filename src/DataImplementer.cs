using UnityEngine;

public class DataImplementer : MonoBehaviour
{
    public static DataImplementer instance;
    public bool isOver;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Once the round is over, the game-over flag is raised and the enemies are stopped.
        if (isOver == true)
        {
            MainLevelUp.gameOverBool = true;
            StopPlease();
        }
    }

    public void StopPlease()
    {
        Instantiation.canDeleteRoadAfterOver = true;
    }
}
