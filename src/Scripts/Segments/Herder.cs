using UnityEngine;

public class Herder : Obstacle {
    public AudioClip[] stepAudios;
    public void PlayStepAudio(int index){
        if(index < stepAudios.Length){
            GetComponent<AudioSource>().PlayOneShot(stepAudios[index]);
        }
    }

    public bool doesSquash = false;

    private float speed;

    const float animSpeedMul = 0.25f;

    public AudioClip thudAudio;

    void OnTriggerEnter(Collider other) {
        MainPlayer player = other.GetComponent<MainPlayer>();
        if (player != null){
            if(doesSquash){
                player.Squash();
            } else {
                player.Damage(1);
            }
            if(thudAudio != null)
            {
                GetComponent<AudioSource>().PlayOneShot(thudAudio);
            }
            return;
        }

        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy != null){
            enemy.Damage(999, transform.position, Vector3.zero);
            if(thudAudio != null)
            {
                GetComponent<AudioSource>().PlayOneShot(thudAudio);
            }
            return;
        }

        Obstacle obstacle = other.GetComponent<Obstacle>();
        if (obstacle != null){
            obstacle.Hit(999, ImpactStrength.High);
            if(thudAudio != null && !(obstacle is ShakeObstacle))
            {
                GetComponent<AudioSource>().PlayOneShot(thudAudio);
            }
            return;
        }

    }

    public void Init(Vector3 pos, Vector3 dir, float speed){
        this.speed = speed;
        transform.position = pos;
        transform.forward = dir;
        foreach(AnimationState clip in GetComponent<Animation>()){
            clip.speed = speed * animSpeedMul;
        }
    }

    void Update () {
		if(speed == 0 || GameData.gameState == GameState.PAUSED){
            return; // not initialized or paused
        }
        transform.position += transform.forward * speed * Time.deltaTime;

        if(transform.position.x < -6 || transform.position.x > 16){
            Destroy(gameObject);
        }
	}

    protected override void Break() {
        if (breakAudio != null) {
            AudioSource.PlayClipAtPoint(breakAudio, this.transform.position);
        }
        Gibs[] gibs = GetComponentsInChildren<Gibs>();
        foreach(Gibs gib in gibs){
            gib.StartGibbing();
            gib.AddForce(transform.forward * speed * 0.5f, ForceMode.VelocityChange);
        }
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach(Collider collider in colliders){
            collider.enabled = false;
        }
        Destroy(gameObject);
    }
}
