/*
 * Lets the claw pick up and drop pipes, and on levels 3 and 4 keeps a drop count on screen.
 * OnTriggerEnter remembers the pipe the claw touches and removes the minimap marker of the first
 * such pipe. Update then reads ClawState from ExcavatorClawControls on the Player each frame, and
 * either attaches that pipe to the claw's parent or releases it. Start must run first, because it
 * resets the shared GameManager flag and counter and caches the controls and the on-screen text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While ClawState is true, a touched pipe rides on the claw's parent. When it turns false, the
/// carried pipe is released with physics and the drop is counted.
/// </summary>
public class ExcavatorClawCollision : MonoBehaviour
{
    public GameObject pipeText;

    /// <summary>
    /// The pipe currently inside the trigger. It is cleared when the pipe leaves the trigger, or
    /// once a released pipe has been given a new Rigidbody.
    /// </summary>
    private GameObject pipe;
    private ExcavatorClawControls clawControls;

    private bool hasControls;

    private int totalObjectives;
    private Text itemText;

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.oneTimeCollison = false;
        GameManager.Instance.counter = 0;

        clawControls = GameObject.FindGameObjectWithTag("Player").GetComponent<ExcavatorClawControls>();

        // Without ExcavatorClawControls on the Player, hasControls stays false and Update does
        // nothing.
        if (clawControls != null)
            hasControls = true;

        // Level 3 shows one fewer than Objectives as the goal and level 4 shows all of them, so
        // Objectives 4 gives "0/3" or "0/4". Any other level leaves itemText unset.
        switch (GameManager.Instance.CurrentLevel)
        {
            case 3:
                pipeText.SetActive(true);

                itemText = pipeText.transform.GetChild(0).GetComponent<Text>();
                itemText.text = "0/" + (GameManager.Instance.Objectives - 1).ToString();
                break;
            case 4:
                pipeText.SetActive(true);

                itemText = pipeText.transform.GetChild(0).GetComponent<Text>();
                itemText.text = "0/" + GameManager.Instance.Objectives.ToString();
                break;
        }

        // Captured once here, so later changes to Objectives do not alter the goal shown in
        // Update.
        totalObjectives = GameManager.Instance.Objectives;
    }

    // Update is called once per frame
    void Update()
    {
        if (hasControls)
        {
            if (clawControls.ClawState && pipe != null)
            {
                pipe.transform.parent = this.gameObject.transform.parent;
                // Removing the Rigidbody stops physics from pulling the pipe off the claw. This
                // repeats every frame while ClawState stays true.
                Destroy(pipe.GetComponent<Rigidbody>());
            }
            else if (!clawControls.ClawState && pipe != null && pipe.transform.parent == this.gameObject.transform.parent)
            {
                // The drop is counted only while dropPipe is false, and setting it true here makes
                // later releases skip the count while it stays true.
                if (!GameManager.Instance.dropPipe)
                {
                    GameManager.Instance.dropPipe = true;
                    GameManager.Instance.counter++;

                    switch (GameManager.Instance.CurrentLevel)
                    {
                        case 3:
                            itemText.text = GameManager.Instance.counter.ToString() + "/" + (totalObjectives - 1).ToString();
                            break;
                        case 4:
                            itemText.text = GameManager.Instance.counter.ToString() + "/" + totalObjectives.ToString();
                            break;
                    }
                }

                pipe.transform.parent = null;

                // A new Rigidbody with mass 10 lets the pipe fall. Clearing pipe afterwards ends
                // the release branch for that pipe.
                if (!pipe.GetComponent<Rigidbody>())
                {
                    pipe.AddComponent<Rigidbody>();
                    pipe.GetComponent<Rigidbody>().mass = 10;
                    pipe = null;
                }
            }
        }
    }

    public void OnTriggerEnter(Collider triggeredObject)
    {
        if (triggeredObject.CompareTag("Pipe"))
        {
            pipe = triggeredObject.gameObject;

            // The marker object is found by appending "M" to the pipe's name, so "Pipe1" gives
            // "Pipe1M". oneTimeCollison limits this to one pipe after Start resets it.
            if (!GameManager.Instance.oneTimeCollison && GameObject.Find(triggeredObject.gameObject.name + "M"))
            {
                GameManager.Instance.oneTimeCollison = true;
                GameObject.Find(triggeredObject.gameObject.name + "M").GetComponent<bl_MiniMapItem>().DestroyItem(true);
                Destroy(GameObject.Find(triggeredObject.gameObject.name + "M"));
            }
        }
    }

    public void OnTriggerExit(Collider triggeredObject)
    {
        if (triggeredObject.CompareTag("Pipe"))
        {
            pipe = null;
        }
    }
}
