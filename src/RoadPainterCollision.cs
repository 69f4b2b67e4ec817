/*
 * Paints the road. Entering a Patch trigger shows the patch, removes its box collider and untags
 * it so it counts once. It then lowers the shared Objectives and asks GameManager to check the
 * level.
 */
using UnityEngine;

public class RoadPainterCollision : MonoBehaviour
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

    public void OnTriggerEnter(Collider triggeredObject)
    {
        if (triggeredObject.CompareTag("Patch"))
        {
            triggeredObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
            Destroy(triggeredObject.gameObject.GetComponent<BoxCollider>());
            triggeredObject.gameObject.tag = "Untagged";

            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
        }
    }
}
