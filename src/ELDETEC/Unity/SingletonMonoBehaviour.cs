using UnityEngine;

namespace ELDETEC.Unity
{
	/// <summary>
	/// The scene's one instance of T: cached by Awake, else found in the scene, else made on a new
	/// object named after T.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance {
			get {
				if(instance == null) {
					instance = FindObjectOfType<T>();
				}
				if(instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}

		protected virtual void Awake() {
			instance = this as T;
		}
	}
}
