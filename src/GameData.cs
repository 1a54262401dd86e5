/*
 * Keeps one persistent instance in the static controller, and other scripts exchange hit flags
 * through it. Any later duplicate destroys itself in Awake.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData controller;
    public bool hitEn;
    public bool hitAster;
    public bool AsteOrEnemy;
    private void Awake()
    {
        if (controller == null)
        {
            DontDestroyOnLoad(this.gameObject);
            controller = this;
        }
        else if (controller != this)
        {
            Destroy (gameObject);
        }
    }
}
