// Stand-in for the Unity engine: only the UnityEngine members that the plug-in, the example and the tests call.
using System.Collections.Generic;using System.Linq;using System.Reflection;
namespace UnityEngine{
public class Object{public string name;
    public static T Instantiate<T>(T o)where T:Object=>(T)o.MemberwiseClone();
    public static void Destroy(Object o){}}
public struct Vector2{public float x;}
public struct Vector3{public float z;}
public class Texture:Object{public int width;}
public class Material:Object{Dictionary<string,Texture> t=new();
    public Texture GetTexture(string n)=>t.GetValueOrDefault(n);public void SetTexture(string n,Texture v)=>t[n]=v;}
// As in the engine, uv and vertices hand out and keep copies.
public class Mesh:Object{Vector2[] u=[];Vector3[] v=[];
    public Vector2[] uv{get=>(Vector2[])u.Clone();set=>u=(Vector2[])value.Clone();}
    public Vector3[] vertices{get=>(Vector3[])v.Clone();set=>v=(Vector3[])value.Clone();}}
public class GameObject:Object{
    List<Component> components=new();public List<GameObject> children=new();bool active=true;
    public GameObject(string name){this.name=name;}
    public T AddComponent<T>()where T:Component,new(){var c=new T{gameObject=this};components.Add(c);if(active)Awake(c);return c;}
    public T GetComponent<T>()=>components.OfType<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive)=>
        components.OfType<T>().Concat(children.SelectMany(c=>c.GetComponentsInChildren<T>(includeInactive))).ToArray();
    // The engine calls a component's private Awake once its object is active.
    public void SetActive(bool value){if(value&&!active)components.ForEach(Awake);active=value;}
    static void Awake(Component c)=>c.GetType().GetMethod("Awake",BindingFlags.Instance|BindingFlags.NonPublic)
        ?.Invoke(c,BindingFlags.DoNotWrapExceptions,null,null,null);}
public class Component:Object{public GameObject gameObject;public T GetComponent<T>()=>gameObject.GetComponent<T>();}
public class MonoBehaviour:Component{}
public class Renderer:Component{public Material sharedMaterial;}
public class SkinnedMeshRenderer:Renderer{public Mesh sharedMesh;}
public class MeshFilter:Component{public Mesh sharedMesh;}
}
