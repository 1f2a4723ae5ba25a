// Builds the Sandbox scene, the tutorial mission, as the engine would load it: the world controller
// with its networks, sub-networks, PCs, door and keypad, cameras, drone and phones, the mission
// connection, the observer watching one file with its end sequence, the bounds and the blueprint camera.
using System.Collections.Generic;
using System.IO;
using TimelineExtension;
using UGUI;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using static SceneKit;

public class SandboxScene
{
    public const string Name = "Sandbox";
    public const string ObservedFile = "accounts";

    public LocationController World;
    public OpNetwork OpenNetwork, LockedNetwork, HiddenNetwork;
    public ClientPC ReceptionPC, AdminPC, HiddenPC;
    public DoorControl Door;
    public Keypad Keypad;
    public SecurityCamera[] Cameras;
    public Drone Drone;
    public Phone PhoneA, PhoneB;
    public MissionObserver Observer;
    public Camera BlueprintCam;

    public static SandboxScene Current;

    public static void Build()
    {
        SandboxScene scene = new SandboxScene();
        Current = scene;
        scene.BuildAll();
    }

    void BuildAll()
    {
        GameObject world = Obj("WorldController");
        world.tag = "WorldController";
        World = world.AddComponent<LocationController>();

        // Open network: reception PC with a mail program, a hidden server, the storage door and its keypad, cameras.
        OpenNetwork = Network(world.transform, "CafeWifi", null, false);
        Transform office = SubNet(OpenNetwork, "Office");
        ReceptionPC = PC(office, "RECEPTION-PC", new Vector3(-10f, 0f, 5f),
            ("documents", new[] { "readme", "rota" }), ("mail", new[] { "welcome" }), ("programs", new string[0]));
        Client_Mail mail = ReceptionPC.gameObject.AddComponent<Client_Mail>();
        mail.ProgramFolderName = "mailbox";
        mail.messages.Add(new Client_MailMessage
        {
            FileName = "invoice", FileType = "message", m_Subject = "Invoice 2291", m_Sender = "billing@supplier.local",
            m_Receiver = "reception@sandbox.local", FileContents = "Please find the invoice attached.", m_Attachment = "invoice.pdf",
        });
        HiddenPC = PC(office, "SERVER-X", new Vector3(12f, 0f, 12f), ("logs", new[] { "rota" }));
        HiddenPC.isHidden = true;

        Keypad = Device<Keypad>(office, "KEYPAD1", new Vector3(4f, 1f, -6f));
        Keypad.ObjectType = DeviceType.Keypad;
        Keypad.m_IsLocked = true;
        Security_Keypad pin = Keypad.gameObject.AddComponent<Security_Keypad>();
        pin.ProtectionType = SecurityType.keypad;
        pin.isLocked = true;
        pin.Password = "4321";

        Door = Device<DoorControl>(office, "DOOR1", new Vector3(5f, 0f, -6f));
        Door.m_LinkedKeypad = Keypad;
        Door.m_PivotPoint = Obj("Pivot", Door.transform);

        GameObject server = Obj("CameraServer", OpenNetwork.transform);
        CameraServer cameraServer = server.AddComponent<CameraServer>();
        OpenNetwork.SubNetworks.Add(cameraServer);
        Cameras = new[] { SecurityCam(server.transform, "LobbyCam", new Vector3(-5f, 3f, -8f)), SecurityCam(server.transform, "YardCam", new Vector3(8f, 3f, 8f)) };

        // Locked network: the admin PC behind a username and password, and the drone.
        LockedNetwork = Network(world.transform, "CorpNet", "hunter2", false);
        Transform secure = SubNet(LockedNetwork, "Secure");
        AdminPC = PC(secure, "ADMIN-PC", new Vector3(0f, 0f, 10f), ("documents", new[] { "logins", "accounts" }));
        Security_UserPass login = AdminPC.gameObject.AddComponent<Security_UserPass>();
        login.ProtectionType = SecurityType.password;
        login.isLocked = true;
        login.Username = "admin";
        login.Password = "letmein";
        Drone = BuildDrone(secure);

        // Hidden network: not listed by scan, reachable by name.
        HiddenNetwork = Network(world.transform, "Backdoor", null, true);
        Transform back = SubNet(HiddenNetwork, "Service");
        PC(back, "MAINT-PC", new Vector3(-12f, 0f, -12f), ("documents", new[] { "readme" }));

        GameObject cell = Obj("CellNetwork", world.transform);
        cell.AddComponent<CellNetwork>();
        PhoneA = BuildPhone(cell.transform, "Admin Phone", "5550101", new Vector3(1f, 1f, 9f));
        PhoneA.StoredNotes.Add(new NotesData { NotesTitle = "Keypad memo", DateID = "12/03", NotesBody = "Storage door PIN is 4321." });
        PhoneA.StoredNotes.Add(new NotesData { NotesTitle = "Shopping", DateID = "11/03", NotesBody = "Milk, batteries, new router." });
        PhoneA.StoredVoicemails.Add(new VoicemailData { CallerID = "Ben", DateID = "12/03", VoicemailLength = 4f,
            StringData = "Hi, it's Ben. The drone is charged and parked by the loading bay. Call me back." });
        PhoneA.StoredVoicemails.Add(new VoicemailData { CallerID = "Unknown", DateID = "10/03", VoicemailLength = 2f,
            StringData = "This is a message about your car's extended warranty." });
        PhoneA.StoredEmails.Add(new MailData { SenderID = "it@sandbox.local", RecipientID = "admin@sandbox.local", DateID = "09/03",
            SubjectTitle = "Password reset", MessageData = "Your CorpNet password was reset to hunter2." });
        PhoneB = BuildPhone(cell.transform, "Guest Phone", "5550199", new Vector3(-8f, 1f, 2f));
        PhoneB.StoredNotes.Add(new NotesData { NotesTitle = "Wifi", DateID = "01/03", NotesBody = "CafeWifi is open." });
        PhoneB.StoredEmails.Add(new MailData { SenderID = "cafe@sandbox.local", RecipientID = "guest@sandbox.local", DateID = "02/03",
            SubjectTitle = "Receipt", MessageData = "Thank you for your visit." });

        Obj("MissionConnection").AddComponent<MissionConnection>();
        Add<WorldBounds>(Obj("WorldBounds"), "m_Size", new Vector3(60f, 120f, 60f));

        GameObject camera = Obj("BlueprintCam", null, new Vector3(0f, 50f, 0f));
        camera.tag = "BlueprintCam";
        camera.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
        BlueprintCam = camera.AddComponent<Camera>();
        BlueprintCam.orthographic = true;
        BlueprintCam.orthographicSize = 20f;
        BlueprintCam.targetTexture = Assets.BlueprintTexture;

        BuildObserver();
    }

    static OpNetwork Network(Transform parent, string name, string password, bool hidden)
    {
        OpNetwork network = Obj(name, parent).AddComponent<OpNetwork>();
        network.NetworkName = name;
        network.AccessPassword = password ?? string.Empty;
        network.networkLocked = password != null;
        network.networkHidden = hidden;
        return network;
    }

    static Transform SubNet(OpNetwork network, string name)
    {
        SubNetwork sub = Obj(name, network.transform).AddComponent<SubNetwork>();
        network.SubNetworks.Add(sub);
        return sub.transform;
    }

    static T Device<T>(Transform parent, string name, Vector3 position) where T : AccessPoint
    {
        T device = Obj(name, parent, position).AddComponent<T>();
        device.ObjectName = name;
        return device;
    }

    /// <summary>A PC whose folders hold the files of the shipped XML (Data/Sandbox/NAME.xml).</summary>
    static ClientPC PC(Transform parent, string name, Vector3 position, params (string folder, string[] files)[] folders)
    {
        GameObject go = Obj(name, parent, position);
        List<Files> layout = new List<Files>();
        foreach (var folder in folders)
        {
            Files entry = new Files { m_FolderName = folder.folder, m_ContainedFiles = new List<TextAsset>() };
            foreach (string file in folder.files)
                entry.m_ContainedFiles.Add(DataFile(file));
            layout.Add(entry);
        }
        Add<OS_FileSystem>(go, "CurrentOS", OS_Type.Windows, "m_Filesystem", layout);
        ClientPC pc = go.AddComponent<ClientPC>();
        pc.ObjectName = name;
        return pc;
    }

    public static TextAsset DataFile(string name)
    {
        string path = Path.Combine(System.AppContext.BaseDirectory, "Data", Name, name + ".xml");
        return new TextAsset(File.ReadAllText(path)) { name = name };
    }

    static SecurityCamera SecurityCam(Transform server, string name, Vector3 position)
    {
        SecurityCamera cam = Device<SecurityCamera>(server, name, position);
        GameObject pivot = Obj("Pivot", cam.transform);
        cam.CamParentT = pivot.transform;
        cam.CameraRef = Obj("Lens", pivot.transform).AddComponent<Camera>();
        cam.maxAngle = new Vector3(30f, 60f, 0f);
        cam.RotationSpeed = 20f;
        return cam;
    }

    static Drone BuildDrone(Transform parent)
    {
        GameObject go = Obj("DRONE1", parent, new Vector3(6f, 2f, 6f));
        go.AddComponent<DroneMovement>();
        Camera lens = Obj("Lens", go.transform).AddComponent<Camera>();
        Drone drone = Add<Drone>(go, "DroneCamera", lens, "forwardSpeedMax", 5f);
        drone.ObjectName = "DRONE1";
        return drone;
    }

    static Phone BuildPhone(Transform cell, string name, string number, Vector3 position)
    {
        Phone phone = Device<Phone>(cell, name, position);
        phone.CellNo = number;
        return phone;
    }

    /// <summary>The timer watching the observed file, and the end screen it brings up.</summary>
    void BuildObserver()
    {
        TerminalScene terminal = TerminalScene.Current;
        GameObject endCanvas = UI("EndScreen");
        endCanvas.transform.localPosition = new Vector3(TerminalScene.ScreenWidth / 2f, TerminalScene.ScreenHeight / 2f, 0f);
        RawImage snapshot = UI("DesktopSnapshot", endCanvas.transform).AddComponent<RawImage>();

        GameObject end = UI("EndSequence", endCanvas.transform, false);
        CanvasGroup endGroup = end.AddComponent<CanvasGroup>();
        endGroup.alpha = 0f;
        Label("EndText", end.transform, "Mission complete. Connection terminated.").gameObject.AddComponent<FollowedText>();
        PlayableDirector director = end.AddComponent<PlayableDirector>();
        TimelineAsset timeline = new TimelineAsset { name = "EndSequence" };
        CanvasGroupAlphaTrack fade = timeline.CreateTrack<CanvasGroupAlphaTrack>(null, "EndFade");
        CanvasGroupAlphaClip shown = new CanvasGroupAlphaClip();
        shown.template.alpha = 1f;
        fade.AddClip(0.5, 4.0, shown);
        director.SetGenericBinding(fade, endGroup);
        director.playableAsset = timeline;

        Observer = Add<MissionObserver>(Obj("Timer"), "m_RectT", terminal.BaseSkin.GetComponent<RectTransform>(),
            "m_DesktopImage", snapshot, "m_WindowManager", terminal.WindowManager, "m_ConsoleRef", terminal.Console);
        Observer.m_FileToBeObserved = ObservedFile;
        Observer.m_EndSequence = director;
        Observer.m_MusicPlayer = terminal.Music.gameObject;
    }
}
