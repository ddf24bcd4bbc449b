using UnityEngine;

public class MenuDataHandler : MonoBehaviour
{
    // The car picked in the menu.
    public static int carsel;
}
