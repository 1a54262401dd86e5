/*
 * Tracks player health from 5 down to 0 and shows each value with its own sprite. Damage arrives
 * through the shared flag or through direct calls. Below 3 the ship sprite switches to damaged,
 * and at 0 the end scene loads after a short delay. hpUp restores health and the intact ship
 * sprite.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
    [SerializeField] private Sprite[] hpSprites = new Sprite[5];
    [SerializeField] private Player player;
    private int hp = 5;
    private SpriteRenderer spriteR;

    // Start is called before the first frame update
    void Start()
    {
        spriteR = gameObject.GetComponent<SpriteRenderer>();
        spriteR.sprite = hpSprites[hp];
    }

    // Update is called once per frame
    void Update()
    {
       if (GameData.controller.AsteOrEnemy)
        {
            GameData.controller.AsteOrEnemy = false;
            hitted();
        } 
    }

    public void hitted() {
        if (hp > 0) {
            // hp is decremented before the sprite lookup, so the first hit from 5 shows sprite 4.
            hp--;
            spriteR.sprite = hpSprites[hp];
        }
        if (hp == 0)
        {
            StartCoroutine(end());
        }
        else if (hp < 3) {
            player.Dying();
        }
    }

    public void hpUp() {
        if (hp < 5) {
            hp++;
            spriteR.sprite = hpSprites[hp];
        }
        if (hp >= 3) {
            player.reBuildShip();
        }
    }

    private System.Collections.IEnumerator end() {
        yield return new WaitForSeconds(0.3f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("EndScene");
    }
}
