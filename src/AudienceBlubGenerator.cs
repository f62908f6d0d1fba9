/*
 * Fills a rectangle centred on this object with pooled audience particle effects laid out in rows,
 * then plays, pauses or returns them as a group. Spawn clears the old set and walks the rectangle
 * row by row, calling CreateParticle at each point. CreateParticle picks a prefab from Perlin
 * noise, places and styles the instance, and adds it to currentParticles, which the group methods
 * iterate.
 */
using System;
using System.Collections.Generic;
using ObjectPools;
using UnityEngine;

public class AudienceBlubGenerator : MonoBehaviour
{
	[Header("Size and style")]
	public Vector2 size = Vector2.one * 3f;

	public float particleSize = 3f;

	public float upPivot = 0.1f;

	[Header("Random Value")]
	public Vector2 xRandomRange = new Vector2(0.5f, 1f);

	public float rowDistance = 1f;

	public Vector2 startDelayRange = new Vector2(0f, 0.5f);

	[Header("Rotate")]
	[Range(0f, 70f)]
	public float rotateZ = 45f;

	public BasePoolPrefab[] particles;

	private List<AudienceBlub> currentParticles = new List<AudienceBlub>();

	public bool autoPlayParticle;

	[ContextMenu("Spawn")]
	public void Spawn()
	{
		ClearParticle();
		Vector2 min = new Vector2((0f - size.x) / 2f, (0f - size.y) / 2f);
		Vector2 max = new Vector2(size.x / 2f, size.y / 2f);
		Vector3 position = new Vector3(min.x, upPivot, min.y);
		int spawnCount = 0;
		int prefabCount = particles.Length;
		// x moves by a random step until it passes max.x, then wraps, and z moves on one row. With
		// size.y 3 and rowDistance 1, rows sit at z -1.5, -0.5, 0.5 and 1.5, and 2.5 ends the
		// loop. The exit is reached only when xRandomRange gives positive steps.
		while (true)
		{
			CreateParticle(position.x, position.z);
			position.x += UnityEngine.Random.Range(xRandomRange.x, xRandomRange.y);
			spawnCount++;
			if (position.x > max.x)
			{
				// min.x is negative, so this subtracts the full width but keeps the overshoot:
				// with width 3, x 1.7 becomes -1.3.
				position.x += min.x * 2f;
				position.z += rowDistance;
				if (!(position.z <= max.y))
				{
					break;
				}
			}
		}
		UnityEngine.Debug.Log("Genetated: " + currentParticles.Count + " particles");
	}

	private void CreateParticle(float x, float y)
	{
		float prefabCount = particles.Length;
		float noise = Mathf.PerlinNoise(x, y);
		// Nearby points get similar noise, so prefabs appear in patches. With 3 prefabs, noise 0.4
		// gives 1.2, which rounds to 1, and 0.9 gives 2.7, which is capped at 2.
		int index = Mathf.RoundToInt(Mathf.Min(prefabCount - 1f, prefabCount * noise));
		AudienceBlub audienceBlub = PoolContainers.Get<AudienceBlub>(particles[index]);
		ParticleSystem particle = audienceBlub.particle;
		particle.transform.SetParent(base.transform);
		particle.transform.localScale = Vector3.one;
		particle.transform.localPosition = new Vector3(x, upPivot, y);
		Vector3 eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-rotateZ, rotateZ));
		particle.transform.localEulerAngles = eulerAngles;
		ParticleSystem.MainModule main = particle.main;
		main.startSizeXMultiplier *= particleSize;
		main.startSizeYMultiplier *= particleSize;
		main.startSizeZMultiplier *= particleSize;
		main.playOnAwake = autoPlayParticle;
		if (autoPlayParticle)
		{
			PlayParticles(audienceBlub.particle);
		}
		currentParticles.Add(audienceBlub);
	}

	public void PlayParticles()
	{
		for (int i = 0; i < currentParticles.Count; i++)
		{
			PlayParticles(currentParticles[i].particle);
		}
	}

	private void PlayParticles(ParticleSystem target)
	{
		ParticleSystem.MainModule main = target.main;
		// A random delay for each system staggers the starts when the whole group is played.
		main.startDelayMultiplier = UnityEngine.Random.Range(startDelayRange.x, startDelayRange.y);
		target.Play();
	}

	public void PauseParticles()
	{
		for (int i = 0; i < currentParticles.Count; i++)
		{
			currentParticles[i].particle.Pause();
		}
	}

	[ContextMenu("Clear")]
	public void ClearParticle()
	{
		if (currentParticles.Count > 0)
		{
			for (int i = 0; i < currentParticles.Count; i++)
			{
				currentParticles[i].FinishObject();
			}
		}
		currentParticles.Clear();
	}

	private void OnDrawGizmos()
	{
		float height = 3f;
		Vector3 position = base.transform.position + new Vector3(0f, height / 2f, 0f);
		Vector3 size = new Vector3(this.size.x, height, this.size.y);
		Gizmos.DrawWireCube(position, size);
	}
}
