/*
 * Spawns a particle burst from a prefab that first scatters and is then pulled toward a target,
 * reporting each particle collision and the final completion through callbacks. Invoke sets up the
 * instance and stores the particle count. The first Update emits them all, and later frames count
 * down _gravityPause with the pull off. After that, the orbit force is turned on and the velocity
 * limit is lifted. GravityMarker is moved under the target so the catcher follows it, which is why
 * OnDestroy removes it on its own before calling the completion callback.
 */
using Hive;
using System;
using UnityEngine;

public class GoodiesPuff : MonoBehaviour
{
    public ParticleSystem ParticleSystem;
    public ParticlesOrbit Gravitation;
    public BoxCollider2D GravityMarker;

    private int _count;
    private float _gravityPause = 1f;
    private Action _onCollision;
    private Action _onCompleted;
    private bool _ready;

    public static void Invoke
    (
        Vector3 from,
        Transform to,
        int quantity,
        Action onCollision,
        Material goody,
        float particleSize,
        Vector2 catcherSize,
        Action onCompleted,
        float gravityPover = 20,
        float systemScale = 1,
        Vector2 rotationRange = new Vector2()
    )
    {
        var puff = GameObject.Instantiate(Resources.Load<GoodiesPuff>("GoodiesPuff"));

        puff.transform.position = from.Translate(0, 0, -10);
        puff.GravityMarker.transform.parent = to;
        puff.GravityMarker.transform.localPosition = new Vector3(0, 0, -10);
        puff.GravityMarker.size = catcherSize;
        puff.transform.localScale = new Vector3(systemScale, systemScale, systemScale);

        puff.ParticleSystem.GetComponent<ParticleSystemRenderer>().material = goody;
        var main = puff.ParticleSystem.main;
        main.startSize = particleSize;
        // The range is given in degrees and converted to radians for startRotation. The default
        // zero vector gives unrotated particles.
        main.startRotation = new ParticleSystem.MinMaxCurve(rotationRange.x * Mathf.Deg2Rad, rotationRange.y * Mathf.Deg2Rad);

        // A fresh seed before the restarting Simulate call makes each burst scatter differently.
        puff.ParticleSystem.randomSeed = (uint)Help.Random.Next(int.MinValue, int.MaxValue);
        puff.ParticleSystem.Simulate(0, true, true);

        puff.Gravitation.Strength = gravityPover;

        puff._count = quantity;
        puff._onCollision = onCollision;
        puff._onCompleted = onCompleted;
        puff.Gravitation.enabled = false;
    }

    private void Update()
    {
        if (_ready)
            return;

        if (_count > 0)
        {
            ParticleSystem.Emit(_count);
            _count = 0;
        }

        if (_gravityPause > 0)
        {
            _gravityPause -= Time.deltaTime;
            return;
        }

        Gravitation.enabled = true;
        var limit = ParticleSystem.limitVelocityOverLifetime;
        limit.enabled = false;
        _ready = true;
    }

    private void OnParticleCollision(GameObject other)
    {
        if (_onCollision != null)
            _onCollision();
    }

    private void OnDestroy()
    {
        if (GravityMarker != null)
            Destroy(GravityMarker.gameObject);

        if (_onCompleted != null)
            _onCompleted();
    }
}
