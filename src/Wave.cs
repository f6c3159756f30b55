/*
 * Drives an expanding ring: each frame it grows its scale and fades its sprite along an alpha
 * curve, then deactivates and resets itself once its lifetime runs out. On physics contact it
 * damages enemy or player controllers not tagged with the owner, and lets player waves open locks
 * with a matching note. Overlapping waves cancel or flicker each other depending on note and
 * owner.
 */
using System;
using UnityEngine;

public enum OwnerType
{
    Player,
    Enemy
}

public enum Notes
{
    C,
    D,
    F,
    A,
    None
}

public class Wave : MonoBehaviour
{
    public string Owner { get; set; }
    public OwnerType OwnerType { get; set; }

    [Header("Properties")]
    public float MaxRange;
    /// <summary>
    /// Twice MaxRange, set once in Start and used as the growth speed while DoublePower is on.
    /// </summary>
    private float DoubleMaxRange;
    private float Speed;
    public bool DoublePower;
    public AnimationCurve AlphaFalloff;
    public AnimationCurve FlikerCurve;
    /// <summary>
    /// Curve currently sampled for alpha; Fliker swaps it to FlikerCurve and the reset in Update
    /// restores AlphaFalloff.
    /// </summary>
    private AnimationCurve FadeCurve;
    public GameObject OwnerObject;
    public Notes WaveNote;

    private SpriteRenderer SpriteRenderer;
    private float size;
    private float lifeTime;
    private float maxLife;
    private float lifeSpeed;
    private Rigidbody2D Rigidbody2D;

    [Header("Behavior")]
    public bool inheritVelocity = true;

    [Header("Testing")]
    public float MoveSpeed = 1.0f;

    void Awake()
    {
        SpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        Rigidbody2D = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        // Lifetime and its rate both equal MaxRange, so a wave lives about one second whatever its
        // range, and growth at the same speed ends near scale MaxRange. Example: MaxRange 4
        // reaches lifeTime 4 and scale 4 after one second, or scale 8 with DoublePower.
        maxLife = MaxRange;
        Speed = maxLife;
        lifeSpeed = Speed;
        FadeCurve = AlphaFalloff;
        DoubleMaxRange = MaxRange * 2;
    }

    void Update()
    {
        // Checked every frame, so toggling DoublePower mid-flight changes growth rate but not
        // lifetime.
        if (DoublePower == true)
        {
            Speed = DoubleMaxRange;
        }
        else
        {
            Speed = MaxRange;
        }

        if (lifeTime <= maxLife)
        {
            lifeTime += (lifeSpeed * Time.deltaTime);
            size += Speed * Time.deltaTime;

            transform.localScale = new Vector3(size, size, size);

            // Sprites tinted fully transparent black are left untouched.
            if (SpriteRenderer.color != Color.clear)
            {
                Color color = SpriteRenderer.color;
                // Alpha is read from the active curve at the fraction of life elapsed, clamped to
                // 0..1.
                color.a = FadeCurve.Evaluate(Mathf.Clamp01(lifeTime / maxLife));
                SpriteRenderer.color = color;
            }
        }
        else
        {
            // Resetting lets a reactivated wave grow again from zero; Start does not run again, so
            // the values set there persist.
            gameObject.SetActive(false);
            transform.localScale = Vector3.zero;
            size = 0;
            lifeTime = 0;
            FadeCurve = AlphaFalloff;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Owner is compared as a tag, so anything carrying the owner's tag is ignored.
        if (!collision.gameObject.CompareTag(Owner))
        {
            EnemyController ec = collision.gameObject.GetComponent<EnemyController>();
            if (ec != null)
            {
                ec.TakeDamage(OwnerObject);
            }

            PlayerController pc = collision.gameObject.GetComponent<PlayerController>();
            if (pc != null)
            {
                pc.TakeDamage();           
            }

            if (OwnerType == OwnerType.Player)
            {
                Lock @lock = collision.gameObject.GetComponent<Lock>();
                if (@lock != null)
                {
                    Debug.Log("COLLIDED WITH LOCK");
                    // The lock opens only when its note matches the owning player's current note,
                    // read from OwnerObject at hit time.
                    if (@lock.Note == OwnerObject.GetComponent<PlayerController>().currentNote)
                    {
                        @lock.OpenLock();
                        // With every collider on this wave disabled, it stops hitting things while
                        // it fades out on the flicker curve.
                        Collider2D[] coll = gameObject.GetComponents<Collider2D>();
                        for (int i = 0; i < coll.Length; i++)
                        {
                            coll[i].enabled = false;
                        }
                        Fliker();
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Wave"))
        {
            Wave wave = collision.gameObject.GetComponent<Wave>();

            // A player wave meeting an enemy wave of the same note cancels it: the enemy wave
            // loses its colliders and flickers out.
            if (wave.WaveNote == WaveNote && Owner.Equals("Player") && wave.Owner.Equals("Enemy"))
            {
                Collider2D[] coll = collision.gameObject.GetComponents<Collider2D>();

                for (int i = 0; i < coll.Length; i++)
                {
                    coll[i].enabled = false;
                }

                wave.Fliker();
            }
            else if (wave.WaveNote != WaveNote && Owner.Equals("Enemy"))
            {
                // An enemy wave only makes a wave of a different note flicker; that wave keeps its
                // colliders.
                wave.Fliker();
            }
        }
    }

    public void Fliker()
    {
        // Only the fade changes; growth and lifetime continue until the normal reset.
        FadeCurve = FlikerCurve;
    }
}
