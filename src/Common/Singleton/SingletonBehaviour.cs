/*
 * Gives each component type T one lazily created instance held in a static field, which is
 * separate for every closed generic type. The instance getter adds a T component to a game object
 * from SingletonManager on first access. OnDestroy clears the field. Singleton and SingletonUnit
 * differ only in which SingletonManager factory supplies the game object.
 */
using UnityEngine;

namespace BridaFen.Common.Singleton {
	[ExecuteInEditMode]
	public class DeleteOnEdit : MonoBehaviour {}
	
	public abstract class Singleton<T> : MonoBehaviour where T : class {
		static private T _instance=null;
		
		static public T instance {
			get {
				if (!Singleton<T>.IsInstantiated()) {
					Instantiate();		
				}	
				return Singleton<T>._instance;
			}
		}
		
		static public bool IsInstantiated() {
			return Singleton<T>._instance!=null;
		
		}
		
		static public void Instantiate() {
			if(IsInstantiated()){
				return;
			}
			Singleton<T>._instance = SingletonManager.CreateGameObject("-"+typeof(T).Name).AddComponent (typeof(T)) as T;
		}
		
		
		[ExecuteInEditMode]
		protected virtual void OnDestroy() {
			// Without this reset, later instance calls would return the destroyed component
			// instead of building a new one.
			Singleton<T>._instance=null;
		}
		
	}
	
	
	
	public class SingletonUnit<T> : MonoBehaviour where T : class {
		private static T _instance=null;
		
		public static T instance  {
			get {
				if (_instance == null) {
					Instantiate();
				}
				return SingletonUnit<T>._instance;
			}
		}
		
		static public bool IsInstantiated() {
			return SingletonUnit<T>._instance!=null;
			
		}
		
		static public void Instantiate() {
			if(IsInstantiated()){
				return;
			}
			// The game object is named with a dash followed by the type name.
			SingletonUnit<T>._instance = SingletonManager.CreateSingleGameObject("-"+typeof(T).Name).AddComponent (typeof(T)) as T;
		}
		
		
		[ExecuteInEditMode]
		protected virtual void OnDestroy() {
			SingletonUnit<T>._instance=null;
		}
		
	}
	
}
