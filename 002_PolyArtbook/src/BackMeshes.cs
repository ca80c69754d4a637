/*
 * Keeps background meshes drifting. Each mesh eases over MoveTime from a start to a target
 * position, then gets a new random target offset from its home position in x and y by up to
 * MoveSize. The first move flies in from scaled-out positions, and FlyAway sends every mesh
 * outward and ends the cycle.
 */
using Hive;
using System;
using System.Collections.Generic;
using Ease;
using UnityEngine;

public class BackMeshes : Tween.TweenTarget
{
    public int MoveSize = 10;
    public float MoveTime = 4;

    public List<MeshTweenTarget> _meshes;

    float _progress = 0;
    Vector3[] _source;
    Vector3[] _target;
    Vector3[] _started;

    bool _last = false;

    float _moveTime;

    public override Color Color
    {
        get { return _meshes == null || _meshes.Count == 0 ? Color.white : _meshes[0].Color; }
        set
        {
            for (int i = 0; i < _meshes.Count; ++i)
                _meshes[i].Color = _meshes[i].Color.SetOpacity(value.a);
        }
    }

    void Awake()
    {
        _progress = 0;
        _moveTime = MoveTime;

        // The first fly-in lasts 1.5 seconds; the Inspector value kept in _moveTime is restored
        // after it.
        MoveTime = 1.5f;


        _source = new Vector3[_meshes.Count];
        _source.Fill(i => _meshes[i].transform.localPosition);

        _started = new Vector3[_meshes.Count];
        // Mesh 2 starts at its home position times 1.6.
        _started.Fill(i => _meshes[i].transform.localPosition * (1.5f + i * 0.05f));


        _target = new Vector3[_meshes.Count];

        Array.Copy(_source, _target, _source.Length);
    }

    void Update()
    {
        if (_progress > MoveTime)
        {
            // After FlyAway's move completes, no new target is picked and the meshes stay where
            // they are.
            if (_last) return;
            _progress = 0;
            MoveTime = _moveTime;

            _started.Fill(i => _target[i]);
            _target.Fill(i => _source[i].Translate(Help.Random.Next(-MoveSize, MoveSize), Help.Random.Next(-MoveSize, MoveSize), 0));
        }
        else
        {
            for (int i = 0; i < _meshes.Count; ++i)
                _meshes[i].transform.localPosition = Vector3.Lerp(_started[i], _target[i], Cubic.EaseInOut(_progress, 0, 1, MoveTime));
        }

        _progress += Time.deltaTime;
    }

    public void FlyAway()
    {
        _last = true;
        _progress = 0;
        MoveTime = 2.5f;

        _started.Fill(i => _meshes[i].transform.localPosition);
        _target.Fill(i => _source[i] * (5 + i * 0.3f));
    }
}
