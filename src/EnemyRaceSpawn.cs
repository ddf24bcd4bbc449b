/*
 * Spawns the rival race cars once at start, then spawns waves of box prefabs far ahead of the
 * player as the player drives forward. Start fills two four-lane x tables and calls Competetor,
 * which places one or two rivals according to the saved race number and then sets raceSpawn.
 * Update checks the player's z each frame and, at every 300-unit threshold, calls
 * SpawnAcheivements. That method rolls three times and places boxes in lanes chosen by RandomInX
 * or CalculateForCar. Both lane pickers read the same race number, so box lanes follow the rival
 * layout, and both return their result through the shared lastX.
 */
using UnityEngine;

public class EnemyRaceSpawn : MonoBehaviour
{

    [SerializeField]
    public GameObject[] enemyCarForNewIdea;
    /// <summary>
    /// One prefab is picked at random for each spawned box; every index from lowestboxNumber up to
    /// highestBoxNumber minus one must exist here.
    /// </summary>
    public GameObject[] boxes;
   public static int ideaNo;

    /// <summary>
    /// X positions of the four lanes for rival cars, filled in Start; the index order matches
    /// posInX, so the same index means the same lane in both tables.
    /// </summary>
    private float[] posInXRace;
    /// <summary>
    /// X positions of the four lanes for spawned boxes, indexed by the results of RandomInX and
    /// CalculateForCar.
    /// </summary>
    private float[] posInX;

    /// <summary>
    /// Z of the next box in the wave being built; it is reset for each wave and pushed forward
    /// after each box.
    /// </summary>
    private float startingPoint;

    /// <summary>
    /// Player z that triggers the next wave: 50 at first, then 350, 650 and so on, because each
    /// wave adds spawnInterval.
    /// </summary>
    private float nextSpawnZ = 50;
    private float spawnInterval = 300;

    /// <summary>
    /// Z gap added after every box within one wave; at 0, all boxes of a wave share the same z.
    /// </summary>
    public static float addNewEnemyAfter;

    private Transform playerTransform;

    public static bool competetorBoolean = true;
    /// <summary>
    /// Exclusive upper bound for box indices, since the int overload of Random.Range never returns
    /// its max: 16 gives indices 0 to 15.
    /// </summary>
    public static int highestBoxNumber = 16;
    /// <summary>
    /// Exclusive upper bound for the three wave rolls; for example, 6 makes each roll 1 to 5, and a
    /// roll outside 1 to 5 spawns nothing.
    /// </summary>
    public static int RandomHighNumber;
    public static int RandomLowNumber = 1;
    public static int lowestboxNumber;

    public static bool raceSpawn;

    /// <summary>
    /// Box indices from 0 up to this value are placed by RandomInX, and higher ones by
    /// CalculateForCar at height 10; with 16 as the bound, indices 12 to 15 take the second path.
    /// </summary>
    private int carHighNumber =  11;

    private int lastRandomX;
    private int lastX ;

    /// <summary>
    /// Z at which the rivals for races 0 to 3 are placed; race 4 uses 26 instead.
    /// </summary>
    private float enemyRaceCarSpawn = 32;

    // Use this for initialization
    void Start () {
        // Cleared before Competetor runs; Competetor sets it back to true when it finishes.
        raceSpawn = false;
        Debug.Log("i am calling from enemycarspawwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwn");
        posInXRace = new float[4];
        posInXRace[0] = -55f;
        posInXRace[1] = -25f;
        posInXRace[2] = 25f;
        posInXRace[3] = 55f;

        posInX = new float[4];
        posInX[0] = -50f;
        posInX[1] = -18f;
        posInX[2] = 14f;
        posInX[3] = 50f;

        // Rivals are placed only here, once; the lane tables must already be filled because
        // Competetor reads posInXRace.
        Competetor();
    }
	
	// Update is called once per frame
	void Update () {
        // No waves spawn after game over or while driving is blocked.
        if (!MainLevelUp.gameOverBool && DriveCar.canDrive)
        {
            // FindGameObjectWithTag returns null when nothing carries the Player tag, so such an
            // object must exist while this runs, or reading transform throws.
            playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
            // At most one wave spawns per frame: if the player jumps past several thresholds, each
            // following frame spawns one wave until nextSpawnZ overtakes the player's z.
            if (playerTransform.position.z >= nextSpawnZ)
            {
                SpawnAcheivements();
            }
        }
    }

    /// <summary>
    /// Builds one wave from three rolls: 1, 3 or 5 places one box, and 2 or 4 places two, but a
    /// pair for 2 or for 4 is allowed only once per wave, so a wave holds at most five boxes. Every
    /// box takes a random prefab, gets its lane and height from its index, and uses the current
    /// startingPoint as z.
    /// </summary>
    void SpawnAcheivements()
    {
        startingPoint = 0;
        // The wave starts 2400 units beyond the trigger, so the first wave, triggered at 50,
        // begins at z 2450.
        startingPoint += nextSpawnZ + 2400;

        // The int overload of Random.Range excludes its max, so RandomHighNumber itself is never
        // rolled.
        int firstRoll = UnityEngine.Random.Range(RandomLowNumber, RandomHighNumber);

        if (firstRoll == 1)
        {
            GameObject go;
            // The index is drawn from lowestboxNumber up to highestBoxNumber minus one; it selects
            // both the prefab and how the box is placed.
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            // Parented under this spawner, so the boxes are destroyed together with it.
            go.transform.SetParent(transform);

            if (j >= 0 && j <= carHighNumber)
            {
                // Indices 0 and 1 are placed at y 10, and the rest of this range at y 2.
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                // Indices above carHighNumber go at y 10, in the lanes CalculateForCar picks.
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            // With addNewEnemyAfter at 100, a wave starting at 2450 puts its next box at 2550,
            // then 2650.
            startingPoint += addNewEnemyAfter;

        }
        else if (firstRoll == 3)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if (firstRoll == 5)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if (firstRoll == 2)
        {
            // Roll 2 places two boxes, each drawing its own index and lane, spaced by
            // addNewEnemyAfter.
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber,highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);
                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        else if (firstRoll == 4)
        {
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);

                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        // The second roll is independent and appends to the same wave, continuing from the
        // startingPoint the first roll left.
        int secondRoll = UnityEngine.Random.Range(RandomLowNumber, RandomHighNumber);
        if (secondRoll == 1)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;

        }
        else if (secondRoll == 3)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if (secondRoll == 5)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber,highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if (secondRoll == 2 && firstRoll != 2)
        {
            // Reached only if the first roll was not 2: first 2 then second 2 places nothing from
            // the second roll.
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);
                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        else if (secondRoll == 4 && firstRoll != 4)
        {
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);
                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        // The third roll's pairs need both earlier rolls to differ; for example, rolls 4, 2, 2
        // give two pairs and nothing from the third roll.
        int thirdRoll = UnityEngine.Random.Range(RandomLowNumber, RandomHighNumber);
        if (thirdRoll == 1)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber,highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;

        }
        else if (thirdRoll == 3)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if (thirdRoll == 5)
        {
            GameObject go;
            int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

            go = Instantiate(boxes[j]);
            go.transform.SetParent(transform);
            if (j >= 0 && j <= carHighNumber)
            {
                if (j != 0 && j != 1)
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                }
                else
                {
                    go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                }
            }
            else
            {
                go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
            }
            startingPoint += addNewEnemyAfter;
        }
        else if(thirdRoll == 2 && firstRoll != 2 && secondRoll != 2)
        {
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);
                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        else if (thirdRoll == 4 && firstRoll != 4 && secondRoll != 4)
        {
            for (int i = 1; i <= 2; i++)
            {
                GameObject go;
                int j = UnityEngine.Random.Range(lowestboxNumber, highestBoxNumber);

                go = Instantiate(boxes[j]);
                go.transform.SetParent(transform);
                if (j >= 0 && j <= carHighNumber)
                {
                    if (j != 0 && j != 1)
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 2, startingPoint);
                    }
                    else
                    {
                        go.transform.position = new Vector3(posInX[RandomInX()], 10, startingPoint);
                    }
                }
                else
                {
                    go.transform.position = new Vector3(posInX[CalculateForCar()], 10, startingPoint);
                }
                startingPoint += addNewEnemyAfter;
            }
        }
        // Moves the trigger 300 units on; the boxes were placed 2400 units or more beyond the old
        // trigger, so this wave lies well ahead of the next trigger.
        nextSpawnZ += spawnInterval;
    }

    /// <summary>
    /// Places the rivals for the saved race number; GetInt returns 0 for a missing key, so a fresh
    /// save gets race 0's single rival in lane 0. Values outside 0 to 4 spawn no rivals but still
    /// set raceSpawn.
    /// </summary>
    void Competetor()
    {
        if (PlayerPrefs.GetInt("race") == 0)
        {
            GameObject go = Instantiate(enemyCarForNewIdea[0]);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(posInXRace[0], 2, enemyRaceCarSpawn);
            Debug.Log("Competetor ins at race 0"+go.transform.position);
        }
        else if (PlayerPrefs.GetInt("race") == 1)
        {
            // Race 1 fills lanes 0 and 1, which leaves lanes 2 and 3 to RandomInX boxes.
            GameObject go = Instantiate(enemyCarForNewIdea[1]);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(posInXRace[0], 2, enemyRaceCarSpawn);

            GameObject go1 = Instantiate(enemyCarForNewIdea[2]);
            go1.transform.SetParent(transform);
            go1.transform.position = new Vector3(posInXRace[1], 2, enemyRaceCarSpawn);
        }
        else if (PlayerPrefs.GetInt("race") == 2)
        {
            // Race 2 takes the two right lanes, 2 and 3.
            GameObject go = Instantiate(enemyCarForNewIdea[3]);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(posInXRace[2], 2, enemyRaceCarSpawn);

            GameObject go1 = Instantiate(enemyCarForNewIdea[4]);
            go1.transform.SetParent(transform);
            go1.transform.position = new Vector3(posInXRace[3], 2, enemyRaceCarSpawn);
        }
        else if (PlayerPrefs.GetInt("race") == 3)
        {
            GameObject go = Instantiate(enemyCarForNewIdea[5]);
            go.transform.SetParent(transform);
            go.transform.position = new Vector3(posInXRace[0], 2, enemyRaceCarSpawn);

            GameObject go1 = Instantiate(enemyCarForNewIdea[6]);
            go1.transform.SetParent(transform);
            go1.transform.position = new Vector3(posInXRace[1], 2, enemyRaceCarSpawn);
        }
        else if (PlayerPrefs.GetInt("race") == 4)
        {
            // Race 4 sets its rivals in the two middle lanes at z 26 instead of enemyRaceCarSpawn,
            // and reuses prefab 5 from race 3 for the second car.
            GameObject go1 = Instantiate(enemyCarForNewIdea[7]);
            go1.transform.SetParent(transform);
            go1.transform.position = new Vector3(posInXRace[1], 2, 26);

            GameObject go2 = Instantiate(enemyCarForNewIdea[5]);
            go2.transform.SetParent(transform);
            go2.transform.position = new Vector3(posInXRace[2], 2, 26);
        }

        // Set for every race value, including values that placed no rivals.
        raceSpawn = true;
    }

    /// <summary>
    /// Returns a posInX index for low-index boxes, chosen among the lanes Competetor leaves free
    /// for the same race: race 0 gives 1 to 3, races 1 and 3 give 2 or 3, and race 2 gives 0 or 1.
    /// For any other race value, lastX is returned unchanged, starting at 0.
    /// </summary>
    int RandomInX()
    {
        if (PlayerPrefs.GetInt("race") == 0)
        {
            lastX =  UnityEngine.Random.Range(1, 4);
        }
        else if(PlayerPrefs.GetInt("race") == 1)
        {
            lastX = UnityEngine.Random.Range(2, 4);
        }
        else if (PlayerPrefs.GetInt("race") == 2)
        {
            lastX = UnityEngine.Random.Range(0, 2);
        }
        else if (PlayerPrefs.GetInt("race") == 3)
        {
            lastX = UnityEngine.Random.Range(2, 4);
        }
        // Race 4's competitors hold the two middle lanes, so boxes take the outer ones.
        else if (PlayerPrefs.GetInt("race") == 4)
        {
            // Range(0, 2) yields 0 or 1, so the product is lane 0 or lane 3.
            lastX = UnityEngine.Random.Range(0, 2) * 3;
        }

        return lastX;
    }

    /// <summary>
    /// Returns a posInX index for high-index boxes, within the lanes the same race's rivals occupy:
    /// race 0 always gives 0, races 1 and 3 give 0 or 1, race 2 gives 2 or 3, and race 4 gives 1 or
    /// 2.
    /// </summary>
    int CalculateForCar()
    {
        if (PlayerPrefs.GetInt("race") == 0)
        {
            lastX = 0;
        }
        else if (PlayerPrefs.GetInt("race") == 1)
        {
            lastX = UnityEngine.Random.Range(0, 2);
        }
        else if (PlayerPrefs.GetInt("race") == 2)
        {
            lastX = UnityEngine.Random.Range(2, 4);
        }
        else if (PlayerPrefs.GetInt("race") == 3)
        {
            lastX = UnityEngine.Random.Range(0, 2);
        }
        else if (PlayerPrefs.GetInt("race") == 4)
        {
            lastX = UnityEngine.Random.Range(1, 3);
        }

        // Shares lastX with RandomInX, so an unmatched race value returns whichever lane either
        // method chose last.
        return lastX;
    }
}
