using UnityEngine;

public class CarController : MonoBehaviour
{
    public static bool isRaceBtnDown, isBrakeBtnDown;

    // The race and brake buttons call these when pressed and when released.
    public void RaceBtnDown()
    {
        isRaceBtnDown = true;
    }

    public void RaceBtnUp()
    {
        isRaceBtnDown = false;
    }

    public void BrakeBtnDown()
    {
        isBrakeBtnDown = true;
    }

    public void BrakeBtnUp()
    {
        isBrakeBtnDown = false;
    }
}
