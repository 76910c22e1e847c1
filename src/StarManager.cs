/*
 * Spawns star and sparkle effects. Sparkles come from a reusable pool, while fame stars, fade
 * stars and firework bursts are fresh clones of the star prefab, which Start reads from
 * EffectsContainer, so that must be in the scene. While the slain tail is on, Update emits a pair
 * of sparkles every TIMER frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarManager : MonoBehaviour
{
    private static StarManager instance;

    public static StarManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<StarManager>();
            }
            return instance;
        }
    }

    private const int TIMER = 5;

    private Transform star;

    private bool isSlainTail = false;

    private int slainTailTimer;

    /// <summary>
    /// Entries are only enqueued, never dequeued; the queue is scanned like a list.
    /// </summary>
    private Queue<Transform> starsQueue;

    void Start()
    {
        star = EffectsContainer.Instance.star;
        starsQueue = new Queue<Transform>();
    }

    public Transform getSparkleFromQueue()
    {
        Transform sparkle = null;
        foreach (Transform t in starsQueue)
        {
            // A sparkle with its renderer disabled counts as free; destroyed entries are skipped
            // but stay queued. When none is free a new one is cloned, so the pool grows to the
            // most sparkles in use at once.
            if (t != null && !t.renderer.enabled)
            {
                sparkle = t;
                break;
            }
        }
        if (sparkle == null)
        {
            sparkle = Instantiate(EffectsContainer.Instance.sparkle_small) as Transform;
            starsQueue.Enqueue(sparkle);
        }
        return sparkle;
    }

    void Update()
    {
        if (isSlainTail && !Game.pause)
        {
            // Pre-decrement: with TIMER 5 the pair appears on the fifth unpaused frame, then the
            // count restarts; pause freezes it.
            if (--slainTailTimer == 0)
            {
                Vector3 pos = Game.getPlayerPos();
                pos.z += 0.1f;
                var newstar = getSparkleFromQueue();
                newstar.parent = Game.playerControl().transform.parent;
                newstar.position = pos;
                slainTailTimer = TIMER;
                newstar.GetComponent<SparkleBehaviour>().randomMove();
                // The second sparkle goes to a random spot near x −3, y 2.4 at z −9, regardless of
                // where the player is.
                pos.x = UnityEngine.Random.Range(-3.1f, -2.9f);
                pos.y = UnityEngine.Random.Range(2.3f, 2.5f);
                pos.z = -9;
                newstar = getSparkleFromQueue();
                newstar.parent = Game.playerControl().transform.parent;
                newstar.position = pos;
                newstar.GetComponent<SparkleBehaviour>().randomSpurt();
            }
        }
    }

    public void showFameStars(Vector3 position)
    {
        var newstar = Instantiate(star, position, Quaternion.identity) as Transform;
        newstar.parent = EffectsContainer.Instance.transform.parent;
        newstar.GetComponent<FlyingStarEffect>().moveSin(4, 2.8f);
    }

    public void createFadeStar(Vector3 position)
    {
        var newstar = Instantiate(star, position, Quaternion.identity) as Transform;
        newstar.parent = EffectsContainer.Instance.transform.parent;
        newstar.GetComponent<FlyingStarEffect>().moveFade(-1);
    }

    public void showSlainTail()
    {
        isSlainTail = true;
        slainTailTimer = TIMER;
    }

    public void stopSlainTail()
    {
        isSlainTail = false;
    }

    public void starExplosion(Vector3 pos, float radius, int delay)
    {
        pos.z = -7;
        // 20 stars at 18° steps cover the full circle; the flying-star behaviour is removed so
        // FireworkStar alone drives each one.
        for (int i = 0; i < 20; i++)
        {
            var newstar = Instantiate(star, pos, Quaternion.identity) as Transform;
            Destroy(newstar.GetComponent<FlyingStarEffect>());

            var firework = newstar.gameObject.AddComponent<FireworkStar>();
            firework.angle = Mathf.Deg2Rad * (i * 18);
            firework.radius = radius;
            firework.delay = delay;
        }
    }

    private void removestar(Transform newstar)
    {
        Destroy(newstar.gameObject);
    }
}
