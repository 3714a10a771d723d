// Stands in for the Unity engine's objects and components, with no drawing and no sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool (Object o){
			return (object)o != null;
		}

		// Clones a GameObject with a copy of each of its components, at that position.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name);
			copy.components.Clear();
			foreach (Component component in ((GameObject)original).components){
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order they were made; the host removes prefabs.
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();

		public GameObject (string name){
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Transform transform { get { return components.OfType<Transform>().First(); } }
		public GUITexture guiTexture { get { return components.OfType<GUITexture>().FirstOrDefault(); } }
		public AudioSource audio { get { return components.OfType<AudioSource>().FirstOrDefault(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message){
			System.Console.WriteLine(message);
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// Drawn at its transform's position read as a viewport point, plus its pixelInset.
		public Rect GetScreenRect (){
			Vector3 anchor = gameObject.transform.position;
			return new Rect(anchor.x * Screen.width + pixelInset.x, anchor.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest (Vector2 point){
			Rect rect = GetScreenRect();
			return point.x >= rect.x && point.x < rect.x + rect.width && point.y >= rect.y && point.y < rect.y + rect.height;
		}
	}

	// With no sound device, a source plays from Play until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play (){
			isPlaying = true;
		}

		public void Stop (){
			isPlaying = false;
		}
	}

	// Blank placeholder art that carries a name.
	public class Texture : Object
	{
		public Texture (string name){
			this.name = name;
		}
	}

	// Blank placeholder clip that carries a name.
	public class AudioClip : Object
	{
		public AudioClip (string name){
			this.name = name;
		}
	}
}
