/*
 * Moves a super shot upward, more slowly than a normal shot, and destroys each Enemy or Asteroid
 * it touches. Each hit sets the matching GameData flag and spawns an explosion while the shot
 * keeps flying. Only the Ceiling removes it.
 */
using UnityEngine;

public class SuperBullet : MonoBehaviour
{
    [SerializeField] private GameObject eplosionPrefab;
    private SpriteRenderer sprR;
    private float move = 0.2f;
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
            pos.y += move;
            gameObject.transform.position = pos;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log ("Collision " + collision.gameObject.tag);
        // Several hits in one frame set the bool only once, so Player counts them as one.
        if (collision.gameObject.tag == "Enemy")
        {
            GameData.controller.hitEn = true;
            Destroy (collision.gameObject);
            // The shot is not destroyed here, so one super can clear everything in its column.
            Instantiate (eplosionPrefab, gameObject.transform.position, gameObject.transform.rotation);
        }
        else if (collision.gameObject.tag == "Ceiling")
        {
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "Asteroid") {
            GameData.controller.hitAster = true;
            Destroy(collision.gameObject);
            Instantiate (eplosionPrefab, gameObject.transform.position, gameObject.transform.rotation);
        }
    }
}
