/*
 * Plays a glare on a mesh using its own copy of the PolygonGlare material. StartEffect pulses
 * scale and _Shine, then 0.1 seconds later sweeps _Offset from 1 to -1, and each part lasts about
 * a sixth of a second.
 */
using System.Collections;
using UnityEngine;

public class BaseGlare : MonoBehaviour
{
	[SerializeField]
	MeshRenderer _meshRenderer;
	Material _material;

	void Awake()
	{
		_meshRenderer.sharedMaterial = Material;
	}

	protected IEnumerator StartEffect()
	{
		StartCoroutine(Shine());
		yield return new WaitForSeconds(0.1f);
		yield return Glare();
	}

	IEnumerator Shine()
	{
		float t = 0f;
		while (t < 1f)
		{
			float k = Mathf.Sin(t * Mathf.PI);
			transform.localScale = Vector3.one * (1 + k / 6f);
			Material.SetFloat(_shine, k);
			t += (Time.deltaTime * 6f);
			yield return null;
		}
		Material.SetFloat(_shine, 0f);
	}

	IEnumerator Glare()
	{
		float t = 1f;
		while (t > -1f)
		{
			Material.SetFloat(_offset, t);
			t -= Time.deltaTime * 6f;
			yield return null;
		}
		Material.SetFloat(_offset, -1f);
	}

	protected Material Material
	{
		get
		{
			if (!_material)
			{
				// Copied on first access, so property changes affect only this object's renderer.
				_material = new Material(Resources.Load<Material>("Materials/PolygonGlare"));
			}
			return _material;
		}
	}

	static int _offset = Shader.PropertyToID("_Offset");
	static int _shine = Shader.PropertyToID("_Shine");
}
