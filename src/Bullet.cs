/*
 * Moves a shot upward each frame and handles what it hits. An Enemy or Asteroid is destroyed, the
 * matching GameData flag is set for Player to count, an explosion spawns and the shot removes
 * itself. A Ceiling hit only removes the shot.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private GameObject eplosionPrefab;
    private SpriteRenderer sprR;
    private float move = 0.25f;
    private bool moving = true;

    private void Awake()
    {
        sprR = gameObject.GetComponent<SpriteRenderer>();
    }
    // Update is called once per frame
    void Update()
    {
        if (moving) {
            Vector3 pos = gameObject.transform.position;
            // The step is per frame rather than per second, so the shot moves 0.25 units every
            // Update whatever the frame rate.
            pos.y += move;
            gameObject.transform.position = pos;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log ("Collision " + collision.gameObject.tag);
        // hitEn is a bool, so two hits in the same frame reach Player as a single kill.
        if (collision.gameObject.CompareTag("Enemy"))
        {
            Destroy (collision.gameObject);
            GameData.controller.hitEn = true;
            Instantiate (eplosionPrefab, gameObject.transform.position, gameObject.transform.rotation);
            Destroy (gameObject);
        }
        else if (collision.gameObject.tag == "Ceiling")
        {
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "Asteroid") {
            Destroy(collision.gameObject);
            GameData.controller.hitAster = true;
            Instantiate (eplosionPrefab, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }
}
