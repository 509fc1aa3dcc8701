using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundShockEffect : MonoBehaviour
{
    public GameObject damage;

    private float ttl;
    public static GroundShockEffect Create(Vector3 position, float time){
        GameObject newObject = PrefabFactory.Instance.CreateGroundShockEffect();
        GroundShockEffect obj = newObject.GetComponent<GroundShockEffect>();
        obj.transform.position = position;
        obj.ttl = time;
        Destroy(newObject, time * 4f);
        return obj;
    }

    void Start(){
        StartCoroutine(WaitAndStop(ttl));
    }

    IEnumerator WaitAndStop(float waitTime){
        yield return new WaitForSeconds(waitTime);
        damage.SetActive(false);
        foreach(var ps in GetComponentsInChildren<ParticleSystem>()){
            ps.Stop();
        }
    }

}
