/*
 * Crossfades ambient audio between four sources assigned in the scene. Awake stores the instance
 * in a static field so the static ChangeSoundscape can reach it, and calls made before any Awake
 * do nothing. The first request plays its source at full volume at once. Later requests start the
 * chosen source silent as the pending source. Update then moves both volumes until the pending one
 * is fully up, pauses the old one and promotes the pending one.
 */
using UnityEngine;


public class AmbientSoundManager : MonoBehaviour {

    private const float crossfadeSpeed = .5f;
    public AudioSource graveyardSource;
    public AudioSource woodsSource;
    public AudioSource prisonSource;
    public AudioSource townSource;

    private AudioSource currentSource;
    private AudioSource nextSource;

    private static AmbientSoundManager asm;

	public static void ChangeSoundscape(SoundscapeType sst)
    {
        if (asm == null) return;
        
        // This local shadows the nextSource field, which is reached only through asm below.
        AudioSource nextSource = null;
        switch (sst)
        {
            case SoundscapeType.Graveyard:
                nextSource = asm.graveyardSource;
                break;
            case SoundscapeType.Prison:
                nextSource = asm.prisonSource;
                break;
            case SoundscapeType.Town:
                nextSource = asm.townSource;
                break;
            case SoundscapeType.Woods:
                nextSource = asm.woodsSource;
                break;
            default:
                return;
        }

        if (asm.currentSource == null)
        {
            asm.currentSource = nextSource;
            asm.currentSource.volume = 1f;
            asm.currentSource.Play();
        }
        else if (nextSource != asm.currentSource)
        {
            // A request during a fade pauses the pending source and restarts the fade from zero
            // with the new one, while the outgoing source keeps fading from its current volume.
            if (asm.nextSource != null) asm.nextSource.Pause();
            asm.nextSource = nextSource;
            asm.nextSource.volume = 0f;
            asm.nextSource.Play();
        }
    }

    void Awake()
    {
        asm = this;
    }

    void Update()
    {
        if (nextSource != null)
        {
            // At crossfadeSpeed 0.5 a full swap takes 2 seconds, about 0.0083 volume per frame at
            // 60 fps; MoveTowards lands exactly on 0 and 1, so the equality test below is reached.
            currentSource.volume = Mathf.MoveTowards(currentSource.volume, 0f, Time.deltaTime * crossfadeSpeed);
            nextSource.volume = Mathf.MoveTowards(nextSource.volume, 1f, Time.deltaTime * crossfadeSpeed);

            if (currentSource.volume == 0f && nextSource.volume == 1f)
            {
                currentSource.Pause();
                currentSource = nextSource;
                nextSource = null;
            }
        }
    }
}
