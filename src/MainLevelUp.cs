using UnityEngine;

public class MainLevelUp : MonoBehaviour
{
    // True once the round is over.
    public static bool gameOverBool;
}
