/*
 * Removes the explosion object half a second after its first Update. The flag makes sure the
 * coroutine starts only once.
 */
using UnityEngine;

public class Exposion : MonoBehaviour
{
    private bool exploding;
    private float waitingTime = 0.5f;

    // Update is called once per frame
    void Update()
    {
        if (!exploding)
        {
            exploding = true;
            StartCoroutine(explode());
        }
    }

    private System.Collections.IEnumerator explode()
    {
        yield return new WaitForSeconds(waitingTime);
        Destroy(gameObject);
    }
}
