/*
 * Controls a hierarchy of debris rigidbodies. The debris either starts frozen (kinematic, not
 * colliding, colliders off) or is released in Awake. StartGibbing detaches the object while
 * keeping its world scale, wakes the physics, starts child particles and schedules destruction
 * after ttl. Forces, torque and gravity changes are applied to every child rigidbody, but only
 * once the debris is gibbing. Collision sounds are throttled to one per 0.5 s.
 */
using UnityEngine;

public class Gibs : MonoBehaviour
{
    /// <summary>
    /// A ttl of 0 or less means the debris is never destroyed automatically.
    /// </summary>
    public float ttl = 3.0f;
    public bool startAsleep;
    public bool keepParent;
    private bool gibbing;
    private const float minTimeBetweenSounds = 0.5f;
    private float timeOfLastSound;

    protected virtual void Awake()
    {
        if (startAsleep) Sleep();
        else StartGibbing();
    }

    public bool IsGibbing()
    {
        return gibbing;
    }

    public void StartGibbing()
    {
        // Repeat calls return here, so the timed Destroy is scheduled at most once.
        if (gibbing) return;

        if (!keepParent)
        {
            // World scale is copied into localScale after detaching so the pieces keep their size
            // once they have no parent.
            Vector3 lossyScale = transform.lossyScale;
            transform.parent = null;
            transform.localScale = lossyScale;
        }

        WakeUp();
        gibbing = true;

        if (ttl > 0)
            Destroy(gameObject, ttl);
    }

    public void Sleep()
    {
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            // Making the body kinematic and turning off collisions before Sleep freezes the pieces
            // in place; WakeUp reverses these steps in the opposite order.
            r.isKinematic = true;
            r.detectCollisions = false;
            r.Sleep();
        }

        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = false;
        }
    }

    public void WakeUp()
    {
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            r.WakeUp();
            r.detectCollisions = true;
            r.isKinematic = false;
        }

        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = true;
        }

        foreach (ParticleFix particleFix in GetComponentsInChildren<ParticleFix>())
        {
            particleFix.Play(true);
        }
    }

    public void AddForce(Vector3 force, ForceMode forceMode = ForceMode.Force)
    {
        if (!gibbing) return;

        // A random upward kick is added only for ForceMode.Force. For force (10,0,0), each body
        // gets an extra upward component between 0 and 10; other modes add nothing.
        float upwardsConstant = force.magnitude;
        if (forceMode != ForceMode.Force)
            upwardsConstant = 0;
       
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            r.AddForce(force + Vector3.up * Random.Range(0, upwardsConstant), forceMode);
        }
    }

    public void AddTorque(Vector3 torque)
    {
        if (!gibbing) return;
       
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            r.AddTorque(torque);
        }
    }

    public void ZeroGravity()
    {
        if (!gibbing) return;

        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            r.useGravity = false;
        }
    }

    void OnCollisionEnter ()
    {
        if (GetComponent<AudioSource>() != null)
        {
            // This is the throttle: a collision within 0.5 s of the last sound stays silent.
            if (Time.time - timeOfLastSound < minTimeBetweenSounds) return;

            GetComponent<AudioSource>().Play();
            timeOfLastSound = Time.time;
        }
    }
}
