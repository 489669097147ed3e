// Stand-in for the engine's built-in components (NavMeshAgent, Animator, Camera, AudioSource,
// ParticleSystem, Collider). What a player would see or hear is written to the console as a line.
using System;

namespace UnityEngine
{
	/// <summary>Walks straight to its destination at its speed, facing its way.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		bool walking;
		Vector3 destination;

		public void SetDestination(Vector3 target)
		{
			destination = target;
			walking = true;
		}

		public void Stop()
		{
			walking = false;
		}

		public void Move(Vector3 offset)
		{
			transform.position = transform.position + offset;
		}

		void Update()
		{
			Vector3 way = destination - transform.position;
			if (!walking || way.magnitude == 0) return;
			transform.LookAt(destination, Vector3.up);
			transform.position = way.magnitude <= speed * Time.deltaTime ? destination : transform.position + way * (speed * Time.deltaTime / way.magnitude);
		}
	}

	/// <summary>Plays clips by name; every clip lasts clipLength seconds.</summary>
	public class Animator : Component
	{
		public float clipLength = 1;
		string clip;
		float startTime;

		public void Play(string stateName)
		{
			clip = stateName;
			startTime = Time.time;
			Console.WriteLine(name + " plays " + stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(clip, (Time.time - startTime) / clipLength);
	}

	public struct AnimatorStateInfo
	{
		string clip;
		public float normalizedTime;

		public AnimatorStateInfo(string clip, float normalizedTime) { this.clip = clip; this.normalizedTime = normalizedTime; }

		public bool IsName(string name) => name == clip;
	}

	public class Camera : Component
	{
		public static Camera main => Object.FindObjectOfType(typeof(Camera)) as Camera;
	}

	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine(name + " sound plays");
	}

	public class ParticleSystem : Component
	{
		public void Play() => Console.WriteLine(name + " starts");
		public void Stop() => Console.WriteLine(name + " stops");
	}

	/// <summary>A trigger sphere around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}
}
