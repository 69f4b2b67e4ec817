/*
 * Rolls patches. When the roller leaves a Patch trigger, the patch is shown, its collider is made
 * solid and it is untagged so it counts once. Objectives then drops and GameManager checks the
 * level.
 */
using UnityEngine;

public class RollerCollision : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.counter = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerExit(Collider triggeredObject)
    {
        if (triggeredObject.CompareTag("Patch"))
        {
            triggeredObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
            triggeredObject.gameObject.GetComponent<BoxCollider>().isTrigger = false;
            triggeredObject.gameObject.tag = "Untagged";

            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
        }
    }
}
