using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grenade : Gibs {
    public GameObject explosionEffect;

    public static Grenade Create(Vector3 position, Quaternion rotation){
        GameObject newObject = PrefabFactory.Instance.CreateGrenade();
        Grenade obj = newObject.GetComponent<Grenade>();
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        return obj;
    }

    void Start(){
        StartCoroutine(WaitThenExplode(ttl));
    }

    IEnumerator WaitThenExplode(float waitTime){
        yield return new WaitForSeconds(waitTime - 0.01f);
        if(explosionEffect != null){
            Instantiate(explosionEffect, transform.position, UnityEngine.Random.rotation);
        }
    }


}
