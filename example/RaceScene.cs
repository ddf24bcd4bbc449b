// The race scene that Unity would load, built in code from the game's classes with their
// inspector references, and blank placeholders for the art. The example runs it; the tests
// build the same scene.
using UnityEngine;
using UnityEngine.UI;

public class RaceScene
{
    public GameObject player, healthBar, lapAnim, secondCarButton, thirdCarButton;
    public DriveCar drive;
    public Image bar;
    public EnemyRaceSpawn spawner;
    public LineFollow marker;
    public AudioSource clash;
    public CarController controls;
    public InAppPurchase store;

    public RaceScene(int race, int car)
    {
        Engine.NewScene();
        // What the menu leaves for the race.
        PlayerPrefs.SetInt("race", race);
        MenuDataHandler.carsel = car;

        // The health bar comes first, so that its Start runs before DriveCar.Start hides it.
        healthBar = new GameObject("HealthBar");
        bar = healthBar.AddComponent<Image>();
        healthBar.AddComponent<HealthBarScript>();
        lapAnim = new GameObject("LapAnim");

        player = new GameObject("Car") { tag = "Player" };
        drive = player.AddComponent<DriveCar>();
        drive.camera = new GameObject("Camera").AddComponent<Camera>();
        drive.lapAnim = lapAnim;
        drive.healthaBar = healthBar;
        drive.destroyer = Engine.Prefab("Destroyer");
        drive.explosion = Engine.Prefab("Explosion").AddComponent<ParticleSystem>();

        spawner = new GameObject("EnemyRaceSpawn").AddComponent<EnemyRaceSpawn>();
        spawner.enemyCarForNewIdea = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject competitor = Engine.Prefab("Competitor" + i, "Race");
            if (i % 2 == 0)
                competitor.AddComponent<LikeCar1EnemyMove>();
            else
                competitor.AddComponent<LikeCar4EnemyMove>();
            competitor.AddComponent<EnemyCarDeletation>();
            competitor.AddComponent<Collider>();
            spawner.enemyCarForNewIdea[i] = competitor;
        }

        // Boxes 0 and 1 are missiles, 2 to 10 barriers, 11 the fire ring and 12 to 15 cars.
        spawner.boxes = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            GameObject box = Engine.Prefab("Box" + i, i < 2 ? "DestroyMissile" : i < 11 ? "Finish" : i > 11 ? "Race" : "Untagged");
            box.AddComponent<Collider>();
            if (i < 2)
                box.AddComponent<LikeDestroyMissile>();
            else if (i == 11)
                box.AddComponent<LikeFireRing>();
            else if (i > 11)
                box.AddComponent<LikeCar1EnemyMove>();
            spawner.boxes[i] = box;
        }

        marker = new GameObject("Marker").AddComponent<LineFollow>();
        clash = new GameObject("Clash").AddComponent<AudioSource>();
        secondCarButton = new GameObject("BuySecondCar");
        thirdCarButton = new GameObject("BuyThirdCar");

        GameObject game = new GameObject("Game");
        game.AddComponent<AudioManager>().sounds = new[] { clash };
        game.AddComponent<DataImplementer>();
        game.AddComponent<CountDownScript>();
        controls = game.AddComponent<CarController>();
        game.AddComponent<Instantiation>();
        game.AddComponent<healthBarCollectionText>().healthBar = healthBar;
        LevelUp levelUp = game.AddComponent<LevelUp>();
        levelUp.secondCarButton = secondCarButton;
        levelUp.thirdCarButton = thirdCarButton;
        store = game.AddComponent<InAppPurchase>();
    }
}
