using UnityEngine;

public class MainMenu : MonoBehaviour
{
    // The scene the game is in; DriveCar sets 1 when a race starts.
    public static int scene;
}
