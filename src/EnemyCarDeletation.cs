/*
 * Destroys any object tagged Finish or DestroyMissile that enters this object's trigger.
 */
using UnityEngine;

public class EnemyCarDeletation : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag.Equals("Finish") || other.gameObject.tag.Equals("DestroyMissile"))
        {
            Destroy(other.gameObject);
        }
    }
}
