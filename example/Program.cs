// The hosts' part: the loader wakes the plug-in, the game a ZNetScene of three banners.
using System;using System.Collections.Generic;using System.Linq;using UnityEngine;
public static class Program{
    static void Main(){
        // Added first, so the plug-in is in place before Wake builds the ZNetScene.
        new GameObject("BepInEx_Manager").AddComponent<MelbeNor>();
        var banners=Banners();Wake(banners);
        foreach(var b in banners)foreach(var r in b.GetComponentsInChildren<Renderer>(true)){
            // Prints each vertex's U in order: an unchanged mesh reads 0 0.5 0.2.
            var m=MeshOf(r);Console.WriteLine(b.name+": "+m.name+", U "+string.Join(" ",m.uv.Select(u=>u.x)));}
    }
    /// <summary>
    /// Order matters: the tests take index 0 as the red, skinned banner and index 1 as blue.
    /// </summary>
    public static List<GameObject> Banners()=>[Banner("piece_banner04","Banner_Border_RedWhite_1_mat",true),
        Banner("piece_banner02","Banner_Border_BlueYellow_1_mat",false),Banner("piece_banner01","Banner_Border_BlackWhite_mat",false)];
    static GameObject Banner(string prefab,string material,bool skinned){
        GameObject b=new(prefab),child=new("default");b.children.Add(child);
        // Front vertices at z 0, the back one below; the largest U is 0.5.
        Mesh mesh=new(){vertices=[new(),new(),new(){z=-0.01f}],uv=[new(),new(){x=0.5f},new(){x=0.2f}]};
        if(skinned)child.AddComponent<SkinnedMeshRenderer>().sharedMesh=mesh;
        else{child.AddComponent<Renderer>();child.AddComponent<MeshFilter>().sharedMesh=mesh;}
        Material m=child.GetComponent<Renderer>().sharedMaterial=new(){name=material+" (Instance)"};
        // Both maps share one 2048-wide texture; a test narrows _BumpMap to 1024 to see the banner
        // skipped.
        Texture custom=new(){width=2048};m.SetTexture("_MainTex",custom);m.SetTexture("_BumpMap",custom);
        return b;
    }
    public static void Wake(List<GameObject> prefabs){
        // Kept inactive until m_prefabs is set, because activating runs Awake; each call makes a
        // new scene over the same list.
        GameObject g=new("_NetScene");g.SetActive(false);g.AddComponent<ZNetScene>().m_prefabs=prefabs;g.SetActive(true);}
    /// <summary>
    /// A plain Renderer without a MeshFilter makes this throw.
    /// </summary>
    public static Mesh MeshOf(Renderer r)=>r is SkinnedMeshRenderer s?s.sharedMesh:r.GetComponent<MeshFilter>().sharedMesh;
}
