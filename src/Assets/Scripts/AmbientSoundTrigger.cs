/*
 * Spawns one-shot trigger volumes from a Resources prefab. Each one switches the ambient
 * soundscape when something enters it and then destroys itself.
 */
using System;
using UnityEngine;

public class AmbientSoundTrigger : MonoBehaviour {

    private SoundscapeType soundscapeType;

    private static string prefabPath = "Prefabs/Effects/AmbientSoundTrigger";
    private static UnityEngine.Object prefab;

    public static UnityEngine.Object Prefab()
    {
        // The loaded prefab is cached in a static field, so Resources.Load runs only while that
        // field is still null.
        if (prefab != null) return prefab;

        prefab = Resources.Load(prefabPath);

        return prefab;

    }

    public static AmbientSoundTrigger Create(int index, SoundscapeType soundscapeType)
    {
        GameObject triggerObject = UnityEngine.Object.Instantiate(Prefab()) as GameObject;
        AmbientSoundTrigger trigger = triggerObject.GetComponent<AmbientSoundTrigger>();

        // Shifts the copy by index units along +z from the prefab's own position; for example,
        // index 3 adds (0, 0, 3).
        trigger.transform.position += index * Vector3.forward;
        trigger.soundscapeType = soundscapeType;

        return trigger;
    }
    
    void OnTriggerEnter()
    {
        Debug.Log("Soundscape trigger changing soundscape to " + soundscapeType);

        AmbientSoundManager.ChangeSoundscape(soundscapeType);
        Destroy(gameObject);
    }

}
