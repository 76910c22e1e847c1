/*
 * Holds scene references to effect objects and shows or spawns them on request. Some effects are
 * single scene objects that get activated and moved: boss death, harpy smoke and dragon light.
 * Others are prefabs cloned on each call, pushed by physics and destroyed when their animation or
 * tween completes. Callers reach it through the lazily cached Instance, so an EffectsContainer
 * must be in the scene before any show method runs.
 */
using System;
using UnityEngine;

public class EffectsContainer : MonoBehaviour
{
    private static EffectsContainer instance;

    public static EffectsContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<EffectsContainer>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Assigned in the Inspector; the methods below either toggle these objects directly or use
    /// them as templates for Instantiate.
    /// </summary>
    public Transform fire_arrow;
    public Transform ninja_teleport;
    public Transform level_up;
    public Transform ghost;
    public Transform breakArmor;
    public Transform bossWarning;
    public Transform bossDie;
    public Transform mud;
    public Transform smoke;
    public Transform boss8_light;
    public Transform frozeFX;
    public Transform ruinsTail;
    public Transform jump_arrow;
    public Transform spell;
    public Transform star;
    public Transform tamer_mount_hit;
    public Transform sparkle_small;
    public Transform tamer_stun;
    public Transform blood;
    public Transform armorDebris;
    public Transform lightColumn;
    public Transform dirt;
    public Transform wormDebris;
    public Transform explosion;
    public Transform shadowNinja;

    void Start()
    {

    }


    public void showBossDie()
    {
        // Activation comes first so the sequence component runs on an active object.
        bossDie.gameObject.SetActive(true);
        bossDie.GetComponent<BossDieSequence>().show();
    }

    public void showMud(Transform t)
    {
        // Only the target's x is kept; y and z are fixed so every splash sits at the same height
        // and depth. Setting parent after position keeps the world position just assigned.
        var newmud = Instantiate(mud) as Transform;
        var pos = t.position;
        pos.y = -0.48f;
        pos.z = 1.15f;
        newmud.position = pos;
        newmud.parent = t.parent;
    }

    private void hideHarpySmoke(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        // Detaches itself so each showHarpySmoke call gets exactly one hide.
        arg1.AnimationCompleted = null;
        smoke.gameObject.SetActive(false);
    }

    public void showHarpySmoke(float x)
    {
        smoke.gameObject.SetActive(true);
        var pos = smoke.position;
        pos.x = x;
        pos.y = 0.33f;
        smoke.position = pos;
        // Both children restart together, but only smoke1's completion is hooked, so the shared
        // object hides when smoke1 ends whatever smoke2 is doing.
        smoke.FindChild("smoke1").GetComponent<tk2dSpriteAnimator>().Play("smoke");
        smoke.FindChild("smoke2").GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
        smoke.FindChild("smoke1").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hideHarpySmoke;
    }

    public void showDragonLight(int freepos)
    {
        boss8_light.gameObject.SetActive(true);
        var pos = boss8_light.transform.position;
        // Slots are 1.28 apart from Game.left plus 0.32; freepos 2 puts the light at Game.left +
        // 2.88.
        pos.x = Game.left + 1.28f * freepos + 0.32f;
        boss8_light.transform.position = pos;
        boss8_light.GetComponent<Boss8LightBehaviour>().show();
    }

    public void showArmorDebris()
    {
        // Eleven pieces (j = 0..10) pushed at 36° steps with force 10; j = 0 goes straight up as
        // (0, 10), j = 1 as about (5.88, 8.09).
        for (int j = 0; j <= 10; j++)
        {
            var debris = Instantiate(armorDebris, Game.getPlayerPos(), Quaternion.identity) as Transform;
            float y = 10f * Mathf.Cos(36 * j * Mathf.Deg2Rad);
            float x = 10f * Mathf.Sin(36 * j * Mathf.Deg2Rad);
            debris.rigidbody2D.AddForce(new Vector2(x, y));
        }
    }

    public void showDirt(Vector3 pos)
    {
        for (int i = 0; i < 16; i++)
        {
            // pos is a copy, so the x jitter (up to ±0.08 per step) accumulates over the sixteen
            // clones, and each clone is 0.5 lower in z than the one before.
            pos.x += UnityEngine.Random.Range(-4f, 4f) / 50f;
            pos.y = 0.1f;
            pos.z -= 0.5f;

            var d = Instantiate(dirt, pos, Quaternion.identity) as Transform;
            tk2dSpriteAnimator a = d.GetComponent<tk2dSpriteAnimator>();
            // Each clump destroys itself when its animation finishes.
            a.AnimationCompleted = onDirtFxComplete;
            a.Play();
            var force = UnityEngine.Random.Range(15, 20);
            // Int Random.Range excludes its upper bound, so the angle spans −60° to 59° from
            // vertical; force 15 at 0° gives (0, 30), as the vertical part is doubled.
            var angle = Mathf.Deg2Rad * (30 + UnityEngine.Random.Range(0, 120) - 90);
            var yy = force * Mathf.Cos(angle) * 2f;
            var xx = force * Mathf.Sin(angle);
            d.rigidbody2D.AddForce(new Vector2(xx, yy));
        }

    }

    private void onDirtFxComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        Destroy(arg1.gameObject);
    }

    public void showWormDebris(Vector3 pos)
    {
        for (var i = 0; i < 3; i++)
        {
            pos.z -= 2;
            var worm = Instantiate(wormDebris, pos, Quaternion.identity) as Transform;
            // Int Random.Range(0, 2) yields 0 or 1, so about half the chunks use the alternate
            // sprite.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                worm.GetComponent<tk2dSprite>().SetSprite("fx_boss05_debris_b");
            }
            // Chunk i gets a random angle in its own 60° sector: i = 0 spans −90° to −31°, i = 1
            // −30° to 29°, i = 2 30° to 89°, spreading the three across the upper half.
            float angle = Mathf.Deg2Rad * (60 * i + UnityEngine.Random.Range(0, 60) - 90);
            float yy = 20f * Mathf.Cos(angle);
            float xx = 10f * Mathf.Sin(angle);
            worm.rigidbody2D.AddTorque(UnityEngine.Random.Range(100f, 200f));
            worm.rigidbody2D.AddForceAtPosition(new Vector2(xx, yy), new Vector2(UnityEngine.Random.Range(0f, 0.1f), UnityEngine.Random.Range(0f, 0.1f)));
            // Fades alpha to 0 over one second, then hands the chunk's GameObject to
            // removeWormDebris.
            LeanTween.alpha(worm.gameObject, 0, 1f).setSprite(worm.GetComponent<tk2dSprite>()).setOnComplete(removeWormDebris)
               .setOnCompleteParam(worm.gameObject);
        }
    }

    private void removeWormDebris(object d)
    {
        Destroy((GameObject)d);
    }
}
