/* Stands in for Unity's ParticleSystem: emitted particles are counted and die after their lifetime; the module structs write through to the system, as the engine's do. Nothing moves or draws. */
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each particle is only a death time, and expired ones are dropped whenever particleCount is
    /// read. Emit always uses startLifetime's maximum, where Unity picks a lifetime between the
    /// minimum and the maximum. Simulate only ages the particles already alive, while Unity also
    /// emits during simulation.
    /// </summary>
    public class ParticleSystem : Component
    {
        readonly List<float> _deaths = new List<float>();
        MinMaxCurve _startLifetime = 5f, _startSize = 1f, _startRotation = 0f;
        bool _limitVelocity;

        public uint randomSeed { get; set; }
        public MainModule main { get { return new MainModule(this); } }
        public LimitVelocityOverLifetimeModule limitVelocityOverLifetime { get { return new LimitVelocityOverLifetimeModule(this); } }

        public int particleCount { get { _deaths.RemoveAll(t => t <= Time.time); return _deaths.Count; } }

        public void Emit(int count) { for (int i = 0; i < count; i++) _deaths.Add(Time.time + _startLifetime.constantMax); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) _deaths.Clear();
            for (int i = 0; i < _deaths.Count; i++) _deaths[i] -= t;
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem _system;
            internal MainModule(ParticleSystem system) { _system = system; }

            public MinMaxCurve startLifetime { get { return _system._startLifetime; } set { _system._startLifetime = value; } }
            public MinMaxCurve startSize { get { return _system._startSize; } set { _system._startSize = value; } }
            public MinMaxCurve startRotation { get { return _system._startRotation; } set { _system._startRotation = value; } }
        }

        public struct LimitVelocityOverLifetimeModule
        {
            readonly ParticleSystem _system;
            internal LimitVelocityOverLifetimeModule(ParticleSystem system) { _system = system; }

            public bool enabled { get { return _system._limitVelocity; } set { _system._limitVelocity = value; } }
        }
    }
}
