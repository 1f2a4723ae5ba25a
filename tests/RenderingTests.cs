// Jobs R1-R8: material effects, texture motion, prefab instances, bounds and interface helpers, animation and music, in stepped scenes.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Prop = MassPropertyBlock.MaterialProperty;
using Val = MassPropertyBlock.MaterialPropertyValue;

public class RenderingTests
{
    /// <summary>
    /// Shared shader for every material built by Mat. The replacement test also hands it to
    /// CameraReplacement and checks that the camera holds this same instance.
    /// </summary>
    static readonly Shader Std = new Shader("Std", "_Glow", "_Color", "_MainTex", "_Tint");

    /// <summary>
    /// Formats floats for string comparison: up to three decimals, joined by commas. Adding 0f
    /// turns a negative zero into positive zero, so it prints as 0. For example, S(0.5f, -0f, 2f)
    /// gives "0.5,0,2".
    /// </summary>
    static string S(params float[] f) { return string.Join(",", f.Select(x => (x + 0f).ToString("0.###"))); }
    /// <summary>
    /// The vector and colour overloads flatten components in declaration order. A Color prints as
    /// r,g,b,a, and a Vector4 _ST value prints as scale x,y followed by offset x,y.
    /// </summary>
    static string S(Vector4 v) { return S(v.x, v.y, v.z, v.w); }
    static string S(Color c) { return S(c.r, c.g, c.b, c.a); }
    static string S(Vector3 v) { return S(v.x, v.y, v.z); }

    /// <summary>
    /// Every material gets an explicit _Glow, which defaults to 0, so blends and copies start from
    /// a known value the numbers below can be traced from.
    /// </summary>
    static Material Mat(string name, float glow = 0f)
    {
        Material m = new Material(Std) { name = name };
        m.SetFloat("_Glow", glow);
        return m;
    }

    /// <summary>
    /// Builds a named object under parent, adds a renderer of type T and assigns mats as its shared
    /// materials. The array order is the slot order that the assertions index into.
    /// </summary>
    static T Rend<T>(string name, Transform parent = null, params Material[] mats) where T : Renderer
    {
        GameObject go = SceneKit.Obj(name, parent);
        T r = go.AddComponent<T>();
        r.sharedMaterials = mats;
        return r;
    }

    /// <summary>
    /// Pairs a property definition, made of a type and a shader property name, with its target
    /// value. This is the form that MassPropertyBlock.properties holds.
    /// </summary>
    static Prop P(MaterialPropertyType type, string name, Val value)
    {
        return new Prop(new MassPropertyBlock.MaterialPropertyDefinition { type = type, propertyName = name }, value);
    }

    /// <summary>
    /// Runs once with keyword, keyword-property and queue overrides and once without. Only the
    /// first run forces a material instance, while both runs blend values into each renderer's
    /// property block.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MassPropertyBlockBlendsByWeightAndRestoresAtZero(bool customized)
    {
        World.Fresh();
        Texture2D texA = new Texture2D(1, 1, TextureFormat.RGB24, false), texB = new Texture2D(1, 1, TextureFormat.RGB24, false);
        Material m1 = Mat("m1", 2f), m2 = Mat("m2", 4f);
        m1.SetColor("_Color", new Color(1f, 0f, 0f, 1f));
        // _Tint starts as opaque red, and its Alpha entry below targets alpha 0. At weight 0.5
        // only the alpha moves, to 0.5, and the red channels stay as they are.
        m1.SetColor("_Tint", new Color(1f, 0f, 0f, 1f));
        m1.SetTexture("_MainTex", texA);
        // _OFF is on in m1 so that the customized case can show the instance turning it off while
        // m1 keeps it.
        m1.EnableKeyword("_OFF");
        // r3 shares m1 with r1, which lets the test check that one instance serves every renderer
        // using the same source material.
        MeshRenderer r1 = Rend<MeshRenderer>("r1", null, m1), r2 = Rend<MeshRenderer>("r2", null, m2), r3 = Rend<MeshRenderer>("r3", null, m1);
        MassPropertyBlock mpb = new GameObject("mpb").AddComponent<MassPropertyBlock>();
        // _Missing is absent from m1 and m2, so its blend starts from 0. At weight 0.5 it gives 8
        // × 0.5 = 4.
        mpb.properties.AddRange(new[]
        {
            P(MaterialPropertyType.Float, "_Glow", new Val(10f)),
            P(MaterialPropertyType.Color, "_Color", new Val(new Color(0f, 0f, 1f, 1f))),
            P(MaterialPropertyType.Texture, "_MainTex", new Val(texB)),
            P(MaterialPropertyType.Alpha, "_Tint", new Val(new Color(0f, 1f, 1f, 0f), true)),
            P(MaterialPropertyType.Float, "_Missing", new Val(8f)),
        });
        // These settings are what make the component swap in a material named with "(MPB
        // Instance)". Without them the renderers keep m1 and m2, and only their property blocks
        // change.
        if (customized)
        {
            mpb.keywords.AddRange(new[] { new MassPropertyBlock.ShaderKeyword("_ALPHABLEND_ON", true), new MassPropertyBlock.ShaderKeyword("_OFF", false) });
            mpb.keywordProperties.Add(new Prop("_SrcBlend", 5f));
            mpb.queue = 3000;
        }
        mpb.SetTargets(new List<Renderer> { r1, r2, r3 });
        mpb.weight = 0.5f;
        // One step applies weight 0.5. Glow on m1 goes to 2 + (10 − 2) × 0.5 = 6 and on m2 to 4 +
        // (10 − 4) × 0.5 = 7. _Color moves halfway from red to blue, giving 0.5,0,0.5,1.
        World.Step();

        MaterialPropertyBlock b1 = r1.m_PropertyBlock;
        Assert.Equal("6,4", S(b1.GetFloat("_Glow"), b1.GetFloat("_Missing")));
        Assert.Equal("7", S(r2.m_PropertyBlock.GetFloat("_Glow")));
        Assert.Equal("0.5,0,0.5,1|1,0,0,0.5", S(b1.GetColor("_Color")) + "|" + S(b1.GetColor("_Tint")));
        // Textures switch rather than interpolate. At weight 0.5 the block already holds texB,
        // while the check at weight 0.25 below still finds m1's texA.
        Assert.Same(texB, b1.GetTexture("_MainTex"));
        Material inst = r1.sharedMaterial;
        Assert.Same(inst, r3.sharedMaterial);
        Assert.Equal(customized, inst != m1);
        Assert.Equal(customized ? "m1 (MPB Instance)|3000|True|False|5" : "m1|2000|False|True|0",
            inst.name + "|" + inst.renderQueue + "|" + inst.IsKeywordEnabled("_ALPHABLEND_ON") + "|" + inst.IsKeywordEnabled("_OFF") + "|" + inst.GetFloat("_SrcBlend"));
        // The source material keeps its name, queue 2000 and _OFF keyword in both cases; only the
        // instance carries the overrides.
        Assert.Equal("m1|2000|True", m1.name + "|" + m1.renderQueue + "|" + m1.IsKeywordEnabled("_OFF"));

        mpb.weight = 0.25f;
        World.Step();
        Assert.Same(texA, r1.m_PropertyBlock.GetTexture("_MainTex"));
        // Weight is not clamped to 1. At 1.5, glow overshoots to 2 + 8 × 1.5 = 14 and _Missing to
        // 8 × 1.5 = 12.
        mpb.weight = 1.5f;
        World.Step();
        Assert.Equal("14,12", S(r1.m_PropertyBlock.GetFloat("_Glow"), r1.m_PropertyBlock.GetFloat("_Missing")));
        // Weight 0 restores the original shared materials and leaves the property blocks empty.
        mpb.weight = 0f;
        World.Step();
        Assert.Same(m1, r1.sharedMaterial);
        Assert.Same(m2, r2.sharedMaterial);
        Assert.True(r1.m_PropertyBlock.isEmpty);
        mpb.weight = 1f;
        World.Step();
        // Disabling restores r3 at once, with no step in between. After SetTargets(null) and
        // re-enabling, a step leaves r3 alone because it is no longer a target.
        mpb.enabled = false;
        Assert.Same(m1, r3.sharedMaterial);
        Assert.True(r3.m_PropertyBlock.isEmpty);
        mpb.SetTargets(null);
        mpb.enabled = true;
        World.Step();
        Assert.Same(m1, r3.sharedMaterial);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ScrollTextureAdvancesOffsetsWrappingAtOne(bool shared)
    {
        World.Fresh();
        Material m = Mat("m");
        // Only _MainTex has a scale set. _Detail prints scale 1,1, so the offset write keeps each
        // texture's own scale.
        m.SetTextureScale("_MainTex", new Vector2(2f, 3f));
        MeshRenderer r = Rend<MeshRenderer>("scroll", null, m);
        ScrollTexture scroll = r.gameObject.AddComponent<ScrollTexture>();
        scroll.TextureNames = new[] { "_MainTex", "_Detail" };
        // One speed serves two texture names. The first result shows _Detail moving at the same
        // 0.3,−0.2 as _MainTex.
        scroll.ScrollSpeed = new[] { new Vector2(0.3f, -0.2f) };
        scroll.UseSharedMaterial = shared;
        World.Run(1);
        Vector4 main = shared ? m.GetVector("_MainTex_ST") : r.m_PropertyBlock.GetVector("_MainTex_ST");
        Vector4 detail = shared ? m.GetVector("_Detail_ST") : r.m_PropertyBlock.GetVector("_Detail_ST");
        Assert.Equal("2,3,0.3,-0.2|1,1,0.3,-0.2", S(main) + "|" + S(detail));
        // After runs of 1 and 3, x has travelled 0.3 × 4 = 1.2 and wraps to 0.2. Meanwhile y, at
        // −0.8, has not reached a full unit and stays negative.
        World.Run(3);
        main = shared ? m.GetVector("_MainTex_ST") : r.m_PropertyBlock.GetVector("_MainTex_ST");
        Assert.Equal("2,3,0.2,-0.8", S(main));
        Assert.Equal(shared, r.m_PropertyBlock.isEmpty);
    }

    [Fact]
    public void MpbScrollTextureWritesOffsetsIntoMassPropertyBlocks()
    {
        World.Fresh();
        Material m = Mat("m");
        m.SetTextureScale("_MainTex", new Vector2(2f, 2f));
        MeshRenderer r = Rend<MeshRenderer>("r", null, m);
        // The object comes from World.Asleep and is woken only after MassPropertyBlock and
        // MPBScrollTexture have their fields set.
        GameObject go = World.Asleep("mpb");
        MassPropertyBlock mpb = go.AddComponent<MassPropertyBlock>();
        // The keyword makes the block use an instance material, which is why the renderer's shared
        // material later reads "m (MPB Instance)".
        mpb.keywords.Add(new MassPropertyBlock.ShaderKeyword("_K", true));
        mpb.SetTargets(new List<Renderer> { r });
        SceneKit.Add<MPBScrollTexture>(go, "textureNames", new[] { "_MainTex" }, "scrollSpeeds", new[] { new Vector2(0.25f, 0.5f) }, "massPropertyBlock", mpb);
        World.Wake(go);
        // Offsets grow as speed × time: 0.25,0.5 after Run(1) and 0.375,0.75 after Run(0.5) more.
        // The material's 2,2 scale stays in front.
        World.Run(1);
        Assert.Equal("2,2,0.25,0.5", S(r.m_PropertyBlock.GetVector("_MainTex_ST")));
        Assert.Equal("m (MPB Instance)", r.sharedMaterial.name);
        World.Run(0.5f);
        Assert.Equal("2,2,0.375,0.75", S(r.m_PropertyBlock.GetVector("_MainTex_ST")));
    }

    [Fact]
    public void AnimateTiledTextureStepsTilesAtFrameRateAfterDelay()
    {
        World.Fresh();
        Material m = Mat("m");
        MeshRenderer r = Rend<MeshRenderer>("tiles", null, m);
        AnimateTiledTexture tiles = r.gameObject.AddComponent<AnimateTiledTexture>();
        tiles.startIndex = 1;
        tiles.delayStart = 0.5f;
        // Records the step at which the tile vector changes. Every value has scale 0.5,0.5, a tile
        // half the texture each way. The first change comes at step 11, after the 0.5 delay, and
        // later changes come every second step through four offsets, so step 19 repeats step 11.
        string seen = "", last = "";
        for (int i = 1; i <= 20; i++)
        {
            World.Step(1, 0.05f);
            string st = S(r.material.GetVector("_MainTex_ST"));
            if (st != last)
                seen += " " + i + ":" + (last = st);
        }
        Assert.Equal(" 1:0.5,0.5,0.5,2 11:0.5,0.5,0,1.5 13:0.5,0.5,0.5,1.5 15:0.5,0.5,0,2 17:0.5,0.5,0.5,2 19:0.5,0.5,0,1.5", seen);
        // The tiles are written through the renderer's own material, so the shared m never gains
        // _MainTex_ST.
        Assert.False(m.HasProperty("_MainTex_ST"));
    }

    // World.Fresh nulls static fields, and TypeInitializer.Invoke does not run an initializer twice on .NET: call it directly.
    [Fact]
    public void FbxLambdasRunThroughActionOperator()
    {
        World.Fresh();
        Material m = Mat("m");
        MeshRenderer r = Rend<MeshRenderer>("fbx", null, m);
        GameObject go = r.gameObject;
        // FBXLambdas is added while the object is inactive. Activating it replaces the component
        // with three ActionOperator entries keyed "fbx", as the asserts below check.
        go.SetActive(false);
        // hidden is an inactive child, used to show that CHILDRENDERERS also reaches renderers on
        // inactive objects.
        MeshRenderer child = Rend<MeshRenderer>("child", go.transform, m), hidden = Rend<MeshRenderer>("hidden", go.transform, m);
        hidden.gameObject.SetActive(false);
        SceneKit.Add<FBXLambdas>(go, "v3Lambdas", new List<FBXLambdas.FBXAction>
        {
            new FBXLambdas.FBXAction(FBXLambdas.ROTATE, "", new[] { 0f, 0f, 90f }),
            new FBXLambdas.FBXAction(FBXLambdas.UVOFFSET, "_MainTex", new[] { 0.5f, 0.25f }),
            new FBXLambdas.FBXAction(FBXLambdas.CHILDRENDERERS, "", new float[0]),
        });
        go.SetActive(true);
        Assert.Null(go.GetComponent<FBXLambdas>());
        ActionOperator op = go.GetComponent<ActionOperator>();
        Assert.Equal(3, op.actions.Count(a => a.key == "fbx"));
        float z0 = go.transform.localEulerAngles.z;
        World.Run(1);
        // Adding 360 and taking the remainder keeps the difference within 0..360. A start angle of
        // 300 that rotates to 30 still reads 90.
        Assert.Equal(90f, (go.transform.localEulerAngles.z - z0 + 360f) % 360f, 2);
        // UVOFFSET writes only the offset half of _MainTex_ST, leaving scale at 1,1, and it writes
        // to the renderer's own material rather than the shared m.
        Assert.Equal("1,1,0.5,0.25", S(r.material.GetVector("_MainTex_ST")));
        Assert.False(m.HasProperty("_MainTex_ST"));
        // CHILDRENDERERS copies the renderer's enabled flag onto child renderers, active or not,
        // after one step.
        r.enabled = false;
        World.Step();
        Assert.False(child.enabled || hidden.enabled);
        // The subtraction removes actions by key, and two entries are left afterwards.
        op -= "fbx";
        Assert.Equal(2, op.actions.Count);
        // Get returns the operator already on the object, and null for a null object.
        Assert.Same(op, ActionOperator.Get(go));
        Assert.Null(ActionOperator.Get(null));
    }

    [Fact]
    public void AttributeAnimatorWritesSlotsOnCopiesDuringRenderOnly()
    {
        World.Fresh();
        Texture2D t0 = new Texture2D(1, 1, TextureFormat.RGB24, false), t1 = new Texture2D(1, 1, TextureFormat.RGB24, false);
        Material m1 = Mat("m1"), m2 = Mat("m2"), m3 = Mat("m3", 5f);
        m1.SetTexture("_MainTex", t0);
        MeshRenderer r = Rend<MeshRenderer>("anim", null, m1, m2);
        FBXAttributeAnimator a = r.gameObject.AddComponent<FBXAttributeAnimator>();
        a.colorProperties = 1;
        a.color0 = new Color(0f, 1f, 0f, 1f);
        a.floatProperties = 2;
        a.float0 = 0.3f;
        a.float1 = 0.7f;
        a.vectorProperties = 1;
        a.vector0 = new Vector4(0f, 0f, 0.25f, 0.5f);
        a.textureProperties = 1;
        a.texture0 = 1.7f;
        a.textures = new Texture[] { t0, t1 };
        Material[] during = null;
        // The probe copies sharedMaterials while the frame renders, which is when the animated
        // copies are in place. Outside that moment the renderer shows m1 and m2.
        System.Action probe = () => during = r.sharedMaterials;
        Engine.FrameRender += probe;
        World.Step();
        Material c0 = during[0];
        Assert.Equal("m1_COPY m2_COPY", c0.name + " " + during[1].name);
        // Slot mapping on the first copy: color0 goes to _Color, and float0 and float1 go to
        // _Cutoff and _Shininess. vector0 becomes the _MainTex_ST offset 0.25,0.5, with the scale
        // printed as 1,1.
        Assert.Equal("0,1,0,1|0.3,0.7|1,1,0.25,0.5", S(c0.GetColor("_Color")) + "|" + S(c0.GetFloat("_Cutoff"), c0.GetFloat("_Shininess")) + "|" + S(c0.GetVector("_MainTex_ST")));
        // A texture0 of 1.7 picks textures[1], which is t1.
        Assert.Same(t1, c0.GetTexture("_MainTex"));
        // Only the first material slot gets the values: the second copy and the source m1 have no
        // _Cutoff. With a single colour slot, nothing sets _EmissionColor.
        Assert.False(c0.HasProperty("_EmissionColor") || during[1].HasProperty("_Cutoff") || m1.HasProperty("_Cutoff"));
        Assert.Equal(new[] { m1, m2 }, r.sharedMaterials);

        a.texture0 = 5f;
        m1.SetFloat("_Glow", 9f);
        World.Step();
        // The copy is reused from frame to frame but refreshed from its source, so m1's new _Glow
        // of 9 appears in it. A texture0 of 5, past the end of the two-entry array, leaves t0,
        // which is m1's own texture.
        Assert.Same(c0, during[0]);
        Assert.Same(t0, c0.GetTexture("_MainTex"));
        Assert.Equal(9f, c0.GetFloat("_Glow"));
        // Swapping the shared materials yields a fresh copy of m3, shown by its _Glow of 5.
        r.sharedMaterials = new[] { m3, m2 };
        World.Step();
        Engine.FrameRender -= probe;
        Assert.Equal(5f, during[0].GetFloat("_Glow"));
        Assert.Equal(new[] { m3, m2 }, r.sharedMaterials);
    }

    [Fact]
    public void AttributeAnimatorOnRealAssetRestoresColoursAndFloatsOnDisable()
    {
        World.Fresh();
        Material asset = Mat("asset");
        FBXAttributeAnimator a = Rend<MeshRenderer>("real", null, Mat("own")).gameObject.AddComponent<FBXAttributeAnimator>();
        a.material = asset;
        // With animateRealAsset set, the values go straight into asset rather than into copies, so
        // asset is read directly afterwards.
        a.animateRealAsset = true;
        a.colorProperties = a.floatProperties = a.vectorProperties = 1;
        a.color0 = new Color(0f, 0f, 1f, 1f);
        a.float0 = 0.4f;
        a.vector0 = new Vector4(0f, 0f, 0.5f, 0f);
        World.Step();
        a.color0 = new Color(0f, 1f, 0f, 1f);
        a.float0 = 0.9f;
        a.vector0 = new Vector4(0f, 0f, 0.75f, 0f);
        a.textureProperties = 1;
        a.texture0 = 1f;
        a.textures = new Texture[] { null, new Texture2D(1, 1, TextureFormat.RGB24, false) };
        World.Step();
        Assert.Equal("0,1,0,1|0.9|1,1,0.75,0", S(asset.GetColor("_Color")) + "|" + S(asset.GetFloat("_Cutoff")) + "|" + S(asset.GetVector("_MainTex_ST")));
        Assert.Same(a.textures[1], asset.GetTexture("_MainTex"));
        // Disabling returns the colour and float to the first step's blue and 0.4, while the
        // vector keeps the last step's 0.75 offset.
        a.enabled = false;
        Assert.Equal("0,0,1,1|0.4|1,1,0.75,0", S(asset.GetColor("_Color")) + "|" + S(asset.GetFloat("_Cutoff")) + "|" + S(asset.GetVector("_MainTex_ST")));
    }

    [Fact]
    public void AttributeNamesClaimColourVectorAndFloatSlots()
    {
        World.Fresh();
        FBXAttributeAnimator a = new GameObject("map").AddComponent<FBXAttributeAnimator>();
        // TintR and TintG share color0, stored as Tint. ScrollU and ScrollV share vector0, which
        // is recorded as ScrollV, and a repeated Fade reuses float0. Colour and float slots each
        // fill at four, so Cold and CR get the not-found text.
        string[] got = new[] { "TintR", "TintG", "GlowB", "ScrollU", "ScrollV", "Fade", "Fade", "Size", "Mass", "Heat", "Cold", "AR", "BR", "CR" }
            .Select(a.GetPropertyForAttribute).ToArray();
        string none = "Property could not be found or created";
        Assert.Equal(new[] { "color0", "color0", "color1", "vector0", "vector0", "float0", "float0", "float1", "float2", "float3", none, "color2", "color3", none }, got);
        Assert.Equal("4 4 1 Tint ScrollV Heat", a.colorProperties + " " + a.floatProperties + " " + a.vectorProperties + " " + a.colorAttribute0 + " " + a.vectorAttribute0 + " " + a.floatAttribute3);
    }

    [Fact]
    public void OverrideTagGlobalsAndReplacementShader()
    {
        World.Fresh();
        Material m = Mat("m");
        GameObject go = Rend<MeshRenderer>("tagged", null, m).gameObject;
        // The components are added while the object is inactive. Each one applies its tag, globals
        // or replacement shader on activation, and deactivation undoes the globals and the shader.
        go.SetActive(false);
        SceneKit.Add<MaterialOverrideTag>(go, "value", "Glow");
        SceneKit.Add<GlobalColorCorrection>(go, "brightness", 0.2f, "contrast", -0.5f, "saturation", 1f);
        Camera cam = go.AddComponent<Camera>();
        SceneKit.Add<CameraReplacement>(go, "shader", Std);
        go.SetActive(true);
        World.Step();
        Renderer r = go.GetComponent<Renderer>();
        // The tag lands on an instance, m (Instance), so m's own CompositeType stays empty.
        Assert.Equal("Glow||m (Instance)", r.sharedMaterial.GetTag("CompositeType") + "|" + m.GetTag("CompositeType") + "|" + r.sharedMaterial.name);
        Assert.Equal("0.2,-0.5,1", S(Shader.GetGlobalFloat("_GlobalBrightness"), Shader.GetGlobalFloat("_GlobalContrast"), Shader.GetGlobalFloat("_GlobalSaturation")));
        Assert.Same(Std, cam.m_ReplacementShader);
        Assert.Equal("RenderType", cam.m_ReplacementTag);
        go.SetActive(false);
        // Deactivation sets all three globals back to 0 and clears the camera's replacement
        // shader.
        Assert.Equal("0,0,0", S(Shader.GetGlobalFloat("_GlobalBrightness"), Shader.GetGlobalFloat("_GlobalContrast"), Shader.GetGlobalFloat("_GlobalSaturation")));
        Assert.Null(cam.m_ReplacementShader);
    }

    /// <summary>
    /// Records every instance passed to OnInstanceCreated, so tests can see which callbacks fired
    /// and in what order.
    /// </summary>
    class Listener : MonoBehaviour, IPrefabInstanceCallback
    {
        public List<GameObject> got = new List<GameObject>();

        public void OnInstanceCreated(GameObject instance) { got.Add(instance); }
    }

    /// <summary>
    /// Gives an object a MeshRenderer with one material named after the mesh plus "Mat", and a unit
    /// mesh centred on its pivot. Its renderer bounds therefore reach 0.5 in each direction.
    /// </summary>
    static MeshFilter Meshed(GameObject go, string mesh)
    {
        go.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(mesh + "Mat") };
        MeshFilter f = go.AddComponent<MeshFilter>();
        f.sharedMesh = new Mesh(mesh, new Bounds(Vector3.zero, Vector3.one));
        return f;
    }

    [Fact]
    public void PrefabInstanceListsMeshesAndInstantiatesPrefabWithCallbacks()
    {
        World.Fresh();
        Transform holder = World.Asleep("Prefabs").transform;
        GameObject shade = SceneKit.Obj("Shade", holder, new Vector3(5f, 0f, 0f));
        Meshed(shade, "C");
        GameObject lamp = SceneKit.Obj("Lamp", holder, new Vector3(0f, 2f, 0f));
        lamp.transform.localScale = new Vector3(2f, 2f, 2f);
        Meshed(lamp, "A");
        SkinnedMeshRenderer bulb = SceneKit.Obj("Bulb", lamp.transform, new Vector3(0f, 0.5f, 0f)).AddComponent<SkinnedMeshRenderer>();
        bulb.sharedMesh = new Mesh("B", new Bounds(Vector3.zero, Vector3.one));
        // Sparks has a renderer but no MeshFilter, and it does not appear in things.
        SceneKit.Obj("Sparks", lamp.transform).AddComponent<MeshRenderer>();
        SceneKit.Add<PrefabInstance>(SceneKit.Obj("ShadeSlot", lamp.transform, new Vector3(0.5f, 0f, 0f)), "prefab", shade);
        GameObject off = SceneKit.Obj("Off", lamp.transform);
        SceneKit.Add<PrefabInstance>(off, "prefab", shade);
        // Off is inactive, so its PrefabInstance adds neither entries to things nor a child in the
        // copy.
        off.SetActive(false);

        Transform level = SceneKit.Obj("Level").transform;
        Listener sibling = SceneKit.Obj("Sibling", level).AddComponent<Listener>();
        GameObject slot = World.Asleep("Slot", level);
        slot.transform.position = new Vector3(10f, 0f, 0f);
        PrefabInstance pi = SceneKit.Add<PrefabInstance>(slot, "prefab", lamp);
        Listener own = slot.AddComponent<Listener>();
        World.Wake(slot);

        // things holds one entry per mesh, placed relative to the lamp root. The lamp's own 0,2,0
        // position is dropped but its scale of 2 is kept, so the bulb's 0.5 becomes 0,1,0 and the
        // shade slot's 0.5 becomes 1,0,0. The nested shade's own 5,0,0 is dropped too.
        Assert.Equal("A:0,0,0 B:0,1,0 C:1,0,0", string.Join(" ", pi.things.Select(t => t.mesh.name + ":" + S(t.matrix.MultiplyPoint(Vector3.zero)))));
        Assert.Equal("AMat", pi.things[0].materials[0].name);
        Transform made = slot.transform.GetChild(0);
        Assert.Equal("Lamp", made.name);
        // The copy sits at the slot's 10,0,0 and keeps the lamp's 2,2,2 scale.
        Assert.Equal("10,0,0|2,2,2", S(made.position) + "|" + S(made.localScale));
        Assert.Equal("Shade", made.Find("ShadeSlot").GetChild(0).name);
        Assert.Equal(0, made.Find("Off").childCount);
        // The created object reaches both the listener on the slot and the listener on a sibling
        // under the same parent, once each.
        Assert.Equal(new[] { made.gameObject }, own.got);
        Assert.Equal(new[] { made.gameObject }, sibling.got);
        Assert.Equal(1, slot.transform.childCount);
    }

    static string B(Bounds b) { return S(b.center) + " " + S(b.size); }

    [Fact]
    public void BoundsOverRenderersOrPivotsAndChildLookups()
    {
        World.Fresh();
        Transform root = SceneKit.Obj("root").transform;
        Meshed(SceneKit.Obj("a_mesh", root, new Vector3(2f, 0f, 0f)), "A");
        Meshed(SceneKit.Obj("b_mesh", root, new Vector3(0f, 4f, 0f)), "B");
        GameObject off = SceneKit.Obj("a_mesh", root, new Vector3(-3f, 0f, 0f));
        Meshed(off, "C");
        off.SetActive(false);
        Transform bare = SceneKit.Obj("bare", null, new Vector3(0f, 0f, 5f)).transform;
        SceneKit.Obj("tip", bare, new Vector3(1f, 1f, 0f));

        // Renderer mode unions the boxes of active renderers. a spans x 1.5..2.5 and b spans y
        // 3.5..4.5, so the union runs from −0.5,−0.5,−0.5 to 2.5,4.5,0.5: centre 1,2,0, size
        // 3,5,1. The inactive mesh at −3 is left out.
        Assert.Equal("1,2,0 3,5,1", B(root.GetBoundsIncludingChildren()));
        // Pivot mode uses transform positions and counts the inactive child. x runs from −3 to 2
        // and y from 0 to 4, giving centre −0.5,2,0 and size 5,4,0.
        Assert.Equal("-0.5,2,0 5,4,0", B(root.GetBoundsIncludingChildren(false)));
        // With no renderers, bare falls back to pivots: its own 0,0,5 and the tip's 1,1,5.
        Assert.Equal("0.5,0.5,5 1,1,0", B(bare.GetBoundsIncludingChildren()));
        Assert.Equal("0,0,0 0,0,0", B(((Transform)null).GetBoundsIncludingChildren()));
        // Several roots union their boxes. Root's renderers combined with bare's pivots give z
        // from −0.5 to 5, so centre 2.25 and size 5.5.
        Assert.Equal("1,2,2.25 3,5,5.5", B(BoundsUtils.GetBoundsIncludingChildren(root, bare)));
        Assert.Equal("-0.5,2,2.5 5,4,5", B(BoundsUtils.GetBoundsIncludingChildrenTransforms(root, bare)));
        Assert.Equal("0,0,0 0,0,0", B(BoundsUtils.GetBoundsIncludingChildren(new Component[0])));

        // An exact lookup returns the first a_mesh, the active one at 2,0,0. GetChildrenWithName
        // finds both a_mesh children, the inactive one included. With false, the name only needs
        // to appear within, so _mesh matches all three.
        Assert.Equal("2,0,0", S(root.GetChildWithName("a_mesh").position));
        Assert.Null(root.GetChildWithName("nope"));
        Assert.Equal(new[] { 2, 3 }, new[] { root.GetChildrenWithName("a_mesh").Length, root.GetChildrenWithName("_mesh", false).Length });
        Assert.Empty(root.GetChildrenWithName("_mesh"));
    }

    /// <summary>
    /// Returns the signed unit axis of the largest component. Ties go to the earlier axis, x before
    /// y before z, and an all-zero vector gives −1,0,0.
    /// </summary>
    [Theory]
    [InlineData(3f, -1f, 2f, "1,0,0")]
    [InlineData(-3f, 3f, 2f, "-1,0,0")]
    [InlineData(1f, -3f, 3f, "0,-1,0")]
    [InlineData(1f, 2f, -5f, "0,0,-1")]
    [InlineData(0f, 0f, 0f, "-1,0,0")]
    public void ClosestAxis(float x, float y, float z, string axis)
    {
        Assert.Equal(axis, S(BoundsUtils.GetClosestAxis(new Vector3(x, y, z))));
    }

    [Fact]
    public void InterfacesInChildrenAndSceneAndQuickSelections()
    {
        World.Fresh();
        GameObject root = SceneKit.Obj("root");
        Listener top = root.AddComponent<Listener>();
        root.AddComponent<MeshRenderer>();
        QuickSelect qs = root.AddComponent<QuickSelect>();
        GameObject a = SceneKit.Obj("a", root.transform), hidden = SceneKit.Obj("hidden", root.transform);
        Listener la = a.AddComponent<Listener>(), lh = hidden.AddComponent<Listener>();
        a.AddComponent<MeshRenderer>();
        a.AddComponent<Collider>();
        hidden.AddComponent<MeshRenderer>();
        hidden.SetActive(false);
        SceneKit.Obj("skin", root.transform).AddComponent<SkinnedMeshRenderer>();
        Listener other = SceneKit.Obj("other").AddComponent<Listener>();

        // From a component, the search skips the root's own Listener; from the transform, it
        // includes it. Inactive children such as hidden are found either way.
        Assert.Equal(new IPrefabInstanceCallback[] { la, lh }, top.GetInterfacesInChildren<IPrefabInstanceCallback>());
        Assert.Equal(new IPrefabInstanceCallback[] { top, la, lh }, root.transform.GetInterfacesInChildren<IPrefabInstanceCallback>());
        Assert.Same(la, top.GetInterfaceInChildren<IPrefabInstanceCallback>());
        // la's object has no children, so the component form finds nothing.
        Assert.Null(la.GetInterfaceInChildren<IPrefabInstanceCallback>());
        // The scene search also finds other, which is outside root, and the inactive lh.
        Assert.Equal(new IPrefabInstanceCallback[] { top, la, lh, other }, InterfaceUtilities.FindInterfacesInScene<IPrefabInstanceCallback>());

        // Invokes one of QuickSelect's non-public selection methods by name and lists the names of
        // the objects it selects.
        string Select(string menu)
        {
            typeof(QuickSelect).GetMethod(menu, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(qs, null);
            return string.Join(" ", qs.selection.Select(g => g.name));
        }
        // Renderer selection gives root and a, skipping the inactive hidden and the skinned
        // renderer on skin. Collider selection gives a, and no object has a rigidbody. The
        // materials selection includes skin.
        Assert.Equal("root a|a||root a skin", Select("SelectRenderersInChildren") + "|" + Select("SelectCollidersInChildren") + "|" + Select("SelectRigidbodiesInChildren") + "|" + Select("SelectMaterials"));
    }

    [Fact]
    public void AnimationUtilsSetAndReadTimesOnChosenClip()
    {
        World.Fresh();
        Animation anim = new GameObject("anim").AddComponent<Animation>();
        anim.AddClip(new AnimationClip("idle", 2f), "idle");
        anim.AddClip(new AnimationClip("walk_fwd", 4f), "walk_fwd");
        anim.AddClip(new AnimationClip("walk_back", 1f), "walk_back");
        // Index 1 is walk_fwd, which is 4 long, so normalized 0.5 samples it at 2 with weight 1.
        // The state is then left disabled.
        anim.SetNormalizedTime(0.5f, 1);
        Animation.SampledState s = anim.sampled.Single(x => x.enabled);
        Assert.Equal("walk_fwd 2,1", s.name + " " + S(s.time, s.weight));
        Assert.False(anim["walk_fwd"].enabled);
        Assert.Equal("0.5,2", S(anim.GetNormalizedTime(1), anim.GetTime(1)));
        // The extra pair bounds the normalized range. 0 maps to 0.1, which is 0.4 on the 4-long
        // clip.
        anim.SetNormalizedTime(0f, 1, 0.1f, 0.9f);
        Assert.Equal(0.4f, anim.GetTime(1), 4);
        // The partial name picks walk_back, and 1.5 lands at the 0.9 upper bound. SetTime on clip
        // 1 then stops at 0.9 × 4 = 3.6 rather than 5.
        anim.SetNormalizedTime(1.5f, "back", 0.1f, 0.9f);
        Assert.Equal(0.9f, anim.GetNormalizedTime(2), 4);
        anim.SetTime(5f, 1, 0.1f, 0.9f);
        Assert.Equal(3.6f, anim.GetTime(1), 4);
        // Out-of-range indexes clamp. 9 reaches clip 2, walk_back, and GetClipName(-1) gives idle.
        anim.SetTime(0.5f, 9);
        Assert.Equal(0.5f, anim.GetTime(2));
        // GetClipIndex matches partly by default, so "walk" gives 1, and it returns 0 when nothing
        // matches. GetClipNameFromPartial returns an empty string instead.
        Assert.Equal("0,1,2,0", S(anim.GetClipIndex("idle"), anim.GetClipIndex("walk"), anim.GetClipIndex("walk_back", true), anim.GetClipIndex("run")));
        Assert.Equal("walk_back||idle|walk_back|walk_fwd", anim.GetClipNameFromPartial("back") + "|" + anim.GetClipNameFromPartial("run") + "|" + anim.GetClipName(-1) + "|" + anim.GetClipName(9) + "|" + anim.GetClip(1).name);
        int samples = anim.sampleCount;
        // A name with no match samples nothing, so the sample count is unchanged.
        anim.SetNormalizedTime(0.5f, "run");
        Assert.Equal(samples, anim.sampleCount);
        // Turns off playAutomatically and puts clip 1 back at time 0.
        anim.PrepareAnimationForTweening();
        Assert.False(anim.playAutomatically);
        Assert.Equal(0f, anim.GetTime(1));

        // With no clips, the time getters return −1, the setters sample nothing and GetClip
        // returns null. A null Animation gives a null clip name.
        Animation empty = new GameObject("empty").AddComponent<Animation>();
        empty.SetNormalizedTime(0.5f);
        empty.SetTime(1f);
        Assert.Equal("-1,-1,0", S(empty.GetNormalizedTime(0), empty.GetTime(0), empty.sampleCount));
        Assert.Null(empty.GetClip(0));
        Assert.Null(((Animation)null).GetClipName(0));
    }

    [Fact]
    public void MusicPlayerPlaysEveryClipOnceBeforeRepeatsAndMovesOnAtEnd()
    {
        World.Fresh();
        GameObject go = new GameObject("music");
        AudioSource src = go.AddComponent<AudioSource>();
        MusicPlayer player = SceneKit.Add<MusicPlayer>(go, "MpPlayer", src, "Clips", new List<AudioClip> { new AudioClip("a", 1f), new AudioClip("b", 2f), new AudioClip("c", 0.5f) });
        var played = new List<(string name, float at)>();
        float lastTime = -1f;
        for (int i = 0; i < 300; i++)
        {
            World.Step();
            // A new track is recorded when the source's time drops below the previous step's, or
            // on the first step.
            if (src.time < lastTime || played.Count == 0)
                played.Add((src.clip.name, Time.time));
            lastTime = src.time;
        }
        // Each track starts one clip length after the one before, within 0.07, so the player moves
        // on right at the end of each clip.
        for (int i = 0; i < 6; i++)
            Assert.Equal(played[i].at + player.Clips.Find(c => c.name == played[i].name).length, played[i + 1].at, 0.07f);
        // Sorting names within each group of three shows that both rounds play a, b and c once
        // each, whatever the order.
        Assert.Equal("abc abc", string.Concat(played.Take(3).Select(p => p.name).OrderBy(n => n)) + " " + string.Concat(played.Skip(3).Take(3).Select(p => p.name).OrderBy(n => n)));
    }

    [Fact]
    public void MusicThemePlaysSectionsInOrderLoopsUntilForwardAndForceForwardJumps()
    {
        World.Fresh();
        GameObject go = new GameObject("theme");
        MusicTheme theme = go.AddComponent<MusicTheme>();
        theme.initialDelay = 0.5f;
        theme.clipLibrary = new[] { ("intro", 1f, false), ("loop", 2f, true), ("outro", 1f, false), ("end", 3f, true) }
            .Select(c => new MusicTheme.MusicSection { clip = new AudioClip(c.Item1, c.Item2), loop = c.Item3 }).ToList();
        // MusicTheme brings its own AudioSource, which is read here after adding only the theme.
        AudioSource src = go.GetComponent<AudioSource>();
        string seen = "", last = "";
        // Logs the step at which the clip or its playing state changes. Nothing plays until step
        // 16. intro lasts 30 steps and shows one stopped step, 46:intro!, before loop starts.
        for (int i = 1; i <= 480; i++)
        {
            if (i == 200)
                theme.RequestForward();
            if (i == 400)
                theme.ForceForward();
            World.Step();
            string name = src.clip == null ? "-" : src.clip.name + (src.isPlaying ? "" : "!");
            if (name != last)
                seen += " " + i + ":" + (last = name);
        }
        // RequestForward at step 200 does not cut the looping section short: outro starts only at
        // 230 and passes to end at 260. ForceForward at 400 switches within that same step, to
        // outro, which hands on to end at 429.
        Assert.Equal(" 1:- 16:intro 46:intro! 47:loop 230:outro 260:end 400:outro 429:end", seen);
        // The theme registers itself as the static Instance.
        Assert.Same(theme, MusicTheme.Instance);
    }
}
