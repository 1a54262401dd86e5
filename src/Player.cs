/*
 * Drives the player ship, moving it between two boundary markers and firing normal shots and
 * limited super shots. It turns the hit flags that bullets set in GameData into on-screen kill and
 * asteroid counters. Colliding with an enemy or asteroid costs health through HP. Every 15 kills
 * restore a point of health, and every fifth asteroid adds a super, up to a cap of 10.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private float speed = 0.1f;
    /// <summary>
    /// This is the number of super shots available; it starts at 1.
    /// </summary>
    private int supers = 1;
    [SerializeField] private Sprite[] mySprites;
    [SerializeField] private Transform gunPoint;
    [SerializeField] private GameObject bulletPrefab;
    [SerializeField] private GameObject superPrefab;
    [SerializeField] private HP myhp;
    [SerializeField] private Transform Right;
    [SerializeField] private Transform Left;
    [SerializeField] private TMPro.TextMeshProUGUI killedtxt;
    [SerializeField] private TMPro.TextMeshProUGUI destroyedtxt;
    [SerializeField] private TMPro.TextMeshProUGUI superstxt;
    [SerializeField] private TMPro.TextMeshProUGUI playertxt;
    private SpriteRenderer sprite;
    private GameObject myself;
    /// <summary>
    /// Damage goes through myhp while kill rewards call hp, so both must reference the same HP for
    /// health to stay consistent.
    /// </summary>
    [SerializeField] private HP hp;

    private string myName = "Player";

    float move;
    private int killedEnemys;
    private int destroyedAsteroid;
    // Start is called before the first frame update
    void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        myself = this.gameObject;

        killedtxt.text = "Killed : " + killedEnemys;
        destroyedtxt.text = "Destroyed : " + destroyedAsteroid;
        superstxt.text = "Supers : " + supers;
        playertxt.text = myName;
    }

    // Update is called once per frame
    void Update()
    {
        // GetAxisRaw returns -1, 0 or 1 with no smoothing, so each frame the key is held moves the
        // ship a full speed step.
        move = Input.GetAxisRaw("Horizontal");
        Debug.Log(move);

        if (GameData.controller.hitEn)
        {
            killedEnemy();
            // The flag is cleared after handling so that the next Update does not count the same
            // hit again.
            GameData.controller.hitEn = false;
        }

        if (GameData.controller.hitAster)
        {
            destroyedAste();
            GameData.controller.hitAster = false;
        }

        // Because of the else if, a frame in which both buttons are pressed fires only the normal
        // shot.
        if (Input.GetButtonDown("Fire1"))
        {
            Instantiate(bulletPrefab, gunPoint.position, gunPoint.rotation);
            Debug.Log("Shoot");
        }
        else if (Input.GetButtonDown("Fire2")) {
            if (supers > 0) {
                supers--;
                superstxt.text = "Supers : " + supers;
                Instantiate(superPrefab, gunPoint.position, gunPoint.rotation);
            }
            Debug.Log("Super");
        }

        if (move > 0) {
            // The bound is checked before the step, so the ship can pass the marker by up to one
            // 0.1 step.
            if (myself.transform.position.x <= Right.position.x) {
                Debug.Log("R");
                Vector3 pos = myself.transform.position;
                pos.x += speed;
                myself.transform.position = pos;
            }
        }
        else if (move < 0) {
            if (myself.transform.position.x >= Left.position.x) {
                Debug.Log("L");
                Vector3 pos = myself.transform.position;
                pos.x -= speed;
                myself.transform.position = pos;
            }
        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            myhp.hitted();
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("Asteroid"))
        {
            myhp.hitted();
            Destroy(collision.gameObject);
        }
    }

    public void killedEnemy() {
        killedEnemys ++;
        killedtxt.text = "Killed : " + killedEnemys;
        // At 15, 30 and so on, hp.hpUp runs; for example, kill 30 restores one health point.
        if (killedEnemys % 15 == 0) hp.hpUp();
    }

    public void destroyedAste() {
        destroyedAsteroid ++;
        destroyedtxt.text = "Destroyed : " + destroyedAsteroid;
        // At counter 10 with 4 supers, the count becomes 5. At 10 supers the reward is skipped,
        // but counting continues.
        if (destroyedAsteroid % 5 == 0 && supers < 10)
        {
            supers++;
            superstxt.text = "Supers : " + supers;
        }
    }

    public void Dying() {
        sprite.sprite = mySprites[1];
    }

    public void reBuildShip() {
        sprite.sprite = mySprites[0];
    }
}
