/*
 * Destroys its GameObject once the particle system has emitted and then emptied, plus DestroyDelay
 * seconds, calling the OnDestroy action just before. With no ParticleSystem on the object, only
 * the delay is waited out.
 */
using System;
using UnityEngine;

[AddComponentMenu("Hive/ParticleHelper")]
[DisallowMultipleComponent]
public class ParticleHelper : MonoBehaviour
{
    public tk2dBaseSprite Sprite;
    public ParticleSystem System;

    public float DestroyDelay;
    /// <summary>
    /// Set once particles have been seen, so a system that hasn't emitted yet isn't treated as
    /// finished.
    /// </summary>
    private bool wasFired;

    public Action OnDestroy;

    void LateUpdate()
    {
        if (this.System == null)
            this.System = gameObject.GetComponent<ParticleSystem>();

        if (this.System != null)
        {
            if (this.System.particleCount > 0)
            {
                wasFired = true;
                return;
            }
            else if (!wasFired)
                return;
        }

        if (DestroyDelay > 0)
        {
            DestroyDelay -= Time.deltaTime;
            return;
        }

        if (OnDestroy != null)
            OnDestroy();

        GameObject.Destroy(gameObject);
    }
}
