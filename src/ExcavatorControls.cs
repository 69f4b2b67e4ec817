/*
 * Moves the excavator's body, arm, elbow and hand from four UI sliders, and plays the machine
 * sound while they move. Each slider rests at 0.5: above it the joint turns toward its max angle,
 * and below it toward its min angle, by its speed each frame. Update runs the four joints in a
 * fixed order, and all of them reuse one angle field. The first three joints call PlayAudio to
 * start or stop the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorControls : MonoBehaviour
{
    [Header("Excavator Parts")]
    public Transform Body_T;
    public Transform Arm_T;
    public Transform Elbow_T;
    public Transform Hand_T;

    [Header("Movement Ranges")]
    public float minBody;
    public float maxBody;
    public float minArm;
    public float maxArm;
    public float minElbow;
    public float maxElbow;
    public float minHand;
    public float maxHand;

    [HideInInspector]
    public bool ClawState = true;

    [Header("Movement Speed")]
    public float Body_Speed;
    public float Arm_Speed;
    public float ElbowSpeed;
    public float Hand_Speed;

    [Header("UI Elements")]
    public Slider Body_Slider;
    public Slider Arm_Slider;
    public Slider Elbow_Slider;
    public Slider Hand_Slider;

    /// <summary>
    /// A scratch value shared by all four joint methods; each method recomputes it before using it.
    /// </summary>
    private float angle;

    private void Start()
    {
        // Hides the second child of the object named ExcavatorControls when the excavator starts.
        GameObject.Find("ExcavatorControls").transform.GetChild(1).gameObject.SetActive(false);
    }

    void Update()
    {
        BodyMovement();
        ArmMovement();
        ElbowMovement();
        HandMovement();
    }

    private void BodyMovement()
    {
        if (Body_Slider.value > 0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            // localEulerAngles returns values from 0 to 360, so angles above 180 are mapped to
            // negative values, for example 350 becomes -10. This lets the min and max limits be
            // negative.
            angle = (angle > 180) ? angle - 360 : angle;

            // The limit is checked before the step, so a joint can pass it by up to one step. With
            // maxBody 90, angle 89 and Body_Speed 2, the body ends at 91 and then stops.
            if (angle < maxBody)
            {
                // Body_Speed is added once per Update with no time scaling, so it is measured in
                // degrees per frame.
                Body_T.localEulerAngles += new Vector3(0, Body_Speed, 0);
                PlayAudio(true);
            }
            else
                PlayAudio(false);
        }
        else if (Body_Slider.value < 0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minBody)
            {
                Body_T.localEulerAngles -= new Vector3(0, Body_Speed, 0);
                PlayAudio(true);
            }
            else
                PlayAudio(false);
        }

        // When every slider is centred nothing moves, so the sound is stopped. The same check
        // closes each of the first three joint methods.
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5)
            PlayAudio(false);
    }

    private void ArmMovement()
    {
        if (Arm_Slider.value > 0.5)
        {
            // The arm, elbow and hand turn about their local x axis, while the body turns about y.
            angle = Arm_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxArm)
            {
                Arm_T.localEulerAngles += new Vector3(Arm_Speed, 0, 0);
                PlayAudio(true);
            }
            else
                PlayAudio(false);
        }
        else if (Arm_Slider.value < 0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minArm)
            {
                Arm_T.localEulerAngles -= new Vector3(Arm_Speed, 0, 0);
                PlayAudio(true);
            }

            else
                PlayAudio(false);
        }

        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5)
            PlayAudio(false);
    }

    private void ElbowMovement()
    {
        if (Elbow_Slider.value > 0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxElbow)
            {
                Elbow_T.localEulerAngles += new Vector3(ElbowSpeed, 0, 0);

                PlayAudio(true);
            }
            else
                PlayAudio(false);
        }
        else if (Elbow_Slider.value < 0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minElbow)
            {
                Elbow_T.localEulerAngles -= new Vector3(ElbowSpeed, 0, 0);

                PlayAudio(true);
            }
            else
                PlayAudio(false);
        }

        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5)
            PlayAudio(false);
    }

    private void HandMovement()
    {
        if (Hand_Slider.value > 0.5)
        {
            angle = Hand_T.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            // The hand moves without calling PlayAudio, so it makes no sound on its own.
            if (angle < maxHand)
                Hand_T.localEulerAngles += new Vector3(Hand_Speed, 0, 0);
        }
        else if (Hand_Slider.value < 0.5)
        {
            angle = Hand_T.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minHand)
                Hand_T.localEulerAngles -= new Vector3(Hand_Speed, 0, 0);
        }
    }

    /// <summary>
    /// Plays the machine's own AudioSource while a joint moves, without restarting it, and stops it
    /// when told false.
    /// </summary>
    private void PlayAudio(bool trigger)
    {
        // The AudioSource is looked up on every call and must be on this same GameObject.
        AudioSource machineSound = GetComponent<AudioSource>();
        if (!trigger)
            machineSound.Stop();
        else if (!machineSound.isPlaying)
            machineSound.Play();
    }
}
