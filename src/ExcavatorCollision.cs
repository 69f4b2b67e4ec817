/*
 * Drives the excavator's load-and-deliver cycle and tracks level objectives. Start picks the
 * carried item and dune for the current level, sets up the counter text, and hides the parking
 * area; on level 1 it also hides the turn buttons. OnTriggerEnter toggles itemPicked. An empty
 * bucket picks up from a patch or a sand collider, and a full one delivers to a red area, a load
 * point or, on later levels, a patch. Each delivery calls GameCheck, which lowers Objectives and
 * asks GameManager to check the level. When a load leaves one objective, ChangeVehicle hands
 * control to the second vehicle behind a fade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorCollision : MonoBehaviour
{
    public GameObject sand;
    public GameObject concrete;
    public GameObject sandText;
    public GameObject concreteText;

    public Image leftTurnButton;
    public Image rightTurnButton;

    public Transform sandDune;
    public Transform concreteDune;

    private bool itemPicked;

    private int totalObjectives;
    /// <summary>
    /// The next child of the LoadSand object to reveal. It starts at 1, so a load never turns on
    /// child 0.
    /// </summary>
    private int index = 1;

    private GameObject item;
    private Transform dune;

    private Text itemText;

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.counter = 0;

        // Levels 1, 2, 5 and 7 carry sand and levels 6 and 8 carry concrete. Any other level
        // leaves item and dune null.
        switch (GameManager.Instance.CurrentLevel)
        {
            case 1:
            case 2:
            case 5:
            case 7:
                item = sand;
                dune = sandDune;
                break;
            case 6:
            case 8:
                item = concrete;
                dune = concreteDune;
                break;
        }

        // Levels 2, 5 and 6 show a counter whose goal is one less than Objectives, so Objectives 4
        // gives "0/3".
        switch (GameManager.Instance.CurrentLevel)
        {
            case 2:
            case 5:
                sandText.SetActive(true);

                itemText = sandText.transform.GetChild(0).GetComponent<Text>();
                itemText.text = "0/" + (GameManager.Instance.Objectives - 1).ToString();
                break;
            case 6:
                concreteText.SetActive(true);

                itemText = concreteText.transform.GetChild(0).GetComponent<Text>();
                itemText.text = "0/" + (GameManager.Instance.Objectives - 1).ToString();
                break;
        }

        // The parking area is stored before it is hidden, because FindGameObjectWithTag does not
        // find inactive objects. Keeping the reference lets the LoadSand branch show it again
        // later.
        if (GameObject.FindGameObjectWithTag("ParkingArea"))
        {
            GameManager.Instance.parkingPoint = GameObject.FindGameObjectWithTag("ParkingArea");
            GameManager.Instance.parkingPoint.SetActive(false);
        }

        totalObjectives = GameManager.Instance.Objectives;

        if (GameManager.Instance.CurrentLevel == 1)
        {
            leftTurnButton.enabled = false;
            rightTurnButton.enabled = false;
        }
    }

    public void OnTriggerEnter(Collider triggeredObject)
    {
        // itemPicked splits the handler: only pickups are handled while the bucket is empty and
        // only deliveries while it is carrying, so one trigger never does both.
        if (!itemPicked)
        {
            if (triggeredObject.CompareTag("Patch") && GameManager.Instance.CurrentLevel < 7)
            {
                triggeredObject.gameObject.SetActive(false);
                item.SetActive(true);

                itemPicked = true;

                if (triggeredObject.gameObject.GetComponent<bl_MiniMapItem>())
                {
                    triggeredObject.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Destroy(triggeredObject.gameObject.GetComponent<bl_MiniMapItem>());
                }
            }
            else if (triggeredObject.CompareTag("SandCollider"))
            {
                // Each scoop lowers the dune by 0.15 units, so the pile shrinks visibly.
                dune.position = new Vector3(dune.position.x, dune.position.y - 0.15f, dune.position.z);

                item.SetActive(true);

                itemPicked = true;

                if (triggeredObject.gameObject.GetComponent<bl_MiniMapItem>())
                {
                    triggeredObject.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    Destroy(triggeredObject.gameObject.GetComponent<bl_MiniMapItem>());
                }
            }
        }
        else if (itemPicked)
        {
            if (triggeredObject.CompareTag("RedArea"))
            {
                triggeredObject.transform.GetChild(0).gameObject.SetActive(true);
                itemPicked = false;

                item.SetActive(false);

                GameCheck();
            }
            else if (triggeredObject.CompareTag("LoadSand"))
            {
                GameManager.Instance.counter++;
                // With Objectives 4 at Start the counter shows "0/3". Each load raises counter and
                // GameCheck lowers Objectives, so the third load shows "3/3" and leaves Objectives
                // at 1.
                itemText.text = GameManager.Instance.counter.ToString() + "/" + (totalObjectives - 1).ToString();

                triggeredObject.transform.GetChild(index).gameObject.SetActive(true);
                index++;

                itemPicked = false;

                item.SetActive(false);

                GameCheck();

                // Objectives is read after GameCheck has decremented it, so this fires on the load
                // that leaves one objective. It switches vehicles and shows the parking area.
                if (GameManager.Instance.Objectives == 1)
                {
                    ChangeVehicle();

                    if (GameManager.Instance.parkingPoint != null)
                    {
                        GameManager.Instance.parkingPoint.SetActive(true);
                        GameManager.Instance.parkingPoint.GetComponent<bl_MiniMapItem>().enabled = true;
                    }
                }
            }
            else if (triggeredObject.CompareTag("Patch") && GameManager.Instance.CurrentLevel > 6)
            {
                // Showing the patch, making its collider solid and untagging it means the patch
                // cannot trigger this handler again.
                triggeredObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
                triggeredObject.gameObject.GetComponent<BoxCollider>().isTrigger = false;
                triggeredObject.gameObject.tag = "Untagged";

                item.SetActive(false);
                itemPicked = false;

                GameCheck();
            }
        }
    }

    private void ChangeVehicle()
    {
        // Hides the counter panel, which is the parent of itemText.
        itemText.gameObject.transform.parent.gameObject.SetActive(false);

        // The excavator loses the Player tag and stops responding to physics; FadeOut later gives
        // both to the second vehicle.
        GameManager.Instance.mainPlayer.tag = "Untagged";

        GameManager.Instance.mainPlayer.GetComponent<Rigidbody>().isKinematic = true;

        Fader.Instance.FadeIn(1f);
        // FadeIn runs for one second and the coroutine waits one second, so the swap in FadeOut
        // happens as that fade ends.
        StartCoroutine(FadeOut(1));
    }

    IEnumerator FadeOut(int t)
    {
        yield return new WaitForSeconds(t);

        Fader.Instance.FadeOut(1f);

        GameManager.Instance.excavatingControls.transform.localScale = new Vector3(0, 0, 0);
        GameManager.Instance.excavatingControls.SetActive(false);

        GameManager.Instance.secPlayer.tag = "Player";

        GameManager.Instance.secPlayer.GetComponent<Rigidbody>().isKinematic = false;

        // The chase camera, the orbit camera and the minimap all retarget to the second vehicle's
        // transform.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().playerCar = GameManager.Instance.secPlayer.transform;

        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCameraOrbit>().target = GameManager.Instance.secPlayer.transform;

        GameManager.Instance.miniMap.m_Target = GameManager.Instance.secPlayer;

        // Stops every coroutine on this component, including this one, once the swap is done.
        StopAllCoroutines();
    }

    private void GameCheck()
    {
        // Objectives lives on GameManager, so each collision script lowers the same count before
        // calling LevelCheck.
        GameManager.Instance.Objectives--;
        GameManager.Instance.LevelCheck();
    }
}
