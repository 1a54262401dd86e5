/*
 * Moves an enemy down at one of three random speeds while it sways sideways around its starting x.
 * Touching a WeakPoint-tagged object sets the shared damage flag and destroys the enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private float speed;
    private System.Random rand;

    private float myX;

    private bool right = true;

    // Start is called before the first frame update
    void Start()
    {
        rand = new System.Random();

        speed = (float)rand.NextDouble();
        if (speed > 0.6) speed = 0.05f;
        else if (speed > 0.3) speed = 0.03f;
        else speed = 0.01f;

        // The starting x is the centre of the sway. At 0.01 per frame with turns at 0.3 either
        // side, the enemy takes 30 frames to reach the right edge, then 60 frames to reach the
        // left edge.
        myX = gameObject.transform.position.x;
       
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = gameObject.transform.position;
        pos.y -= speed;
        if (right) {
            pos.x += 0.01f;
            if (pos.x >= myX + 0.3f ) right = false;
        }
        else {
            pos.x -= 0.01f;
            if (pos.x <= myX - 0.3f ) right = true;
        }
        gameObject.transform.position = pos;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "WeakPoint") {
            GameData.controller.AsteOrEnemy = true;
            Destroy (this.gameObject);
        }
    }
}
