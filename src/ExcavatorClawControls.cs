/*
 * Each frame, this reads five UI sliders and turns the excavator's body, arm, elbow, hand and two
 * claw transforms a fixed step toward the side each slider leans to. A slider value above 0.5
 * turns one way and a value below 0.5 turns the other; exactly 0.5 leaves that joint alone. All
 * joints except the hand stop at inspector-set min/max angles. Every movement method reuses the
 * `angle` field as scratch and calls PlayAudio, so within a frame the last PlayAudio call decides
 * whether the machine sound is playing. The right claw's movement also sets the public ClawState
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorClawControls : MonoBehaviour
{
    [Header("Excavator Parts")]
    public Transform Body_T;
    public Transform Arm_T;
    public Transform Elbow_T;
    public Transform Hand_T;
    public Transform Claw_Right;
    public Transform Claw_Left;

    [Header("Movement Ranges")]
    public float minBody;
    public float maxBody;
    public float minArm;
    public float maxArm;
    public float minElbow;
    public float maxElbow;
    public float minClawRight;
    public float maxClawRight;
    public float minClawLeft;
    public float maxClawLeft;

    [Header("Movement Speed")]
    public float Body_Speed;
    public float Arm_Speed;
    public float ElbowSpeed;
    public float Hand_Speed;
    public float Claw_Speed;

    [Header("UI Elements")]
    public Slider Body_Slider;
    public Slider Arm_Slider;
    public Slider Elbow_Slider;
    public Slider Hand_Slider;
    public Slider Claw_Slider;

   
    /// <summary>
    /// This is recomputed before every use, so it carries nothing between methods or frames.
    /// </summary>
    private float angle;

    [HideInInspector]
    public bool ClawState = true;

    void Start()
    {

    }
    void Update()
    {
        BodyMovement();
        ArmMovement();
        ElbowMovement();
        HandMovement();
        ClawMovementRight();
        ClawMovementLeft();

        // After all joints move, the hand's world rotation is rebuilt from its world yaw alone,
        // with pitch and roll zeroed, so it stays level however the arm and elbow are tilted.
        Hand_T.rotation = Quaternion.Euler(new Vector3(0, Hand_T.eulerAngles.y, 0));
    }

    #region USER_TOUCH_REACTION
    private void BodyMovement()
    {

        if (Body_Slider.value > 0.5)
        {

            angle = Body_T.transform.localEulerAngles.y;
            // localEulerAngles reports 0..360, so values over 180 are folded to negative numbers
            // (350 becomes -10) to allow comparison against negative min limits.
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxBody)
            {
                Body_T.localEulerAngles += new Vector3(0, Body_Speed, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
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
            {
                PlayAudio(false);
            }
        }

        // When every slider sits exactly at 0.5, sound is stopped. This same check repeats at the
        // end of each movement method.
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
    }
    

    private void ArmMovement()
    {

        if (Arm_Slider.value > 0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxArm)
            {
                Arm_T.localEulerAngles += new Vector3(Arm_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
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
            {
                PlayAudio(false);
            }
        }

        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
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
            {
                PlayAudio(false);
            }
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
            {
                PlayAudio(false);
            }
        }
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
    }
    

    private void HandMovement()
    {

        if (Hand_Slider.value > 0.5)
        {
            angle = Hand_T.transform.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;

            // The hand has no min/max check, so it keeps spinning and the sound keeps playing
            // while its slider is off-centre.
            Hand_T.localEulerAngles += new Vector3(0, Hand_Speed, 0);
            PlayAudio(true);
        }
        else if (Hand_Slider.value < 0.5)
        {
            angle = Hand_T.transform.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;

            Hand_T.localEulerAngles -= new Vector3(0, Hand_Speed, 0);
            PlayAudio(true);
        }
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
    }
    

    private void ClawMovementRight()
    {
        if (Claw_Slider.value > 0.5)
        {

            angle = Claw_Right.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxClawRight)
            {
                Claw_Right.localEulerAngles += new Vector3(Claw_Speed, 0, 0);
                // While opening, the flag turns true once the pre-step angle is above -3.5. While
                // closing, it turns false below -15. Between those values the result depends on
                // direction: at -10 it is false when opening and true when closing.
                if (angle > -3.5f)
                {
                    ClawState = true;
                }
                else
                {
                    ClawState = false;
                }
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        else if (Claw_Slider.value < 0.5)
        {
            angle = Claw_Right.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minClawRight)
            {
                Claw_Right.localEulerAngles -= new Vector3(Claw_Speed, 0, 0);
                if (angle < -15)
                {
                    ClawState = false;
                }
                else
                {
                    ClawState = true;
                }
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
    }
    

    private void ClawMovementLeft()
    {
        // The left claw's directions are mirrored, so a slider below 0.5 increases its angle. One
        // slider therefore drives the two claws in opposite directions.
        if (Claw_Slider.value < 0.5)
        {

            angle = Claw_Left.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle < maxClawLeft)
            {
                Claw_Left.localEulerAngles += new Vector3(Claw_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        else if (Claw_Slider.value > 0.5)
        {
            angle = Claw_Left.transform.localEulerAngles.x;
            angle = (angle > 180) ? angle - 360 : angle;

            if (angle > minClawLeft)
            {
                Claw_Left.localEulerAngles -= new Vector3(Claw_Speed, 0, 0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }
        if (Body_Slider.value == 0.5 && Arm_Slider.value == 0.5 && Elbow_Slider.value == 0.5 && Hand_Slider.value == 0.5 && Claw_Slider.value == 0.5)
        {
            PlayAudio(false);
        }
    }
    

    /// <summary>
    /// This needs an AudioSource on the same GameObject and looks it up on each call. A true value
    /// starts the sound only if it is not already playing, so repeated calls don't restart the
    /// clip. A false value always stops it.
    /// </summary>
    private void PlayAudio(bool trigger)
    {
        AudioSource machineSound = GetComponent<AudioSource>();
        if (!trigger)
        {
            machineSound.Stop();
        }
        else if (!machineSound.isPlaying)
        {
            machineSound.Play();
        }
    }
    #endregion
}
