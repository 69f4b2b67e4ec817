// The game's four scenes by build index, built in code as the engine would load them (the engine's
// scenes are not in the repository): each object is named after the field it fills and wired as
// the scene wires it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load once the old scene's objects are cleared. Fields are wired
/// straight after AddComponent, before Engine.Frame gives the new behaviours Awake and Start.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level reads this at index level number minus one, so entry 0 is level 1. The three tables
    /// each hold ten entries, one per level.
    /// </summary>
    static readonly string[] Instructions =
    {
        "Dig sand and drop it in the red area.",
        "Load the truck with sand, then drive it to the parking area.",
        "Carry the pipes with the claw and keep them off the hazard.",
        "Carry the pipes with the claw before time runs out.",
        "Load the truck with sand, then drive it to the parking area.",
        "Load the truck with concrete, then drive it to the parking area.",
        "Fill each patch of the road with sand.",
        "Fill each patch of the road with concrete.",
        "Paint each patch of the road.",
        "Roll over each patch of the road.",
    };
    /// <summary>
    /// Objective count per level, indexed the same way: level 4 gets Objectives[3], which is 2.
    /// </summary>
    static readonly int[] Objectives = { 3, 4, 3, 2, 4, 4, 3, 3, 3, 3 };
    // Seconds of each level; 0 is untimed.
    static readonly int[] Seconds = { 0, 180, 30, 60, 180, 180, 0, 90, 0, 0 };

    /// <summary>
    /// Only build indices 1 to 4 get a builder, so "load 0" or "load 5" finds none.
    /// </summary>
    public static void Register()
    {
        Application.platform = RuntimePlatform.Android;
        Add(1, "Splash", () => Make<Splash>("Splash"));
        Add(2, "MainMenu", MenuScene);
        Add(3, "LevelSelect", SelectScene);
        Add(4, "Gameplay", GameScene);
    }

    /// <summary>
    /// Wraps the builder so each load first logs its index and name, for example "scene 4:
    /// Gameplay".
    /// </summary>
    static void Add(int index, string name, Action build) =>
        SceneManager.builders[index] = () => { Debug.Log("scene " + index + ": " + name); build(); };

    static void MenuScene()
    {
        // The dialogs start hidden and reach MainMenu through its fields, since GameObject.Find
        // skips inactive objects.
        MainMenu menu = Make<MainMenu>("MainMenu");
        menu.RateUs = Make("RateUs", active: false);
        menu.ExitDialog = Make("ExitDialog", active: false);
    }

    static void SelectScene()
    {
        LevelSelect select = Make<LevelSelect>("LevelSelect");
        select.Load_Screen = Make("Load_Screen", active: false);
        select.nextButton = Make("nextButton");
        select.backButton = Make("backButton");
        select.FillBar = Make<Slider>("FillBar");
        select.Locked = true;
        // Buttons are added in order, so LevelButtons[i - 1] is level i; only LevelBtn1 to
        // LevelBtn5 start active.
        for (int i = 1; i <= 10; i++)
            select.LevelButtons.Add(Make<Button>("LevelBtn" + i, active: i <= 5));
    }

    /// <summary>
    /// One gameplay scene serves all ten levels, with one hidden object per level.
    /// </summary>
    static void GameScene()
    {
        // Before LevelManager, whose Start reads the minimap that this finds.
        Make<GetComponent>("GetComponent");
        // The tag lets FindGameObjectWithTag reach it; in this engine that lookup returns only
        // active objects, and this one stays active.
        Make<bl_MiniMap>("MiniMap", tag: "MiniMap");
        GameObject camera = Make("MainCamera", tag: "MainCamera");
        camera.AddComponent<RCCCarCamera>();
        camera.AddComponent<RCCCameraOrbit>().enabled = false;
        // Fader.Instance is set only when the next Engine.Frame gives the fader its Awake.
        Fader fader = Make<Fader>("Fader");
        fader.FadeImage = fader.gameObject.AddComponent<Image>();

        // Child 0 holds the arm sliders, child 1 the claw slider that ExcavatorControls hides.
        GameObject controls = Make("ExcavatorControls", active: false);
        // Made in this order so ArmSliders becomes child 0 and ClawSliders child 1, since GetChild
        // counts in parenting order.
        GameObject arms = Make("ArmSliders", controls), claws = Make("ClawSliders", controls);
        // Both excavators get these same four sliders, each starting at 0.5.
        Slider body = Slider("Body_Slider", arms), arm = Slider("Arm_Slider", arms);
        Slider elbow = Slider("Elbow_Slider", arms), hand = Slider("Hand_Slider", arms);

        GameObject excavator = Machine("Excavator");
        ExcavatorControls dig = excavator.AddComponent<ExcavatorControls>();
        (dig.Body_Slider, dig.Arm_Slider, dig.Elbow_Slider, dig.Hand_Slider) = (body, arm, elbow, hand);
        dig.Body_T = Make("Body", excavator).transform;
        dig.Arm_T = Make("Arm", dig.Body_T.gameObject).transform;
        dig.Elbow_T = Make("Elbow", dig.Arm_T.gameObject).transform;
        dig.Hand_T = Make("Hand", dig.Elbow_T.gameObject).transform;
        (dig.minBody, dig.maxBody, dig.minArm, dig.maxArm, dig.minElbow, dig.maxElbow, dig.minHand, dig.maxHand) = (-60, 60, -30, 40, -40, 40, -60, 60);
        (dig.Body_Speed, dig.Arm_Speed, dig.ElbowSpeed, dig.Hand_Speed) = (1, 0.5f, 0.5f, 2);
        // The loads are hidden children of the hand; each counter is a hidden root panel.
        ExcavatorCollision load = excavator.AddComponent<ExcavatorCollision>();
        load.sand = Make("Sand", dig.Hand_T.gameObject, false);
        load.concrete = Make("Concrete", dig.Hand_T.gameObject, false);
        load.sandText = Counter("SandText");
        load.concreteText = Counter("ConcreteText");
        load.leftTurnButton = Make<Image>("LeftTurnButton");
        load.rightTurnButton = Make<Image>("RightTurnButton");
        load.sandDune = Make("SandDune").transform;
        load.concreteDune = Make("ConcreteDune").transform;

        // The claw excavator's parts carry a Claw prefix, so none shares a name with the
        // excavator's parts.
        GameObject clawExcavator = Machine("ClawExcavator");
        ExcavatorClawControls grab = clawExcavator.AddComponent<ExcavatorClawControls>();
        (grab.Body_Slider, grab.Arm_Slider, grab.Elbow_Slider, grab.Hand_Slider) = (body, arm, elbow, hand);
        grab.Claw_Slider = Slider("Claw_Slider", claws);
        grab.Body_T = Make("ClawBody", clawExcavator).transform;
        grab.Arm_T = Make("ClawArm", grab.Body_T.gameObject).transform;
        grab.Elbow_T = Make("ClawElbow", grab.Arm_T.gameObject).transform;
        grab.Hand_T = Make("ClawHand", grab.Elbow_T.gameObject).transform;
        grab.Claw_Right = Make("Claw_Right", grab.Hand_T.gameObject).transform;
        grab.Claw_Left = Make("Claw_Left", grab.Hand_T.gameObject).transform;
        (grab.minBody, grab.maxBody, grab.minArm, grab.maxArm, grab.minElbow, grab.maxElbow) = (-60, 60, -30, 40, -40, 40);
        (grab.minClawRight, grab.maxClawRight, grab.minClawLeft, grab.maxClawLeft) = (-30, 0, 0, 30);
        (grab.Body_Speed, grab.Arm_Speed, grab.ElbowSpeed, grab.Hand_Speed, grab.Claw_Speed) = (1, 0.5f, 0.5f, 2, 1);
        // The claw's trigger sits on the hand, which carries a grabbed pipe.
        GameObject claw = Make("Claw", grab.Hand_T.gameObject);
        // "enter Claw Pipe1" makes Program.Trigger call OnTriggerEnter, where defined, on this
        // object's scripts with Pipe1's collider.
        claw.AddComponent<BoxCollider>().isTrigger = true;
        claw.AddComponent<ExcavatorClawCollision>().pipeText = Counter("PipeText");

        GameObject truck = Machine("Truck");
        GameObject painter = Machine("RoadPainter");
        painter.AddComponent<RoadPainterCollision>();
        GameObject roller = Machine("Roller");
        roller.AddComponent<RollerCollision>();

        LevelManager manager = Make<LevelManager>("LevelManager");
        manager.Players = new[] { excavator, clawExcavator, truck, painter, roller };
        manager.excavatingControls = controls;
        manager.drivingControls = Make("DrivingControls");
        manager.mainCamera = camera;
        manager.camToggle = Make<Toggle>("CamToggle");
        // Each dialog starts hidden; the two texts set just below are children of the timer and
        // instruction panels.
        manager.Game_Elements = new Game_Dialogues
        {
            Timer = Make("Timer", active: false),
            Instruction_Panel = Make("Instruction_Panel", active: false),
            GameExit = Make("GameExit", active: false),
            LevelComplete = Make("LevelComplete", active: false),
            FinalComplete = Make("FinalComplete", active: false),
            LevelFailed = Make("LevelFailed", active: false),
            LoadingScreen = Make("LoadingScreen", active: false),
        };
        manager.Game_Elements.Timer_txt = Make<Text>("Timer_txt", manager.Game_Elements.Timer);
        manager.Game_Elements.InstructionText = Make<Text>("InstructionText", manager.Game_Elements.Instruction_Panel);
        // PlayOneShot in this engine only records its clip, so "get FXAudioSource
        // AudioSource.played" prints the name of the last result clip played.
        manager.SFX_Elements = new SFX_Objects
        {
            Background_SFX = Make("Background_SFX"),
            CoundDownSFX = Make("CoundDownSFX", active: false),
            FXAudioSource = Make<AudioSource>("FXAudioSource"),
            LevelCompleteSFX = new AudioClip { name = "LevelCompleteSFX" },
            LevelFailedSFX = new AudioClip { name = "LevelFailedSFX" },
        };
        // Level n goes to Levels[n - 1], since levels are numbered from 1.
        manager.Levels = new Level_Data[10];
        for (int n = 1; n <= 10; n++)
            manager.Levels[n - 1] = Level(n);
    }

    /// <summary>
    /// Level n's object holds what its scripts meet; only the current level's is active, so the
    /// levels may share names.
    /// </summary>
    static Level_Data Level(int n)
    {
        // Made at the root and hidden, so none of its contents is active or found by
        // GameObject.Find until it is activated.
        GameObject level = Make("Level" + n, active: false);
        Level_Data data = new Level_Data
        {
            LevelObject = level,
            PrimarySpawnPoint = Make("Spawn", level).transform,
            SecondarySpawnPoint = Make("Spawn2", level).transform,
            Objective = Objectives[n - 1],
            Instruction = Instructions[n - 1],
            isTimeBased = Seconds[n - 1] > 0,
            LevelTime = Seconds[n - 1],
        };
        // Spawns sit 100 units apart along x: level 3 has (300, 0, 0) and (300, 0, 20), the second
        // turned 90 degrees about y.
        data.PrimarySpawnPoint.position = new Vector3(100 * n, 0, 0);
        data.SecondarySpawnPoint.position = new Vector3(100 * n, 0, 20);
        data.SecondarySpawnPoint.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        // && binds before ||, so this picks levels 1, 2 and 5 to 8.
        if (n <= 2 || n >= 5 && n <= 8)
            Area("SandCollider", level, "SandCollider");
        if (n == 1)
        {
            // Only level 1 gets the red drop area and the tutorial.
            Make("Dump", Area("RedArea", level, "RedArea"), false);
            GameTutorial tutorial = Make<GameTutorial>("Tutorial", level);
            tutorial.MsgPanel = Make("MsgPanel", level, false);
            tutorial.Instruction = new[] { Make("Tip1", tutorial.MsgPanel, false), Make("Tip2", tutorial.MsgPanel, false), Make("Tip3", tutorial.MsgPanel, false) };
        }
        // Levels 2, 5 and 6, whose instructions load the truck, get the load area and a parking
        // area.
        if (n == 2 || n == 5 || n == 6)
        {
            // Child 0 is the empty truck bed; each load shows the next child.
            GameObject truckLoad = Area("LoadSand", level, "LoadSand");
            // Load0 to Load3 are made in order, so child i is Load i; all start hidden.
            for (int i = 0; i < 4; i++)
                Make("Load" + i, truckLoad, false);
            Area("ParkingArea", level, "ParkingArea").AddComponent<bl_MiniMapItem>().enabled = false;
        }
        if (n == 3 || n == 4)
        {
            // Each pipe is tagged Pipe, with a trigger and a Rigidbody; Pipe1M or Pipe2M holds its
            // minimap item.
            for (int i = 1; i <= 2; i++)
            {
                Area("Pipe" + i, level, "Pipe").AddComponent<Rigidbody>();
                Make<bl_MiniMapItem>("Pipe" + i + "M", level);
            }
            // The hazard is untagged and carries PipeCollision, so "enter PipeHazard Pipe1" sends
            // the pipe's collider to that script.
            Area("PipeHazard", level, "Untagged").AddComponent<PipeCollision>();
        }
        // Levels 7 to 10 get three Patch-tagged triggers with disabled renderers, matching their
        // objective count of 3.
        if (n >= 7)
            for (int i = 1; i <= 3; i++)
                Area("Patch" + i, level, "Patch").AddComponent<MeshRenderer>().enabled = false;
        return data;
    }

    /// <summary>
    /// A null parent leaves the object at the root; an inactive parent hides its children.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Returns the new component, not the object; callers reach the object through gameObject, as
    /// GameScene does for the fader.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
        Make(name, parent, active, tag).AddComponent<T>();

    static Slider Slider(string name, GameObject parent)
    {
        Slider slider = Make<Slider>(name, parent);
        slider.value = 0.5f;
        return slider;
    }

    /// <summary>
    /// A hidden counter panel whose child 0 is its text.
    /// </summary>
    static GameObject Counter(string name)
    {
        GameObject panel = Make(name, active: false);
        Make<Text>(name + "Count", panel);
        return panel;
    }

    static GameObject Machine(string name)
    {
        GameObject machine = Make(name, active: false);
        // No collider is added, so a machine named as the other object in Program.Trigger gets no
        // message sent.
        machine.AddComponent<Rigidbody>();
        machine.AddComponent<AudioSource>();
        return machine;
    }

    static GameObject Area(string name, GameObject parent, string tag)
    {
        GameObject area = Make(name, parent, tag: tag);
        area.AddComponent<BoxCollider>().isTrigger = true;
        return area;
    }
}
