using UnityEngine;

public class Shocker : MonoBehaviour {
}
