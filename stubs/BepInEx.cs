// Stand-in for the BepInEx loader: plug-in attribute, base class and console log.
using System;using System.Reflection;using UnityEngine;
namespace BepInEx{
/// <summary>
/// Drops guid and version, which the real BepInEx attribute keeps.
/// </summary>
public class BepInPlugin:Attribute{public string Name;public BepInPlugin(string guid,string name,string version)=>Name=name;}
public class BaseUnityPlugin:MonoBehaviour{
    protected ManualLogSource Logger{get;}
    public BaseUnityPlugin()=>Logger=new(GetType().GetCustomAttribute<BepInPlugin>().Name);}
public class ManualLogSource(string name){
    public void LogInfo(object data)=>Console.WriteLine($"[Info:{name}] {data}");
    public void LogWarning(object data)=>Console.WriteLine($"[Warning:{name}] {data}");}
}
