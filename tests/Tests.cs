/*
 * Checks what the plug-in does to banners as a ZNetScene wakes, by mesh names, back-vertex U and
 * console log. One plug-in and patch, made in the static constructor, serve every test.
 */
using System;using System.IO;using System.Linq;using HarmonyLib;using UnityEngine;using Xunit;
public class Tests{
    static Tests()=>new GameObject("BepInEx_Manager").AddComponent<MelbeNor>();
    readonly StringWriter log=new();
    /// <summary>
    /// xUnit builds a new instance per test, so the log holds only output written since that test
    /// began.
    /// </summary>
    public Tests()=>Console.SetOut(log);
    static Mesh MeshOf(GameObject b)=>Program.MeshOf(b.GetComponentsInChildren<Renderer>(true)[0]);
    /// <summary>
    /// Vertex 2 is the back one: U 0.2 in the source, 0.8 once mirrored.
    /// </summary>
    static void BackU(float u,GameObject b)=>Assert.Equal(u,MeshOf(b).uv[2].x);

    [Fact]public void StartPatchesZNetSceneAwakeLast(){
        var p=Harmony.GetPatchInfo(AccessTools.Method(typeof(ZNetScene),"Awake")).Postfixes.Single();
        Assert.Equal(("local.evtafen.bannerlayout",Priority.Last),(p.owner,p.priority));}

    [Fact]public void BannerLayoutMirrorsEachBackFaceOnACopy(){
        // Sources are taken before Wake so the test can see they keep 0.2.
        var b=Program.Banners();var sources=b.Select(MeshOf).ToList();Program.Wake(b);
        Assert.Equal(["EvtafenRedBannerLayout","EvtafenBlueBannerLayout","EvtafenBlackBannerLayout"],b.Select(x=>MeshOf(x).name));
        b.ForEach(x=>BackU(0.8f,x));Assert.All(sources,s=>Assert.Equal(0.2f,s.uv[2].x));
        Assert.Contains("Black banner UVs unfolded",log.ToString());}

    [Fact]public void WakingTwiceMirrorsOnce_AndUnequalUVAndVertexCountsThrow(){
        // A second Wake must keep the same mesh object.
        var b=Program.Banners();Program.Wake(b);var m=MeshOf(b[0]);Program.Wake(b);Assert.Same(m,MeshOf(b[0]));
        b=Program.Banners();MeshOf(b[1]).uv=new Vector2[2];
        Assert.Equal("Unexpected banner UV layout",Assert.Throws<InvalidOperationException>(()=>Program.Wake(b)).Message);}

    [Fact]public void AMissingPrefabAndTexturesNot2048WideAreWarnedAndLeftAlone(){
        var b=Program.Banners();b[0].children[0].GetComponent<Renderer>().sharedMaterial.SetTexture("_BumpMap",new(){width=1024});
        // Removing index 1 drops blue from the scene; red, with a 1024-wide bump map, keeps 0.2.
        b.RemoveAt(1);Program.Wake(b);BackU(0.2f,b[0]);
        Assert.Contains("Blue banner unavailable",log.ToString());Assert.Contains("textures are not loaded",log.ToString());}

    [Fact]public void TheTexturePackFolderServesWhereCustomTexturesIsMissing_AndABannerMissingAFileIsLeftAlone(){
        string own=Path.GetDirectoryName(typeof(MelbeNor).Assembly.Location)+"/CustomTextures",
            pack=own+"/../../EvtafenCustomTextures/CustomTextures/Evtafen",file=pack+"/objecttexture_piece_banner04_Banner_1_border_n_BumpMap.png";
        // The parent is made first so the move can land; finally undoes both moves in reverse
        // order.
        Directory.CreateDirectory(pack+"/..");Directory.Move(own,pack);File.Move(file,file+"~");
        try{var b=Program.Banners();Program.Wake(b);BackU(0.2f,b[0]);BackU(0.8f,b[1]);Assert.DoesNotContain("Red",log.ToString());}
        finally{File.Move(file+"~",file);Directory.Move(pack,own);}}
}
