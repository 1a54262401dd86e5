/*
 * Drops the object each frame at one of three speeds chosen in Start. Touching a WeakPoint-tagged
 * object sets the shared AsteOrEnemy flag and destroys the object.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
    private System.Random rand;
    float speed = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        rand = new System.Random();

        // NextDouble returns a value in [0,1). For example, a draw of 0.45 falls in the middle
        // band and gives 0.03 units per frame.
        speed = (float)rand.NextDouble();
        if (speed > 0.6) speed = 0.05f;
        else if (speed > 0.3) speed = 0.03f;
        else speed = 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = gameObject.transform.position;
        pos.y -= speed;
        gameObject.transform.position = pos;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "WeakPoint") {
            GameData.controller.AsteOrEnemy = true;
            Destroy(this.gameObject);
        }
    }
}
