using UnityEngine;

public class HighQualityModel : MonoBehaviour {

    void Start() {
        if(GameData.lowQualityMode == 1){
            Destroy(gameObject);
        }
    }

}
