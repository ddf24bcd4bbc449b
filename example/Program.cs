// The start: plays the engine's part for one race, in frames of 1/60 s, and prints a line a step.
// Arguments: the race number (0 to 4) and the car picked (1 to 4).
using System;
using System.Linq;
using UnityEngine;

const float frame = 1f / 60;
RaceScene scene = new RaceScene(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 1);

Engine.Frame(frame);
Print("scene loaded");
scene.store.Buy2ndCar();
Print("car2 " + PlayerPrefs.GetFloat("car2"));

while (!CountDownScript.start2ndScene)
    Engine.Frame(frame);
Print("countdown over");
scene.controls.RaceBtnDown();
Input.acceleration = new Vector3(0.005f, 0, 0);

// The contacts that physics would deliver as the car reaches them. Cars 2 and 4 drive along their
// own -y, which is the world's here: nothing is rotated.
GameObject[] ahead = { Place("RoadEnd", 600), Place("Grass", 1200), GameObject.FindGameObjectWithTag("Race"), Place("Finish", 3000) };
int next = 0;
for (int i = 0; i < 60 * 60 && !MainLevelUp.gameOverBool; i++)
{
    Vector3 at = scene.player.transform.position;
    bool reached = next < ahead.Length && at.z - at.y >= ahead[next].transform.position.z;
    if (reached)
        scene.player.SendMessage("OnTriggerEnter", ahead[next].GetComponent<Collider>());
    Engine.Frame(frame);
    if (reached)
        Print("hit " + ahead[next++].tag);
}
Print(MainLevelUp.gameOverBool ? "round over" : "still racing");

GameObject Place(string tag, float z)
{
    GameObject contact = new GameObject(tag) { tag = tag };
    contact.AddComponent<Collider>();
    contact.transform.position = new Vector3(0, 0, z);
    return contact;
}

void Print(string step)
{
    int boxes = Engine.objects.Count(o => o.name.StartsWith("Box"));
    int competitors = Engine.objects.Count(o => o.name.StartsWith("Competitor"));
    Console.WriteLine(FormattableString.Invariant(
        $"{step,-16} speed {DriveCar.speed,5:F1}  at {scene.player.transform.position}  laps {DriveCar.countForLevel}  health {HealthBarScript.health,3}  bar {scene.bar.fillAmount:F2}  spawned {competitors} competitors, {boxes} boxes"));
}
