/*
 * Drives the player's car in a Unity scene each frame, moving it forward by the static speed and
 * sideways by device tilt, with speed changed by the race and brake button flags read from
 * CarController. Three static flags pick the mode for a frame: a slow camera creep, a
 * level-complete run-out, or normal driving, which runs only while the game is not over and the
 * countdown flag is set. Trigger and collision handlers act by tag: they cut health, zero the
 * speed, count laps or set camMove. Once camMove is set, Update moves the camera and starts
 * GameOver, which after 0.35 s stops driving, resets the counters and sets
 * DataImplementer.instance.isOver. Start resets the shared static state when the scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DriveCar : MonoBehaviour
{
    public ParticleSystem explosion;

    float currentSpeed;
    /// <summary>
    /// Static, so the value lives outside any one instance and survives a scene reload until Start
    /// sets it back to 100.
    /// </summary>
    public static float speed;
    public Camera camera;

    public static bool camMove;
    public static bool canDrive = true;
    public static bool camMoveCallingFromMainLevelUp;
    public static bool camMoveForLevelComp;

    public GameObject destroyer;
    public GameObject healthaBar;

    public static bool overDueToSpeed;

    /// <summary>
    /// Only RoadEnd triggers raise this count, and only GameOver resets it to zero.
    /// </summary>
    public static int countForLevel = 0;
    public static int countRace1 = 0, countRace2 = 0, countRace3 = 0, countRace4 = 0, countRace5 = 0;
    float highestSpeed;
    float tilt;

    public static int ringCollect = 0;
    public GameObject lapAnim;
    // Start is called before the first frame update
    void Start()
    {
        MainMenu.scene = 1;
        speed = 100;
        // Speed-up is allowed while speed is at most 310, so it can end just above that, e.g.
        // 309.5 plus 1.5 becomes 311.
        highestSpeed = 310;
        // Places the destroyer object 31 units behind the car on z, at a fixed x and y, with the
        // car's rotation.
        Instantiate(destroyer,new Vector3(1.4f,7.7f,transform.position.z-31),transform.rotation);
        canDrive = true;
        MainLevelUp.gameOverBool = false;
        EnemyRaceSpawn.competetorBoolean = true;
        healthaBar.SetActive(false);

        camMove = false;
        ringCollect = 0;
        camMoveForLevelComp = false;
        camMoveCallingFromMainLevelUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        // The step is 0.5 per frame and is not scaled by deltaTime, so camera speed follows frame
        // rate: 30 per second at 60 frames per second.
        if(camMoveCallingFromMainLevelUp == true)
        {
            Vector3 camPosFor = camera.transform.position;
            camera.transform.position = camPosFor+new Vector3(0,0,0.5f);
            Debug.Log("it is from cam move calling");
        }
        else if(camMoveForLevelComp == true)
        {
            // The camera's world position is saved here and restored after the car moves, so the
            // camera stays where it was while the car drives on.
            Vector3 camPos = camera.transform.position;
         
               // Cars selected as 1 or 3 move along their local z axis, and all others along their
               // local negative y, so the forward axis depends on the selection.
               if (MenuDataHandler.carsel == 1 || MenuDataHandler.carsel == 3)
               {
                   transform.Translate(0, 0, 300 * Time.deltaTime);
               }
               else
               {
                   transform.Translate(0, -300 * Time.deltaTime, 0);
               }
            
         
            camera.transform.position = camPos;
        }
        else
        {
            if (MainLevelUp.gameOverBool == false && CountDownScript.start2ndScene == true)
            {
                if (camMove == true)
                {
                    camera.transform.Translate(0, 0, 145 * Time.deltaTime);
                    // These calls repeat every frame while camMove is true, so more than one
                    // GameOver can be running until the first one clears camMove after 0.35 s.
                    DataImplementer.instance.StopPlease();
                    StartCoroutine(GameOver());
                }

                if (canDrive == true)
                {
                    // Each coroutine changes speed at once by the frame's share and then only
                    // waits, so speed moves by 90 per second the button is held, 1.5 a frame at 60
                    // frames per second, rather than once per wait.
                    if (CarController.isRaceBtnDown == true && speed <= highestSpeed)
                    {
                        StartCoroutine(TimeSpeedUp());
                    }
                    else if (CarController.isRaceBtnDown == false && speed >= 170)
                    {
                        // Decay stops once speed drops below 170, so coasting settles just under
                        // it, e.g. 171 minus 1.5 leaves 169.5 and no further drop.
                        StartCoroutine(TimeSpeedDown());
                    }

                    // Braking takes 420 per second (7 a frame at 60 frames per second) while speed
                    // is at least 100, so it can end just below 100, e.g. 103 becomes 96.
                    if (CarController.isBrakeBtnDown == true && speed >= 100)
                    {
                        StartCoroutine(TimeSpeedDownOnBrake());
                    }


                    if (Input.acceleration.x >= 0)
                        tilt = Input.acceleration.x;
                    else
                        tilt = Input.acceleration.x;
                    if (MenuDataHandler.carsel == 1 || MenuDataHandler.carsel == 3)
                    {
                        // Tilt moves the car sideways by 360 per second at full tilt, 6 a frame at
                        // 60 frames per second.
                        transform.Translate(tilt * 360 * Time.deltaTime, 0, speed * Time.deltaTime);
                    }
                    else
                    {
                        transform.Translate(tilt * 360 * Time.deltaTime, -speed * Time.deltaTime, 0);
                    }
                }
            }
            
        }
    
    }

    IEnumerator TimeSpeedUp()
    {
           speed = speed + 90 * Time.deltaTime;
           yield return new WaitForSeconds(5f);
    }

    IEnumerator TimeSpeedDown()
    {
        speed = speed - 90 * Time.deltaTime;
        yield return new WaitForSeconds(9f);
    }

    IEnumerator TimeSpeedDownOnBrake()
    {
        speed = speed - 420 * Time.deltaTime;
        yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Every branch also requires CountDownScript.start2ndScene, so no hit counts before the
    /// countdown flag is set.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(canDrive == true && MainLevelUp.gameOverBool == false)
        {
            if (other.gameObject.tag.Equals("Finish"))
            {
                if(CountDownScript.start2ndScene == true)
                {
                    FindObjectOfType<AudioManager>().Play("Clash");
                    speed = 0;
                    // Setting camMove lets Update run the camera move and GameOver on the next
                    // frame.
                    camMove = true;
                }
                
            }
            else if (other.gameObject.tag.Equals("RoadEnd"))
            {
                if (CountDownScript.start2ndScene == true)
                {
                    countForLevel = countForLevel + 1;

                    lapAnim.SetActive(true);
                    // The lap animation is shown for 0.35 s and then hidden by OFFLapAnim.
                    StartCoroutine(OFFLapAnim());
                }
            }
            else if (other.gameObject.tag.Equals("Grass"))
            {
                if(CountDownScript.start2ndScene == true)
                {
                    FindObjectOfType<AudioManager>().Play("Clash");
                    HealthBarScript.health = HealthBarScript.health - 3;
                    healthaBar.SetActive(true);
                    healthBarCollectionText.canStartDisableForHealth = true;
                }
               
            }
            else if (other.gameObject.tag.Equals("Race"))
            {
                if (CountDownScript.start2ndScene == true)
                {
                    FindObjectOfType<AudioManager>().Play("Clash");
                    speed = 0;
                    HealthBarScript.health = HealthBarScript.health - 10;
                    healthaBar.SetActive(true);
                    healthBarCollectionText.canStartDisableForHealth = true;
                    // Speed stays 0 for one second and is then set to 60. Any speed the race
                    // button adds during that second is overwritten, e.g. 0 rises to 90 and then
                    // drops back to 60.
                    StartCoroutine(BackToSpeed());
                }
            }
            else if(other.gameObject.tag.Equals("DestroyMissile"))
            {
                if (CountDownScript.start2ndScene == true)
                {
                    FindObjectOfType<AudioManager>().Play("Clash");
                    // The explosion appears 7 units up and 5 units ahead on z in world space; the
                    // car then ends the same way as on Finish.
                    Instantiate(explosion, transform.position + new Vector3(0, 7f, 5), Quaternion.identity);
                    speed = 0;
                    camMove = true;
                }
               
            }
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (canDrive == true && MainLevelUp.gameOverBool == false)
        {
            if (collision.gameObject.tag.Equals("Obstacle"))
            {
                if (CountDownScript.start2ndScene == true)
                {
         
                    // This sets isOver directly, without going through camMove and GameOver, so
                    // canDrive stays true and the lap and race counters are not reset.
                    DataImplementer.instance.isOver = true;
                    Debug.Log("obstacle");
                }
            }
            else if (collision.gameObject.tag.Equals("Grasscollision"))
            {
                if(CountDownScript.start2ndScene == true)
                {
                    FindObjectOfType<AudioManager>().Play("Clash");
                    FindObjectOfType<AudioManager>().Play("Clash");
                    // A collision with grass costs 5 health, while entering a grass trigger costs
                    // 3.
                    HealthBarScript.health = HealthBarScript.health - 5;
                    healthaBar.SetActive(true);
                    healthBarCollectionText.canStartDisableForHealth = true;
                    Debug.Log("grass collision");
                }
              
            }
        }
        
    }


    IEnumerator BackToSpeed()
    {
        yield return new WaitForSeconds(1);
        // 60 is below the starting speed of 100, so the car needs the race button to get back
        // above that.
        speed = 60;
    }

    IEnumerator OFFLapAnim()
    {
        yield return new WaitForSeconds(0.35f);
        lapAnim.SetActive(false);
    }

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.35f);
        camMove = false;
        // With canDrive false, both hit handlers and the driving branch of Update do nothing until
        // Start sets it true again.
        canDrive = false;
        countForLevel = 0;
        countRace5 = 0;
        countRace4 = 0;
        countRace3 = 0;
        countRace2 = 0;
        countRace1 = 0;
        DataImplementer.instance.isOver = true;

    }
}
