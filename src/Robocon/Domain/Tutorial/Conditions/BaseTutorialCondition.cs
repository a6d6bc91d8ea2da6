/*
 * Shared base for tutorial conditions. It holds the master-data TutorialCondition model, parses
 * its Param text, and finds Unity components under the root of the current popup or, failing that,
 * the current scene. Subclasses implement Type and IsConditionMet. The generic subclass stores the
 * component it finds in _object or _objects, so IsConditionMet can inspect it right after
 * GetObject or GetObjects.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using System.Collections.Generic;
	using BridaFen.Common;
	using BridaFen.Common.Singleton;
	using BridaFen.MVP.Popups;
	using BridaFen.MVP.Popups.Base;
	using BridaFen.MVP.Scenes;
	using BridaFen.MVP.Scenes.Base;
	using BridaFen.Robocon.App.Services;
	using BridaFen.Robocon.App.Tutorial;
	using BridaFen.Robocon.Domain.Model;
	using UnityEngine;
	using ThriftMasterData;

	public abstract class BaseTutorialCondition : ICondition
	{
		protected TutorialCondition _model;
		private TutorialSystem _tutorialSystem;

		public abstract ConditionType Type { get; }

		public abstract bool IsConditionMet();

		protected BaseTutorialCondition(){}

		public void SetModel(TutorialCondition condition)
		{
			_model = condition;
		}

		public TutorialCondition Model
		{
			get { return _model; }
		}

		/// <summary>
		/// Splits Param on commas and strips brackets and surrounding whitespace from each piece,
		/// e.g. "[a, b]" gives "a" and "b". The split reads _model.Param, so the model must be set
		/// first.
		/// </summary>
		protected string[] CleanArray(string param)
		{
			var resultArray = _model.Param.Split(',');
			for (var i = 0; i < resultArray.Length; i++)
			{
				var id = resultArray[i];
				id = id.Replace("[", string.Empty);
				id = id.Replace("]", string.Empty);
				id = id.Trim();
				resultArray[i] = id;
			}

			return resultArray;
		}

		/// <summary>
		/// Returns 0 when the text is not a valid int, since TryParse writes 0 on failure, e.g.
		/// "abc" gives 0.
		/// </summary>
		protected int ConvertToInt(string param)
		{
			var quantity = 0;
			int.TryParse(param, out quantity);
			return quantity;
		}

		/// <summary>
		/// The popup takes priority. The scene is searched only when the popup search yields the
		/// default value, which covers both no popup and no match.
		/// </summary>
		protected T GetComponentInGame<T>()
		{
			var o = this.GetComponentInCurrentPopup<T>();
			if(EqualityComparer<T>.Default.Equals(o, default(T)))
				o = this.GetComponentInCurrentScene<T>();

			return o;
		}

		/// <summary>
		/// Uses the same priority as GetComponentInGame, falling back to the scene when the popup
		/// gives null or an empty array.
		/// </summary>
		protected T[] GetComponentsInGame<T>()
		{
			var objects = this.GetComponentsInCurrentPopup<T>();
			if(objects == null || objects.Length == 0)
				objects = this.GetComponentsInCurrentScene<T>();

			return objects;
		}

		protected T GetComponentInCurrentScene<T>()
		{
			if (SingletonUnit<SceneSystemController>.instance.CurrentController != null)
				return SingletonUnit<SceneSystemController>.instance.CurrentController.Root.GetComponentInChildren<T>();

			return default(T);
		}

		protected T[] GetComponentsInCurrentScene<T>()
		{
			if (SingletonUnit<SceneSystemController>.instance.CurrentController != null)
				return SingletonUnit<SceneSystemController>.instance.CurrentController.Root.GetComponentsInChildren<T>();

			return new T[0];
		}

		protected T GetComponentInCurrentPopup<T>()
		{
			if (SingletonUnit<PopupSystemController>.instance.CurrentController != null)
				return SingletonUnit<PopupSystemController>.instance.CurrentController.Root.GetComponentInChildren<T>();

			return default(T);
		}

		protected T[] GetComponentsInCurrentPopup<T>()
		{
			if (SingletonUnit<PopupSystemController>.instance.CurrentController != null)
				return SingletonUnit<PopupSystemController>.instance.CurrentController.Root.GetComponentsInChildren<T>();

			return new T[0];
		}

		public override string ToString()
		{
			return this.Type.ToString();
		}
	}

	public abstract class BaseTutorialCondition<T> : BaseTutorialCondition
	{
		protected T _object;
		protected T[] _objects;

		protected BaseTutorialCondition() : base()
		{}

		/// <summary>
		/// Both ClearObject overloads drop the cached component and array so the next lookup starts
		/// fresh; the controller argument is ignored.
		/// </summary>
		protected virtual void ClearObject(ISceneController discard)
		{
			_object = default(T);
			_objects = null;
		}

		protected virtual void ClearObject(IPopupController discard)
		{
			_object = default(T);
			_objects = null;
		}


		private void SubscribeToObjectClearing()
		{
			SingletonUnit<SceneSystemController>.instance.Events.SubscribeOnLoad(ClearObject);
			SingletonUnit<PopupSystemController>.instance.Events.SubscribeOnPush(ClearObject);
		}

		protected bool GetObject()
		{
			_object = this.GetComponentInGame<T>();

			return !EqualityComparer<T>.Default.Equals(_object, default(T));
		}

		protected bool GetObjects()
		{
			_objects = this.GetComponentsInGame<T>();

			return _objects != null;
		}
	}
}
