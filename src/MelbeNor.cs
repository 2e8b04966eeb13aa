/*
 * Patches the game's scene setup so that, after it loads, three banner prefabs get a copy of their
 * mesh with the back-face UVs mirrored past the widest U. A banner is changed only when its two
 * custom texture files exist on disk and its border material already has 2048-wide main and normal
 * textures. The original mesh is cloned and the clone is swapped into the renderer.
 */
using System;
using System.IO;
using BepInEx;
using HarmonyLib;
using UnityEngine;

[BepInPlugin("local.evtafen.bannerlayout","MelbeNor","1.2.1")]
public sealed class MelbeNor:BaseUnityPlugin
{
    /// <summary>
    /// Set in Awake; the static patch code logs through it.
    /// </summary>
    static MelbeNor self;
    void Awake(){self=this;new Harmony("local.evtafen.bannerlayout").PatchAll(typeof(MelbeNor).Assembly);}

    [HarmonyPatch(typeof(ZNetScene),"Awake")]sealed class ScenePatch{
        /// <summary>
        /// Priority.Last runs this after other postfixes on the same method, so it sees any
        /// materials they assigned.
        /// </summary>
        [HarmonyPostfix][HarmonyPriority(Priority.Last)]
        static void Postfix(ZNetScene __instance){
            Apply(__instance,"piece_banner04","RedWhite","Red");
            Apply(__instance,"piece_banner02","BlueYellow","Blue");
            Apply(__instance,"piece_banner01","BlackWhite","Black",
                materialName:"Banner_Border_BlackWhite_mat",
                normalName:"Banner_1_borderBlackWhite_n");
        }
        /// <summary>
        /// A null materialName matches the prefix "Banner_Border_"+paint+"_1_mat", e.g.
        /// Banner_Border_RedWhite_1_mat.
        /// </summary>
        static void Apply(ZNetScene scene,string prefabName,string paint,string colour,
            string materialName=null,string normalName="Banner_1_border_n"){
            string pluginDirectory=Path.GetDirectoryName(typeof(MelbeNor).Assembly.Location);
            string textureDirectory=Path.Combine(pluginDirectory,"CustomTextures");
            if(!Directory.Exists(textureDirectory))
                textureDirectory=Path.GetFullPath(Path.Combine(
                    pluginDirectory,"..","EvtafenCustomTextures","CustomTextures","Evtafen"));
            // If either texture file is missing, the method returns without logging.
            if(!File.Exists(Path.Combine(textureDirectory,"objecttexture_"+prefabName+"_Banner_1_border"+paint+"_d_MainTex.png")) ||
               !File.Exists(Path.Combine(textureDirectory,"objecttexture_"+prefabName+"_"+normalName+"_BumpMap.png"))) return;
            GameObject banner=scene.GetPrefab(prefabName);
            if(banner==null){MelbeNor.self.Logger.LogWarning(colour+" banner unavailable; leaving vanilla layout.");return;}
            foreach(Renderer r in banner.GetComponentsInChildren<Renderer>(true)){
                Material m=r.sharedMaterial;
                if(m==null||!m.name.StartsWith(materialName??"Banner_Border_"+paint+"_1_mat")) continue;
                Texture mainTexture=m.GetTexture("_MainTex"), normalMap=m.GetTexture("_BumpMap");
                if(mainTexture==null||normalMap==null||mainTexture.width!=2048||normalMap.width!=2048)
                {
                    MelbeNor.self.Logger.LogWarning(
                        "Matching custom banner textures are not loaded; leaving vanilla layout.");
                    continue;
                }

                SkinnedMeshRenderer smr=r as SkinnedMeshRenderer;
                MeshFilter mf=r.GetComponent<MeshFilter>();
                Mesh source=smr!=null?smr.sharedMesh:(mf!=null?mf.sharedMesh:null);
                // The name check stops a later scene Awake from cloning an already swapped mesh.
                if(source==null||source.name=="Evtafen"+colour+"BannerLayout") continue;
                Mesh g=UnityEngine.Object.Instantiate(source);
                g.name="Evtafen"+colour+"BannerLayout";
                var uv=g.uv;var v=g.vertices;
                // The loop below indexes uv and vertices together, so their lengths must match.
                if(uv.Length!=v.Length){UnityEngine.Object.Destroy(g);throw new InvalidOperationException("Unexpected banner UV layout");}
                float max=0;for(int i=0;i<uv.Length;i++)if(uv[i].x>max)max=uv[i].x;
                // Vertices with z below -0.0001 are treated as the back face. With max 0.5, a U of
                // 0.2 becomes 0.8.
                for(int i=0;i<uv.Length;i++)if(v[i].z<-0.0001f)uv[i].x=2f*max-uv[i].x;
                g.uv=uv;
                if(smr!=null)smr.sharedMesh=g;else mf.sharedMesh=g;
                MelbeNor.self.Logger.LogInfo(colour+" banner UVs unfolded; original vertices, triangles, normals, tangents and skinning retained.");
            }
        }
    }
}
