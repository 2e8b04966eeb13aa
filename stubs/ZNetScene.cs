// Stand-in for the game's ZNetScene: the scene's prefabs, found by name.
using System.Collections.Generic;using UnityEngine;
public class ZNetScene:MonoBehaviour{public List<GameObject> m_prefabs=new();
    void Awake(){}
    public GameObject GetPrefab(string name)=>m_prefabs.Find(p=>p.name==name);}
