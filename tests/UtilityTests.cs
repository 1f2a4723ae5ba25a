// Jobs U1-U10: localisation, XML, JSON, finders, transform tracking, motion and scene helpers.
using System;
using System.Collections.Generic;
using System.IO;
using RPGTALK.Helper;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit calls Dispose after every test, so each test also fails if game code threw inside an
/// engine frame.
/// </summary>
public class UtilityTests : IDisposable
{
    /// <summary>No game code threw inside the engine's frames.</summary>
    public void Dispose() { Assert.Empty(Engine.s_Exceptions); }

    /// <summary>
    /// Passes when the two vectors are within 0.001 world units of each other, and the failure
    /// message shows both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>
    /// Adds T with its serialized fields to an inactive object from World.Asleep. The fields are
    /// then already set when World.Wake later runs the component's startup.
    /// </summary>
    static T Asleep<T>(string name, params object[] fields) where T : Component
    {
        return SceneKit.Add<T>(World.Asleep(name), fields);
    }

    [Fact]
    public void LanguageLoadsStringsAndLabelsFollowTheSwapper()
    {
        World.Fresh();
        // Loaded on first use from StreamingAssets; the key loses case, quotes, "\n" and extra spaces.
        Assert.Equal("<b>Hello</b> world", Language.GetDictionaryValue("Hello\\n  'World'"));
        // An unknown key comes back as the key itself, with its square brackets turned into angle
        // brackets.
        Assert.Equal("no <such> key", Language.GetDictionaryValue("no [such] key"));

        // Title and Empty name the "hello world" key, NoKey names none, and Blank names "blank".
        // The matching start texts follow in the next array.
        UpdateLabelOnLanguageChange[] labels =
        {
            Asleep<UpdateLabelOnLanguageChange>("Title", "content", "hello world"),
            Asleep<UpdateLabelOnLanguageChange>("NoKey"),
            Asleep<UpdateLabelOnLanguageChange>("Blank", "content", "blank"),
            Asleep<UpdateLabelOnLanguageChange>("Empty", "content", "hello world"),
        };
        // Title and Empty both end up with the English value whatever text they started with.
        string[] start = { "title", "", "kept", "" };
        for (int i = 0; i < 4; i++)
        {
            labels[i].gameObject.AddComponent<TextMeshProUGUI>().text = start[i];
            World.Wake(labels[i].gameObject);
        }
        Assert.Equal("<b>Hello</b> world", labels[0].label.text);
        Assert.Equal("<b>Hello</b> world", labels[3].label.text);

        // The swapper pushes the "fr" strings into the labels. The label with neither content nor
        // text is switched off, and the "blank" label keeps its own "kept" text. A lookup in
        // capitals still finds the French entry.
        new GameObject("Swapper").AddComponent<LanguageSwapper>();
        LanguageSwapper.Instance.ChangeLanguage("fr");
        Assert.Equal("fr", Language.currentLanguageCode);
        Assert.Equal("<b>Bonjour</b> le monde", labels[0].label.text);
        Assert.False(labels[1].gameObject.activeSelf);
        Assert.Equal("kept", labels[2].label.text);
        Assert.Equal("<b>Bonjour</b> le monde", Language.GetDictionaryValue("HELLO WORLD"));

        // Loaded through a URL: a lookup before the load is done keeps the chosen language and starts no other load.
        World.Fresh();
        string plain = Application.s_StreamingAssetsPath;
        Application.s_StreamingAssetsPath = "file://" + plain;
        Language.ChangeLanguage("fr");
        string early = Language.GetDictionaryValue("hello world");
        int loaders = Object.FindObjectsOfType<Language>().Length;
        World.Step(2);
        Application.s_StreamingAssetsPath = plain;
        // The lookup made before the load finished returns the key unchanged. Exactly one Language
        // loader object exists, and the chosen "fr" survives the load. Once loaded, the same key
        // yields the French value.
        Assert.Equal(("hello world", 1, "fr"), (early, loaders, Language.currentLanguageCode));
        Assert.Equal("<b>Bonjour</b> le monde", Language.GetDictionaryValue("hello world"));
    }

    [Fact]
    public void XMLNodePathsAndNodeListPushPop()
    {
        World.Fresh();
        // Path segments alternate an element name with an index into the list of that name. "@id"
        // reads an attribute and "_text" reads the text. A self-closing element has "" as its
        // text, while the root, with only child elements, gives null.
        XMLNode doc = new XMLParser().Parse("<root id=\"r1\">\n<item n=\"1\">one</item><item n=\"2\">two</item><empty/></root>");
        Assert.Equal("r1", doc.GetValue("root>0>@id"));
        Assert.Equal("2", doc.GetValue("root>0>item>1>@n"));
        Assert.Equal("two", doc.GetValue("root>0>item>1>_text"));
        Assert.Equal("", doc.GetValue("root>0>empty>0>_text"));
        Assert.Null(doc.GetValue("root>0>_text"));
        XMLNodeList items = doc.GetNodeList("root>0>item");
        Assert.Equal(2, items.Count);
        Assert.Same(items[0], doc.GetNode("root>0>item>0"));
        // A path that ends on a name gives null from GetNode, because that point is a list, not a
        // node. A missing name gives null, a non-numeric index throws FormatException, and an
        // index past the end throws ArgumentOutOfRangeException.
        Assert.Null(doc.GetNode("root>0>item"));
        Assert.Null(doc.GetValue("root>0>missing>0>_text"));
        Assert.Throws<FormatException>(() => doc.GetValue("root>first"));
        Assert.Throws<ArgumentOutOfRangeException>(() => doc.GetValue("root>3"));

        // Push returns the new count, which reaches 3 here since the same node may be pushed
        // twice. Pop returns the most recently pushed node first and throws once the list is
        // empty.
        XMLNode a = (XMLNode)items[0], b = (XMLNode)items[1];
        XMLNodeList list = new XMLNodeList();
        list.Push(a);
        list.Push(b);
        Assert.Equal(3, list.Push(a));
        Assert.Same(a, list.Pop());
        Assert.Same(b, list.Pop());
        Assert.Same(a, list.Pop());
        Assert.Throws<ArgumentOutOfRangeException>(() => list.Pop());

        // Bracket tags become angle-bracket tags, and a lone closing bracket is left as it is.
        Assert.Equal("<i>a</i> b>", TagsParser.ParseString("[i]a[/i] b]"));
    }

    [Fact]
    public void JSONArrayIndexersRemoveAndNestedOutput()
    {
        World.Fresh();
        // Add with a key still appends, so "dropped" is not kept as a key. Writing to index 5 of a
        // one-element array appends at index 1 instead of padding. Writing to index -1 also
        // appends.
        JSONArray outer = new JSONArray(), empty = new JSONArray(), inner = new JSONArray();
        outer.Add("dropped", empty);
        outer[5] = inner;
        inner[-1] = new JSONArray();
        Assert.Same(inner, outer[1]);
        Assert.Equal(2, outer.Count);
        // The compact, indented and JSON forms all nest the same two arrays. The binary form is
        // compared byte for byte.
        Assert.Equal("[ [  ], [ [  ] ] ]", outer.ToString());
        Assert.Equal("[ \n   [ \n   ], \n   [ \n      [ \n      ]\n   ]\n]", outer.ToString(""));
        Assert.Equal("[[],[[]]]", System.Text.RegularExpressions.Regex.Replace(outer.ToJSON(0), "\\s", ""));
        MemoryStream bytes = new MemoryStream();
        outer.Serialize(new BinaryWriter(bytes));
        Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 1, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, bytes.ToArray());

        // Reads out of range (or by key) are lazy and add nothing; a write through them appends an array.
        Assert.IsType<JSONLazyCreator>(outer[-1]);
        Assert.IsType<JSONLazyCreator>(outer["key"][2]);
        Assert.Equal(2, outer.Count);
        JSONArray leaf = new JSONArray();
        // Writing through the lazy chain from index 9 appends one new array at index 2, holding
        // the nested arrays that end in leaf. Assigning by key then appends leaf itself, giving a
        // count of 4.
        outer[9][0][0] = leaf;
        Assert.Same(leaf, outer[2][0][0]);
        outer["key"] = leaf;
        Assert.Equal(4, outer.Count);

        // Removing index 7 from four elements yields null and changes nothing. Remove by node
        // hands back the node passed, even for empty, which the index removal just before had
        // already taken out.
        Assert.Null(outer.Remove(7));
        Assert.Same(empty, outer.Remove(0));
        Assert.Same(empty, outer.Remove(empty));
        Assert.Same(leaf, outer.Remove(leaf));
        // What remains is inner and the nested array built through outer[9].
        Assert.Equal(new JSONNode[] { inner, outer[1] }, outer.Children);
    }

    /// <summary>
    /// The scene holds Arm/Hand, Leg/Hand, HandRail, an inactive HandHidden and a root Hand in the
    /// additive UtilOther scene. Exact matching drops HandRail, and only the inactive flag adds
    /// HandHidden. A parent/name entry limits the match to that parent, and a scene index keeps
    /// only that scene's objects. With no match the callback never runs and Find returns false.
    /// </summary>
    [Theory]
    [InlineData("Hand", true, false, -1, "Arm/Hand,Leg/Hand,Hand")]
    [InlineData("Hand", false, false, -1, "Arm/Hand,Leg/Hand,HandRail,Hand")]
    [InlineData("Hand", false, true, -1, "Arm/Hand,Leg/Hand,HandRail,HandHidden,Hand")]
    [InlineData("Arm/Hand,Hand", true, false, -1, "Arm/Hand,Leg/Hand,Hand")]
    [InlineData("Leg/Hand", true, false, -1, "Leg/Hand")]
    [InlineData("Hand", true, false, 1, "Hand")]
    [InlineData("Foot", false, true, -1, null)]
    public void GenericFinderByNamePathInactiveAndScene(string names, bool exact, bool inactive, int scene, string expected)
    {
        World.Fresh();
        SceneKit.Obj("Hand", SceneKit.Obj("Arm").transform);
        SceneKit.Obj("Hand", SceneKit.Obj("Leg").transform);
        SceneKit.Obj("HandRail");
        SceneKit.Obj("HandHidden").SetActive(false);
        SceneManager.RegisterScene("UtilOther", () => SceneKit.Obj("Hand"));
        SceneManager.LoadNow("UtilOther", LoadSceneMode.Additive);

        string found = null;
        // The callback joins the found transforms as parent/name, or name alone at the root, in
        // the order found.
        bool any = GenericFinder.Find<Transform>(new List<string>(names.Split(',')), exact, false, inactive,
            l => found = string.Join(",", l.ConvertAll(t => (t.parent ? t.parent.name + "/" : "") + t.name)),
            scene < 0 ? (Scene?)null : SceneManager.GetSceneAt(scene));
        Assert.Equal(expected, found);
        Assert.Equal(expected != null, any);
    }

    /// <summary>
    /// Whatever the find time, two frames after waking the linker holds both lamps in scene order,
    /// and the Disable start state has switched them off. With ByScript nothing happens until Find
    /// is called, and that call returns true.
    /// </summary>
    [Theory]
    [InlineData(FindTime.Awake)]
    [InlineData(FindTime.Enable)]
    [InlineData(FindTime.Start)]
    [InlineData(FindTime.NextFrame)]
    [InlineData(FindTime.ByScript)]
    public void LinkToTransformsFindsAtEachFindTimeAndAppliesItsStartState(FindTime when)
    {
        World.Fresh();
        GameObject a = SceneKit.Obj("Lamp A"), b = SceneKit.Obj("Lamp B");
        LinkToTransforms link = Asleep<LinkToTransforms>("Linker", "nameMatch", new List<string> { "Lamp" },
            "findTime", when, "stateOnStart", InitialState.Disable);
        World.Wake(link.gameObject);
        World.Step(2);
        if (when == FindTime.ByScript)
        {
            Assert.True(a.activeSelf);
            Assert.True(link.Find());
        }
        Assert.Equal(new[] { a.transform, b.transform }, link.targetTransforms);
        Assert.False(a.activeSelf || b.activeSelf);
    }

    /// <summary>
    /// With NextFrame the assigner finds nothing on the first frame and assigns on the second. Both
    /// trackers on its object get "Beacon", the first match ahead of "Beacon 2". The follower
    /// reaches (1, 2, 3) within that same frame.
    /// </summary>
    [Fact]
    public void TrackTransformAssignerGivesEveryTrackerTheFirstFound()
    {
        World.Fresh();
        GameObject beacon = SceneKit.Obj("Beacon", null, V(1, 2, 3));
        SceneKit.Obj("Beacon 2");
        TrackTransform first = Asleep<TrackTransform>("Follower", "properties", TrackTransform.TransformProps.Position);
        TrackTransform second = first.gameObject.AddComponent<TrackTransform>();
        SceneKit.Add<TrackTransformAssigner>(first.gameObject, "nameMatch", new List<string> { "Beacon" }, "findTime", FindTime.NextFrame);
        World.Wake(first.gameObject);
        World.Step();
        Assert.True(first.target == null);
        World.Step();
        Assert.Same(beacon.transform, first.target);
        Assert.Same(beacon.transform, second.target);
        Near(V(1, 2, 3), first.transform.position);
    }

    /// <summary>
    /// The target is set while the object is still asleep, so the tracker has it from its first
    /// update.
    /// </summary>
    static TrackTransform Tracker(Transform target, params object[] fields)
    {
        TrackTransform t = Asleep<TrackTransform>("Tracker", fields);
        t.target = target;
        World.Wake(t.gameObject);
        return t;
    }

    static Transform Target(Vector3 position, Vector3 euler, float scale = 1f)
    {
        Transform t = SceneKit.Obj("Target", null, position).transform;
        t.rotation = Quaternion.Euler(euler);
        t.localScale = Vector3.one * scale;
        return t;
    }

    /// <summary>
    /// The target sits at (1,2,3), turned 90° about y and scaled 2. The offset is (1,0,0). World
    /// space adds it as it is: (2,2,3). Target space turns and scales it to (0,0,-2), giving
    /// (1,2,1). This space uses the tracker's scale of 3, giving x = 4 and z = 3, while mask 5
    /// leaves y at the tracker's own -5.
    /// </summary>
    [Theory]
    [InlineData(TrackTransform.OffsetSpace.World, 7, 2f, 2f, 3f)]
    [InlineData(TrackTransform.OffsetSpace.Target, 7, 1f, 2f, 1f)]
    [InlineData(TrackTransform.OffsetSpace.This, 5, 4f, -5f, 3f)]
    public void TrackTransformPositionOffsetSpacesAndMask(TrackTransform.OffsetSpace space, int mask, float x, float y, float z)
    {
        World.Fresh();
        Transform target = Target(V(1, 2, 3), V(0, 90, 0), 2f);
        TrackTransform t = Tracker(target, "properties", TrackTransform.TransformProps.Position, "positionOffset", V(1, 0, 0),
            "positionOffsetSpace", space, "positionMask", (TrackTransform.VectorMask)mask);
        t.transform.position = V(0, -5, 0);
        t.transform.localScale = Vector3.one * 3f;
        World.Step();
        Near(V(x, y, z), t.transform.position);

        // The context menu's offset keeps both where they stand, either way round.
        foreach (bool reverse in new[] { false, true })
        {
            t.reverseTargetRelationship = reverse;
            t.transform.position = V(2, 7, -1);
            // The private context-menu method is reached through reflection. After it and one
            // frame, neither object moves, whether the tracker follows the target or leads it.
            typeof(TrackTransform).GetMethod("SetPositionOffsetToCurrent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(t, null);
            World.Step();
            Near(V(2, 7, -1), t.transform.position);
            Near(V(1, 2, 3), target.position);
        }
    }

    /// <summary>
    /// A lag of 0.5 takes half of the 10-unit gap in one second, so the tracker ends at x = 5.
    /// </summary>
    [Fact]
    public void TrackTransformPositionLagHalvesTheGapEachSecondAtHalfLag()
    {
        World.Fresh();
        TrackTransform t = Tracker(Target(V(10, 0, 0), Vector3.zero), "properties", TrackTransform.TransformProps.Position, "positionLag", 0.5f);
        World.Run(1f);
        Near(V(5, 0, 0), t.transform.position);
    }

    /// <summary>
    /// The target faces (0.866, 0.5, 0), tilted 30° up from +x. With world up maintained the
    /// forward is flattened to +x, and the 90° y offset then turns it to (0,0,-1). With target up
    /// it copies the target exactly. With this up, after a 90° roll, the forward is projected off
    /// the tracker's up of (-1,0,0), which leaves (0,1,0).
    /// </summary>
    [Theory]
    [InlineData(TrackTransform.OffsetSpace.World, true, 90f, 0f, 0f, 0f, -1f, 0f, 1f, 0f)]
    [InlineData(TrackTransform.OffsetSpace.Target, false, 0f, 0f, 0.866f, 0.5f, 0f, -0.5f, 0.866f, 0f)]
    [InlineData(TrackTransform.OffsetSpace.This, true, 0f, 90f, 0f, 1f, 0f, -1f, 0f, 0f)]
    public void TrackTransformRotationUpDirectionsMaintainUpAndOffset(TrackTransform.OffsetSpace up, bool maintainUp, float offsetY,
        float roll, float fx, float fy, float fz, float ux, float uy, float uz)
    {
        World.Fresh();
        TrackTransform t = Tracker(Target(Vector3.zero, V(-30, 90, 0)), "properties", TrackTransform.TransformProps.Rotation,
            "upDirection", up, "forceMaintainUp", maintainUp, "rotationOffset", V(0, offsetY, 0));
        t.transform.rotation = Quaternion.Euler(V(0, 0, roll));
        World.Step();
        Near(V(fx, fy, fz), t.transform.forward);
        Near(V(ux, uy, uz), t.transform.up);
    }

    [Fact]
    public void TrackTransformScaleParentingAndReversedRelationship()
    {
        World.Fresh();
        Transform target = Target(V(1, 0, 0), Vector3.zero, 2f);
        TrackTransform scaled = Tracker(target, "properties", TrackTransform.TransformProps.Scale);
        TrackTransform parented = Tracker(target, "parentToTransform", true, "properties", TrackTransform.TransformProps.Position);
        Transform led = Target(V(0, 0, 0), Vector3.zero);
        TrackTransform leader = Tracker(led, "reverseTargetRelationship", true, "properties", TrackTransform.TransformProps.Position,
            "positionOffset", V(0, 1, 0), "positionOffsetSpace", TrackTransform.OffsetSpace.World);
        leader.transform.position = V(5, 0, 0);
        World.Step();
        // A scale-only tracker copies the target's scale of 2. The parenting tracker becomes the
        // target's child. The reversed one stays at (5,0,0) and moves the led object to itself
        // plus the world offset, (5,1,0).
        Near(V(2, 2, 2), scaled.transform.localScale);
        Assert.Same(target, parented.transform.parent);
        Near(V(5, 1, 0), led.position);
        Near(V(5, 0, 0), leader.transform.position);

        // The goal scale is the target's 2 times (1, 2, 0.5), giving (2, 4, 1). From a scale of 1,
        // half the gap in one second leaves (1.5, 2.5, 1).
        TrackTransform lagged = Tracker(target, "properties", TrackTransform.TransformProps.Scale, "scaleMultiplier", V(1, 2, 0.5f), "scaleLag", 0.5f);
        World.Run(1f);
        Near(V(1.5f, 2.5f, 1f), lagged.transform.localScale);
    }

    /// <summary>
    /// After both trackers are disabled and the target moves to x = 4, only the one with
    /// trackWhenDisabled follows, driven from MonoMaster, which lives in the DontDestroyOnLoad
    /// scene. Destroying that tracker leaves MonoMaster.onUpdate null.
    /// </summary>
    [Fact]
    public void TrackTransformTracksWhileDisabledThroughMonoMaster()
    {
        World.Fresh();
        Transform target = Target(V(1, 0, 0), Vector3.zero);
        TrackTransform keeps = Tracker(target, "properties", TrackTransform.TransformProps.Position, "trackWhenDisabled", true);
        TrackTransform stops = Tracker(target, "properties", TrackTransform.TransformProps.Position);
        World.Step();
        keeps.enabled = stops.enabled = false;
        target.position = V(4, 0, 0);
        World.Step(2);
        Near(V(4, 0, 0), keeps.transform.position);
        Near(V(1, 0, 0), stops.transform.position);
        Assert.Equal("DontDestroyOnLoad", Object.FindObjectOfType<MonoMaster>().gameObject.scene.name);
        Object.Destroy(keeps.gameObject);
        World.Step();
        Assert.Null(MonoMaster.onUpdate);
    }

    [Fact]
    public void MotionAutoRotateRotateOverTimeCircleAndFlipper()
    {
        World.Fresh();
        AutoRotate spin = Asleep<AutoRotate>("Spin", "RotationAngle", V(0, 10, 0), "RotateOnStart", true, "RotationSpeed", 2f);
        AutoRotate still = Asleep<AutoRotate>("Still", "RotationAngle", V(0, 10, 0), "RotationSpeed", 2f);
        RotateOverTime turn = Asleep<RotateOverTime>("Turn", "axisSpeeds", V(0, 5, 0));
        World.Wake(spin.gameObject);
        World.Wake(still.gameObject);
        World.Wake(turn.gameObject);
        World.Step(2);
        // Only the AutoRotate with RotateOnStart turns. RotateOverTime adds its 5° y speed once
        // per frame, so it reaches 10° after two frames.
        Near(V(0, 35, 0), spin.transform.localEulerAngles);
        Near(Vector3.zero, still.transform.localEulerAngles);
        Near(V(0, 10, 0), turn.transform.localEulerAngles);

        CircleGenerator circle = SceneKit.Add<CircleGenerator>(SceneKit.Obj("Circle", null, V(1, 0, 1)), "radius", 2f);
        for (int i = 0; i < 3; i++)
            circle.targets.Add(SceneKit.Obj("Seat").transform);
        circle.GenerateSolution();
        // Three seats on a radius-2 circle around (1,0,1) land at 135°, 90° and 45° from +x. For
        // example, 1 + 2·cos 45° gives 2.4142, and each seat faces outward from the centre.
        Near(V(1 - 1.4142f, 0, 2.4142f), circle.targets[0].position);
        Near(V(1, 0, 3), circle.targets[1].position);
        Near(V(2.4142f, 0, 2.4142f), circle.targets[2].position);
        Near(V(0.7071f, 0, 0.7071f), circle.targets[2].forward);

        // With no main camera the scale stays at one. A main camera on the +x side flips x to -1,
        // and moving it to the -x side flips it back.
        ScanCanvasFlipper flip = SceneKit.Obj("Scan").AddComponent<ScanCanvasFlipper>();
        World.Step();
        Near(Vector3.one, flip.transform.localScale);
        GameObject cam = SceneKit.Obj("Main Camera", null, V(5, 0, 0));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        World.Step();
        Near(V(-1, 1, 1), flip.transform.localScale);
        cam.transform.position = V(-5, 0, 0);
        World.Step();
        Near(Vector3.one, flip.transform.localScale);
    }

    [Fact]
    public void RotateOverTimeRandomStartScalesItsSpeeds()
    {
        World.Fresh();
        // Reseeding with 7 makes the component's first draw equal r. The expected angle is then r
        // times the 0.25 speed, plus one frame's 0.25.
        UnityEngine.Random.InitState(7);
        float r = UnityEngine.Random.Range(0f, 360f);
        UnityEngine.Random.InitState(7);
        RotateOverTime turn = SceneKit.Obj("Turn").AddComponent<RotateOverTime>();
        turn.randomStart = true;
        turn.axisSpeeds = V(0, 0.25f, 0);
        World.Step();
        Near(V(0, r * 0.25f + 0.25f, 0), turn.transform.localEulerAngles);
    }

    /// <summary>
    /// Ids match regardless of case, so "Music" and "MUSIC" collide. keepFirstInstance decides
    /// which of the two is destroyed, and the object with another id survives either way.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void UniqueObjectKeepsTheFirstOrTheLast(bool keepFirst)
    {
        World.Fresh();
        UniqueObject other = SceneKit.Obj("Other").AddComponent<UniqueObject>();
        other.uniqueId = "sfx";
        UniqueObject first = Asleep<UniqueObject>("First", "uniqueId", "Music", "keepFirstInstance", keepFirst);
        World.Wake(first.gameObject);
        UniqueObject last = Asleep<UniqueObject>("Last", "uniqueId", "MUSIC", "keepFirstInstance", keepFirst);
        World.Wake(last.gameObject);
        Assert.Equal(keepFirst, (bool)first);
        Assert.Equal(!keepFirst, (bool)last);
        Assert.True(other);
    }

    [Fact]
    public void GameObjectManagerEnableAfterDelayAndFrameRates()
    {
        World.Fresh();
        GameObject[] objs = { SceneKit.Obj("A"), SceneKit.Obj("B"), SceneKit.Obj("C") };
        GameObjectManager.Instance.gameobjects = objs;
        // Only the listed indices change; B keeps its active state. An index past the array or a
        // non-numeric entry throws.
        GameObjectManager.Instance.EnableGameObjects("0,2", false);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(objs, o => o.activeSelf));
        Assert.Throws<IndexOutOfRangeException>(() => GameObjectManager.Instance.EnableGameObjects("3", true));
        Assert.Throws<FormatException>(() => GameObjectManager.Instance.EnableGameObjects("x", true));

        // The target stays off at 0.45 s and is on by 0.55 s, either side of the 0.5 s delay.
        SceneKit.Add<EnableAfterDelay>(SceneKit.Obj("Timer"), "delay", 0.5f, "target", objs[0]);
        World.Run(0.45f);
        Assert.False(objs[0].activeSelf);
        World.Run(0.1f);
        Assert.True(objs[0].activeSelf);

        SceneKit.Add<SetTargetFrameRate>(SceneKit.Obj("Rate"), "framerate", 500);
        AdjustFrameRate adjust = SceneKit.Add<AdjustFrameRate>(SceneKit.Obj("Adjust"), "framerate", 20);
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        World.Step(10, 0.05f);
        // Frames already a period long get no extra sleep (10 full periods would be 500 ms).
        Assert.True(clock.ElapsedMilliseconds < 250, clock.ElapsedMilliseconds + " ms");
        // AdjustFrameRate's 20 is what targetFrameRate shows at this point, instead of
        // SetTargetFrameRate's 500. Destroying it sets the value to -1.
        Assert.Equal(20, Application.targetFrameRate);
        Object.Destroy(adjust.gameObject);
        World.Step();
        Assert.Equal(-1, Application.targetFrameRate);
    }

    /// <summary>
    /// After the load, the scene's new object exists, the DontDestroyOnLoad keeper survives and the
    /// loader is gone. The update and late-update callbacks run on both frames, across the load.
    /// </summary>
    [Fact]
    public void SceneLoaderKeepsDontDestroyOnLoadObjectsAndMonoMasterCallbacks()
    {
        World.Fresh();
        GameObject made = null;
        SceneManager.RegisterScene("UtilNext", () => made = SceneKit.Obj("Fresh"));
        SceneLoader loader = SceneKit.Add<SceneLoader>(SceneKit.Obj("Loader"), "m_SceneName", "UtilNext");
        GameObject kept = SceneKit.Obj("Keeper");
        kept.AddComponent<DontDestroyOnLoad>();
        int calls = 0, lateCalls = 0;
        MonoMaster.onUpdate += () => calls++;
        MonoMaster.onLateUpdate += () => lateCalls++;
        World.Step();
        loader.LoadScene();
        World.Step();
        Assert.True(made);
        Assert.True(kept);
        Assert.False(loader);
        Assert.Equal((2, 2), (calls, lateCalls));
    }

    [Fact]
    public void QuitEndsTheHost()
    {
        World.Fresh();
        // Quitter marks the host as asked to quit before it runs, so Run(1) advances no game time.
        SceneKit.Obj("Exit").AddComponent<Quit>().Quitter();
        GameHost host = new GameHost(TextWriter.Null);
        Assert.True(host.QuitRequested);
        host.Run(1f);
        Assert.Equal(0f, Time.time);
    }

    /// <summary>
    /// Nothing is shown until a monitored scale changes. An x scale of 0.1234 then shows "124". The
    /// area reads "1.2m  x  2.0m", and after v's x scale becomes 0.45 it reads "4.5m" on the second
    /// side.
    /// </summary>
    [Fact]
    public void DimensionMonitorsShowLengthsAfterAScaleChange()
    {
        World.Fresh();
        Transform h = SceneKit.Obj("H").transform, v = SceneKit.Obj("V").transform;
        h.localScale = V(0.3f, 1, 1);
        v.localScale = V(0.2f, 1, 1);
        TextMeshPro hText = SceneKit.Obj("HText").AddComponent<TextMeshPro>(), areaText = SceneKit.Obj("AText").AddComponent<TextMeshPro>();
        DimensionMonitor hm = Asleep<DimensionMonitor>("HM", "m_DimensionT", h, "m_LengthDisplay", hText);
        DimensionMonitor vm = Asleep<DimensionMonitor>("VM", "m_DimensionT", v, "m_LengthDisplay", SceneKit.Obj("VText").AddComponent<TextMeshPro>());
        SceneKit.Add<AreaDimensionMonitor>(SceneKit.Obj("Area"), "m_HorizontalMonitor", hm, "m_VerticalMonitor", vm, "m_AreaDimensionsDisplay", areaText);
        World.Wake(hm.gameObject);
        World.Wake(vm.gameObject);
        World.Step();
        Assert.Equal("", hText.text + areaText.text);
        h.localScale = V(0.1234f, 1, 1);
        World.Step();
        Assert.Equal("124", hText.text);
        Assert.Equal("1.2m  x  2.0m", areaText.text);
        v.localScale = V(0.45f, 2, 1);
        World.Step();
        Assert.Equal("1.2m  x  4.5m", areaText.text);
    }

    [Fact]
    public void PasswordGeneratorThroughSingleton()
    {
        World.Fresh();
        PasswordGenerator placed = SceneKit.Obj("Gen").AddComponent<PasswordGenerator>();
        // A component placed in the scene is the Instance. Once it is destroyed, Instance creates
        // one named "PasswordGenerator" and keeps returning it. Passwords are lowercase letters
        // and digits of the requested length, and a length of 0 gives "".
        Assert.Same(placed, Singleton<PasswordGenerator>.Instance);
        Object.Destroy(placed.gameObject);
        World.Step();
        PasswordGenerator made = PasswordGenerator.Instance;
        Assert.Equal("PasswordGenerator", made.name);
        Assert.Same(made, PasswordGenerator.Instance);
        Assert.Matches("^[a-z0-9]{16}$", made.GetPassword(16));
        Assert.Equal("", made.GetPassword(0));
    }

    [Fact]
    public void GeneratedNetworkPasswordIsAcceptedByConnect()
    {
        // This test boots the full game through Play instead of a fresh World. With
        // generatePasword set, the preset password is replaced by a 10-character one, and the old
        // preset is refused. The generated password typed in capitals still connects and unlocks
        // the network.
        Play play = Play.Boot();
        GameObject world = World.Asleep("Mission");
        world.tag = "WorldController";
        OpNetwork net = SceneKit.Add<OpNetwork>(SceneKit.Obj("Vault", world.transform), "NetworkName", "Vault",
            "AccessPassword", "Preset", "generatePasword", true, "PasswordLength", 10, "networkLocked", true);
        SceneKit.Add<LocationController>(world);
        World.Wake(world);
        play.Wait(0.1f);
        Assert.Matches("^[a-z0-9]{10}$", net.AccessPassword);
        play.Terminal.Console.LinkCommandsWithLocation();
        Assert.Contains("password:", play.Type("connect vault"));
        Assert.Contains("Password incorrect", play.Type("preset"));
        play.Type("connect vault");
        Assert.Contains("Connected to Vault", play.Type(net.AccessPassword.ToUpper()));
        Assert.False(net.networkLocked);
    }

    [Fact]
    public void NameListsAndRpgtalkElement()
    {
        World.Fresh();
        SceneKit.Obj("CamA").AddComponent<Camera>();
        SceneKit.Obj("CamB").AddComponent<Camera>();
        World.Asleep("CamOff").AddComponent<Camera>();
        // The camera list takes only active objects, so CamOff is left out.
        InstanceNameListAttribute cameras = new InstanceNameListAttribute(typeof(Camera));
        cameras.UpdateNameList();
        Assert.Equal(new[] { "CamA", "CamB" }, cameras.GetNameList());
        // The list is shared, so a common list replaces what every attribute returns.
        new CommonPropertyNameListAttribute().UpdateNameList();
        Assert.Equal(CommonPropertyNameListAttribute.properties, cameras.GetNameList());
        new CommonKeywordListAttribute().UpdateNameList();
        // The keyword list's update also changes what a render-queue attribute returns. Updating
        // the camera list afterwards brings back its two names.
        Assert.Equal(new[] { "_ALPHABLEND_ON", "_ALPHAPREMULTIPLY_ON" }, new RenderQueueListAttribute().GetNameList());
        cameras.UpdateNameList();
        Assert.Equal(2, cameras.GetNameList().Count);

        // ToString writes hasDialog in brackets, then the speaker, "::", the text and a newline.
        RpgtalkElement line = new RpgtalkElement { hasDialog = true, speakerName = "Ann", dialogText = "Hi" };
        Assert.Equal("(True)Ann::Hi\n", line.ToString());
    }
}
