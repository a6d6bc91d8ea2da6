using System;
using System.Collections;
using System.Collections.Generic;

using BridaFen.Common.Singleton;
using BridaFen.IsNullForReal;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using UnityEngine;

namespace BridaFen.MVP.Scenes
{
	/// <summary>
	/// Used to manage scenes and data they might need. This ensures that no matter when requests are made, 
	/// most of them will be processed as it is supposed to be, in a way which will be easy to track and implement.
	/// </summary>
	public class SceneSystemController : SingletonUnit<SceneSystemController>
	{
		#region Constants
		private const string SCENE_NAME = "MVP_SceneContainerScene";
		#endregion
		
		#region Properties/Variables
		private ProgressQueue<RequestPair >	_requestQueue					= null;
		private SceneSystemModel 			_model							= null;
		private SceneAutomaticLoader		_loader							= null;
		private SceneEventController 		_events							= null;
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets the count of the list of Response Messages.
		/// </summary>
		/// <value>The count of the list of Response Messages.</value>
		public int			SceneCount				{ get { return _model.Count; } }
		/// <summary>
		/// Events that can be subscribed to
		/// </summary> 
		public ISceneEventController Events				{ get { return _events; } }
		/// <summary>
		/// Container of the Response messages, which is the main source of information about scenes
		/// </summary>
		public SceneSystemModel Model					{ get { return _model; } }
		/// <summary>
		/// Gets the name of the scene last set to be loaded.
		/// </summary>
		/// <value>The name of the scene last set to be loaded.</value>
		public string		CurrentScene			{ get { return (_model == null ? string.Empty : _model.CurrentScene); } }
		/// <summary>
		/// How many request are there in queue
		/// </summary>
		public int			RequestCount			{ get { return _requestQueue.Count; } }
		/// <summary>
		/// The Current active scene controller.
		/// </summary>
		public ISceneController CurrentController	{ get { return (_model == null ? null : (_model.Peek() == null ? null : _model.Peek().Response == null ? null : _model.Peek().Response.Controller)); } }
		#endregion

		#region Methods
		void Awake()
		{
			// The model, events and container loader are created on this object during Awake, so
			// other scripts can use them once Awake has run.
			_model = gameObject.AddComponent<SceneSystemModel>();
			_events = gameObject.AddComponent<SceneEventController>();
			_loader = gameObject.AddComponent<SceneAutomaticLoader>();
			_loader.ResourceName = SCENE_NAME;
			_loader.Subscribe(OnSceneLoaded);
			// The container scene loads asynchronously; OnSceneLoaded reparents it under this
			// object.
			_loader.Load();
			// Initialize the queue
			_requestQueue = new ProgressQueue<RequestPair>();
		}

		void OnSceneLoaded(UnityEngine.Object scene)
		{
			GameObject obj = scene as GameObject;
			obj.transform.SetParent(this.gameObject.transform);
			obj.transform.SetZero();
			// The loader is used once: after the container scene arrives it is unsubscribed and
			// destroyed.
			_loader.Unsubscribe(OnSceneLoaded);
			UnityEngine.Object.Destroy(_loader);
		}

		/// <summary>
		/// Processes the scene load requests in the queue
		/// </summary>
		private void Update()
		{
			// If the request queue is still processing a request, then discontinue with this update
			if (_requestQueue == null || _requestQueue.InProgress)
				return;
			// If the queue has no pending requests, then discontinue with this update
			 if (_requestQueue.Count <= 0)
				return;
			// Set Request queue to In Progress for People to continue from here
			_requestQueue.SetInProgress();
			// Fetch the request message
			RequestPair pair = _requestQueue.Peek();
			ISceneRequestModel request = pair.Request;
			switch (request.RequestType)
			{
				case SceneRequestType.Push:
				case SceneRequestType.PushAndStay:
					this.StartCoroutine(ProcessPushRequest(pair));
					break;
				case SceneRequestType.PushAndClearStack:
					this.StartCoroutine(ProcessPushAndClearRequest(pair));
					break;
				case SceneRequestType.Pop:
					this.StartCoroutine(ProcessPopRequest(pair));
					break;
				case SceneRequestType.PopUntil:
					this.StartCoroutine(ProcessPopUntilRequest(pair));
					break;
				default:
					break;
			}
		}
		
		public void Clear()
		{
			// Works on a list copy, so popping from the model while iterating does not disturb the
			// loop; PushAndStay entries are kept loaded.
			List<RequestPair> list = _model.GetAsList();
			foreach (RequestPair pair in list)
			{
				if (pair.Request.RequestType == SceneRequestType.PushAndStay)
					continue;
				_model.Pop(pair);
				string sceneName = pair.Request.SceneName;
				ResourceLoaderController.instance.UnloadScene(sceneName);
			}
		}
		public void ClearExcept(string scene)
		{
			List<RequestPair> list = _model.GetAsList();
			foreach (RequestPair pair in list)
			{
				if (pair.Request.RequestType == SceneRequestType.PushAndStay)
					continue;
				if (pair.Request.SceneName == scene)
					continue;
				_model.Pop(pair);
				string sceneName = pair.Request.SceneName;
				ResourceLoaderController.instance.UnloadScene(sceneName);
			}
		}

		private void ClearExcept(RequestPair except)
		{
			List<RequestPair> list = _model.GetAsList();
			foreach (RequestPair pair in list)
			{
				if (pair.Request.RequestType == SceneRequestType.PushAndStay)
					continue;
				if (pair == except)
					continue;
				_model.Pop(pair);
				string sceneName = pair.Request.SceneName;
				// The excepted pair's scene may also appear lower in the stack; its entry is
				// popped but the shared resource is not unloaded.
				if (sceneName == except.Request.SceneName)
					continue;
				ResourceLoaderController.instance.UnloadScene(sceneName);
			}
		}

		#region Reload
		/// <summary>
		/// Reloads the current scene.
		/// </summary>
		public void Reload()
		{
			RequestPair pair = _model.Peek();
			if (pair == null || pair.Response == null)
				return;
			if (pair.Response.Controller.IsNullOrDestroyed())
				return;
			pair.Response.Controller.Reload();
			_events.RaiseOnReload(pair.Response.Controller);
		}
		#endregion
		#region Pop
		/// <summary>
		/// Processes the scene request and return the ResponseMessage of the event.
		/// </summary>
		/// <returns>The ResponseMessage of the processed request.</returns>
		/// <param name="model">The Request message to be processed</param>
		public SceneResponseModel Request(ISceneRequestModel model)
		{
			switch (model.RequestType)
			{
				case SceneRequestType.Pop:
					return Pop();
				case SceneRequestType.PopUntil:
					return PopUntil(model);
				case SceneRequestType.Push:
				case SceneRequestType.PushAndStay:
				case SceneRequestType.PushAndClearStack:
					return Push(model);
				default:
					return new SceneResponseModel(SceneResponseState.Error, "Request Type not Supported Yet");
			}
		}

		/// <summary>
		/// Pops the current scene.
		/// </summary>
		/// <returns>The response message.</returns>
		public SceneResponseModel Pop()
		{
			// An empty stack fails at once; otherwise the Pop is queued against the scene that is
			// current when the call is made.
			if (_model.Count <= 0)
				return new SceneResponseModel(SceneResponseState.Error, "Nothing to Pop");
			RequestPair pair = new RequestPair();
			SceneResponseModel response = new SceneResponseModel(SceneResponseState.Acknowledge);
			ISceneRequestModel request = new SceneRequestModel(_model.CurrentScene, SceneRequestType.Pop);
			pair.Request = request;
			pair.Response = response;
			EnqueueRequest(pair);
			return pair.Response;
		}

		IEnumerator ProcessPopRequest(RequestPair pair)
		{
			// Retrieve the response for updating after process done
			//NOTE The caller of this Pop Process SHOULD NOT extract the controller of the response until the event Ready is received.
			SceneResponseModel response = pair.Response;
			// Phase 1 pops the top and loads the scene now exposed, with markAsReady false so
			// Ready is only set after the popped scene is torn down below.
			RequestPair peek = _model.Peek();
			if (peek == null)
			{
				// Scene is empty
				response.Update(SceneResponseState.Error, "Nothing to Pop");
				FinalizeRequest();
				yield break;
			}
			if (peek.Request.RequestType == SceneRequestType.PushAndStay)
			{
				// The scene to remove is stationary
				response.Update(SceneResponseState.Error, "Cannot Pop a stationary element");
				FinalizeRequest();
				yield break;
			}
			// 1st phase
			// Pop the stack
			RequestPair popped_pair = _model.Pop();
			// Load the new top element
			IEnumerator ienum = LoadCurrent(response, false);
			// Stepping the inner enumerator by hand keeps every yield of LoadCurrent in this
			// coroutine, so the request stays in progress until loading ends.
			while (ienum.MoveNext())
			{
				yield return ienum.Current;
			}
			// A failed load still tears the popped scene down, and is reported at the end.
			bool loadFailed = response.CurrentState == SceneResponseState.Error;
			yield return null;
			ISceneRequestModel poppedRequest = popped_pair.Request;
			SceneResponseModel poppedResponse = popped_pair.Response;
			// 2nd phase
			response.Update(SceneResponseState.Deinitializing);
			// Destroy the scene on the 2nd phase
			if (poppedResponse.Controller != null)
			{
				poppedResponse.Controller.Deinitialize();
				_events.RaiseOnPop(poppedResponse.Controller);
			}
			RequestPair currentPair = _model.Peek();
			if (currentPair != null)
				_events.RaiseOnSceneChanged(popped_pair.Request.SceneName, _model.Peek().Request.SceneName);
			yield return null;
			// 3rd phase
			// Unload the popped scene unless the new current scene is the same scene
			if (poppedRequest.SceneName != _model.CurrentScene)
			{
				if (poppedResponse.Controller != null && !poppedResponse.Controller.Persistent)
				{
					response.Update(SceneResponseState.Unloading);
					UnloadResponse unloadResponse = ResourceLoaderController.instance.UnloadScene(poppedRequest.SceneName);
					while (!unloadResponse.IsDone)
					{
						yield return null;
					}
					if (!string.IsNullOrEmpty(unloadResponse.Error))
					{
						response.Update(SceneResponseState.Error, unloadResponse.Error);
						FinalizeRequest();
						yield break;
					}
					response.Update(SceneResponseState.Unloaded);
				}
			}
			yield return null;
			// 4th phase
			response.Update(loadFailed ? SceneResponseState.Error : SceneResponseState.Ready);
			// 5th phase
			// Process clearing of other requests
			FinalizeRequest();
		}
		#endregion
		#region Pop until
		/// <summary>
		/// Pops requests until the specified scene.
		/// </summary>
		/// <returns>The until.</returns>
		/// <param name="sceneName">Scene name of the scene to pop until.</param>
		public SceneResponseModel PopUntil(string sceneName)
		{
			return PopUntil(new SceneRequestModel(sceneName));
		}

		/// <summary>
		/// Pops unitl the specified scene in the request message.
		/// </summary>
		/// <returns>The response message.</returns>
		/// <param name="model">Request message containing the scene to pop until</param>
		public SceneResponseModel PopUntil(ISceneRequestModel model)
		{
			if (_model.Count <= 0)
				return new SceneResponseModel(SceneResponseState.Error, "Nothing to Pop");
			if (string.IsNullOrEmpty(model.SceneName))
				return new SceneResponseModel(SceneResponseState.NullRequest, "Empty Scene name");
			// Popping until the current scene would change nothing, so it is refused before
			// queueing.
			if (string.Equals(_model.CurrentScene, model.SceneName))
				return new SceneResponseModel(SceneResponseState.Error, "Same scene to reach");
			if (!_model.ContainsScene(model.SceneName))
				return new SceneResponseModel(SceneResponseState.Error, string.Format("Scene [{0}] not found in stack", model.SceneName));
			RequestPair pair = new RequestPair();
			SceneResponseModel response = new SceneResponseModel(SceneResponseState.Acknowledge);
			ISceneRequestModel request = new SceneRequestModel(model.SceneName, SceneRequestType.PopUntil);
			pair.Request = request;
			pair.Response = response;
			EnqueueRequest(pair);
			return pair.Response;
		}

		IEnumerator ProcessPopUntilRequest(RequestPair pair)
		{
			SceneResponseModel response = pair.Response;
			RequestPair peek = _model.Peek();
			RequestPair initial = peek;
			// Each pass pops one element and repeats until the top has the target name; the checks
			// in PopUntil make sure the name was in the stack when the request was queued.
			while (peek != null)
			{
				// Peek the stack
				peek = _model.Peek();
				if (peek == null)
				{
					// Nothing to Pop
					response.Update(SceneResponseState.Error, "Nothing to Pop");
					FinalizeRequest();
					yield break;
				}
				// The target scene itself is never popped; the loop ends with it on top and
				// LoadCurrent reactivates it below.
				if (string.Equals(peek.Request.SceneName, pair.Request.SceneName))
					break;
				// A stationary element stops the walk with an error; elements already popped in
				// earlier passes stay popped and unloaded.
				if (peek.Request.RequestType == SceneRequestType.PushAndStay)
				{
					// The scene to remove is stationary
					response.Update(SceneResponseState.Error, "Cannot Pop a stationary element");
					FinalizeRequest();
					yield break;
				}
				// Pop the stack
				RequestPair popped_pair = _model.Pop();
				ISceneRequestModel poppedRequest = popped_pair.Request;
				SceneResponseModel poppedResponse = popped_pair.Response;
				
				response.Update(SceneResponseState.Deinitializing);
				// Destroy the scene
				if (poppedResponse.Controller != null)
				{
					poppedResponse.Controller.Deinitialize();
					_events.RaiseOnPop(poppedResponse.Controller);
				}
				yield return null;
				// Destroy the scene with name
				if (poppedRequest.SceneName != _model.CurrentScene)
				{
					if (poppedResponse.Controller != null && !poppedResponse.Controller.Persistent)
					{
						response.Update(SceneResponseState.Unloading);
						UnloadResponse unloadResponse = ResourceLoaderController.instance.UnloadScene(poppedRequest.SceneName);
						while (!unloadResponse.IsDone)
						{
							yield return null;
						}
						if (!string.IsNullOrEmpty(unloadResponse.Error))
						{
							response.Update(SceneResponseState.Error, unloadResponse.Error);
							FinalizeRequest();
							yield break;
						}
						response.Update(SceneResponseState.Unloaded);
					}
				}
			}
			// markAsReady is true here because all teardown is already done, so LoadCurrent sets
			// Ready itself.
			IEnumerator ienum = LoadCurrent(response, true);
			while (ienum.MoveNext())
			{
				yield return ienum.Current;
			}
			yield return null;
			RequestPair currentPair = _model.Peek();
			if (currentPair != null)
				_events.RaiseOnSceneChanged(initial.Request.SceneName, currentPair.Request.SceneName);
			FinalizeRequest();
		}
		#endregion
		#region Push
		/// <summary>
		/// Pushes the request, loads it and clears the rest of the stack
		/// </summary>
		/// <param name="pair">Request to be processed</param>
		IEnumerator ProcessPushAndClearRequest(RequestPair pair)
		{
			// The previous top is kept before the push so the scene change event can report where
			// the stack came from.
			RequestPair pre = _model.Peek();
			// Push the request
			_model.Push(pair);
			IEnumerator ienum = LoadCurrent(pair.Response, true);
			while (ienum.MoveNext())
			{
				yield return ienum.Current;
			}
			if (pair.Response.CurrentState == SceneResponseState.Error)
			{
				FinalizeRequest();
				yield break;
			}
			ISceneController controller = pair.Response.Controller;
			_events.RaiseOnPushed(controller);

			if (pre != null)
				_events.RaiseOnSceneChanged(pre.Request.SceneName, pair.Request.SceneName);
			// clear stack
			ClearExcept(pair);
			FinalizeRequest();
		}
		/// <summary>
		/// Pushes the request message
		/// </summary>
		/// <returns>Queued request (same or duplicate of input) on success, otherwise the error response</returns>
		/// <param name="model">Request to be processed</param>
		public SceneResponseModel Push(ISceneRequestModel model)
		{
			// Check if the action is correct
			switch (model.RequestType)
			{
				case SceneRequestType.Push:
				case SceneRequestType.PushAndStay:
				case SceneRequestType.PushAndClearStack:
					break;
				default:
					return new SceneResponseModel(SceneResponseState.Error, "Bad Request Type. Please set the Request Type as [Push*]");
			}

			SceneResponseModel response = CheckPushRequest(model);
			if (response.CurrentState != SceneResponseState.Acknowledge)
			{
				return response;
			}
			// Create a new pair
			RequestPair pair = null;
			pair = new RequestPair();
			pair.Request = model;
			pair.Response = response;
			// Find if the item already exists
			var listPair = _requestQueue.GetItemByPrototype(pair, RequestPair.Equals);
			if (listPair != null)
			{
				return listPair.Response;
			}
			// Else, enqueue and return response
			EnqueueRequest(pair);
			return pair.Response;
		}

		IEnumerator ProcessPushRequest(RequestPair pair)
		{
			RequestPair previousPair = _model.Peek();
			// Push the request
			_model.Push(pair);
			// markAsReady is false so Ready is set only after the previous scene is handled and
			// the new controller reports IsReady.
			IEnumerator ienum = LoadCurrent(pair.Response, false);
			while (ienum.MoveNext())
			{
				yield return ienum.Current;
			}
			if (pair.Response.CurrentState == SceneResponseState.Error)
			{
				FinalizeRequest();
				yield break;
			}
			ISceneController controller = pair.Response.Controller;
			_events.RaiseOnPushed(controller);
			// Destroy the scene
			if (previousPair != null)
			{
				ISceneRequestModel previousRequest = previousPair.Request;
				SceneResponseModel previousResponse = previousPair.Response;
				ISceneController previousController = previousResponse.Controller;
				_events.RaiseOnSceneChanged(previousRequest.SceneName, pair.Request.SceneName);

				UnloadResponse unloadResponse = null;
				// When the previous controller is gone but its entry remains, the resource is
				// unloaded by scene name.
				if (previousController.IsNullOrDestroyed())
				{
					// If previous Scene is not found, but is in the model.
					unloadResponse = ResourceLoaderController.instance.UnloadScene(previousRequest.SceneName);
				}
				else
				{
					// The new request decides what happens to the scene it covers; a persistent
					// scene under Destroy is only deinitialized and keeps its resource.
					switch (pair.Request.ForCurrentScene)
					{
						case ActionOnCurrentScene.Destroy:
							if (previousController.Persistent)
							{
								DisableScene(previousController);
							}
							else
							{
								previousController.Deinitialize();
								unloadResponse = ResourceLoaderController.instance.UnloadScene(previousController.Root);
								// The previous entry stays in the stack after its resource is
								// unloaded; clearing its response drops the reference to the
								// destroyed controller.
								previousResponse.Clear();
							}
							break;
						case ActionOnCurrentScene.Disable:
							DisableScene(previousController);
							break;
						case ActionOnCurrentScene.DestroyAll:
							DestroyAllScenesInStack(pair.Request.SceneName);
							break;
						case ActionOnCurrentScene.ForceDestroyAll:
							ForceDestroyAllScenesInStack(pair.Request.SceneName);
							break;
						case ActionOnCurrentScene.DisableAll:
							DisableAllScenesInStack(pair.Request.SceneName);
							break;
					}
				}
				if (unloadResponse != null)
				{
					while (!unloadResponse.IsDone)
					{
						yield return null;
					}
				}
			}
			pair.Response.Update(SceneResponseState.Initialized);
			// Uses the controller from the response; a scene without an ISceneController reaches
			// here with no controller set.
			while (!controller.IsNullOrDestroyed() && !controller.IsReady)
			{
				yield return null;
			}
			// Update Response
			pair.Response.Update(SceneResponseState.Ready);
			yield return null;
			FinalizeRequest();
		}
		#endregion
		#region Queue
		/// <summary>
		/// Enqueues the message using the proxy queue
		/// </summary>
		/// <param name="pair">Request and response pair to enqueue</param>
		private void EnqueueRequest(RequestPair pair)
		{
			_requestQueue.Enqueue(pair);
			_events.RaiseOnRequestStart(pair.Request);
		}

		/// <summary>
		/// Tells the controller that the first request in the queue is finished
		/// </summary>
		private void FinalizeRequest()
		{
			// Peek must come before FinalizeProgress, which ends the current request, so the
			// finish event reports the request that just completed.
			RequestPair pair = _requestQueue.Peek();
			_requestQueue.FinalizeProgress();
			_events.RaiseOnRequestFinish(pair.Request);
		}
		#endregion
		#region Checkers
		/// <summary>
		/// Checks the push request for errors.
		/// </summary>
		/// <returns>The error response, else a Acknowledge response when no errors found.</returns>
		/// <param name="model">Request to check</param>
		private SceneResponseModel CheckPushRequest(ISceneRequestModel model)
		{
			if (model == null)
				return new SceneResponseModel(SceneResponseState.NullRequest, "Null Request");
			if (string.IsNullOrEmpty(model.SceneName))
				return new SceneResponseModel(SceneResponseState.UnknownScene, "Unknown Scene Name [null]");
			// Pushing the scene already on top is refused, so a screen is not stacked on itself.
			if (string.Equals(CurrentScene, model.SceneName))
				return new SceneResponseModel(SceneResponseState.Error, "Scene is same as current!");
			return new SceneResponseModel(SceneResponseState.Acknowledge);
		}
		#endregion
		#region Load
		IEnumerator LoadCurrent(SceneResponseModel response, bool markAsReady = true)
		{
			UpdateResponse(response, SceneResponseState.Loading);
			// perform checking just before loading
			// Peek the stack
			RequestPair currentModel = _model.Peek();
			if (currentModel == null)
			{
				// Update the response if Current is empty
				UpdateResponse(response, SceneResponseState.Error, "Empty Scene Stack");
				yield break;
			}
			ISceneRequestModel peekRequest = currentModel.Request;
			// Update response
			currentModel.Response = response;
			// Check for already loaded scenes
			UnityEngine.Object resource = null;
			bool alreadyLoaded = false;
			// A scene whose resource is already loaded is reused without a new load and reports
			// Reload instead of Load.
			if (ResourceLoaderController.instance.IsResourceLoaded(peekRequest.SceneName, ResourceType.Scene))
			{
				alreadyLoaded = true;
				// Get the prefab
				resource = ResourceLoaderController.instance.GetResource(peekRequest.SceneName, ResourceType.Scene);
			}
			else
			{
				// Waits one frame before starting a fresh load.
				yield return null;
				// Load the scene
				LoadResponse loadResponse = ResourceLoaderController.instance.LoadScene(peekRequest.SceneName);
				while (!loadResponse.IsDone)
				{
					yield return null;
				}
				switch (loadResponse.CurrentState)
				{
					case LoadState.NullRequest:
					case LoadState.UnknownResource:
					case LoadState.UnsupportedType:
					case LoadState.Error:
						// Update the response
						UpdateResponse(response, SceneResponseState.Error, "Error Loading Scene: " + loadResponse.Error);
						yield break;
					case LoadState.Loaded:
					case LoadState.AlreadyLoaded:
						resource = loadResponse.Content;
						break;
				}
				// A load state outside the listed ones leaves resource null and ends here with an
				// error.
				if (resource == null)
				{
					// Update the response
					UpdateResponse(response, SceneResponseState.Error, "Null resource loaded");
					yield break;
				}
			}
			_events.RaiseOnSceneLoaded(resource as GameObject);
			UpdateResponse(response, SceneResponseState.Loaded);
			// Wait for resources to finish loading
			yield return null;
			GameObject scene = resource as GameObject;
			// Reused resources may have been deactivated when they were disabled earlier, so the
			// scene is activated on every load.
			scene.SetActive(true);
			// Fetch controller
			ISceneController controller = scene.GetComponent<ISceneController>();
			// Skip unknown scenes
			if (!controller.IsNullOrDestroyed())
			{
				UpdateResponse(response, SceneResponseState.Initializing, controller);
				// Check and initialize data
				AddDataToScene(peekRequest, controller);
				// Initialize the controller
				controller.Initialize();
				// Update the response
				UpdateResponse(response, SceneResponseState.Reloaded, controller);
				if (alreadyLoaded)
					_events.RaiseOnReload(controller);
				else
					_events.RaiseOnLoad(controller);
			}
			// Update the response
			if (markAsReady)
				UpdateResponse(response, SceneResponseState.Ready);
		}
		#endregion
		#region Handle response
		/// <summary>
		/// Updates the response state as specified
		/// </summary>
		/// <param name="response">Response to update</param>
		/// <param name="state">State to update response with</param>
		private void UpdateResponse(SceneResponseModel response, SceneResponseState state)
		{
			if (response == null)
				return;
			response.Update(state);
		}

		/// <summary>
		/// Updates the response state as specified
		/// </summary>
		/// <param name="response">Response to update</param>
		/// <param name="state">State to update response with</param>
		/// <param name="controller">Scene Object to update the response with</param>
		private void UpdateResponse(SceneResponseModel response, SceneResponseState state, ISceneController controller)
		{
			if (response == null)
				return;
			response.Update(state, controller);
		}

		/// <summary>
		/// Updates the response state as specified
		/// </summary>
		/// <param name="response">Response to update</param>
		/// <param name="state">State to update response with</param>
		/// <param name="error">Error message explaining failure, should the state be an error</param>
		private void UpdateResponse(SceneResponseModel response,  SceneResponseState state, string error)
		{
			if (response == null)
				return;
			response.Update(state, error);
		}
		#endregion
		#region Utility
		/// <summary>
		/// Adds the specified data.
		/// </summary>
		/// <param name="request">Request.</param>
		/// <param name="controller">Controller.</param>
		private void AddDataToScene(ISceneRequestModel request, ISceneController controller)
		{
			if (controller.ExpectData == DataExpectations.None)
			{
				return;
			}
			// Optional and Mandatory are handled the same: data is set only when the request
			// carries it.
			if (controller.ExpectData == DataExpectations.Optional)
			{
				if (request.ContainsData)
					controller.SetRequestModel(request);
				return;
			}
			if (controller.ExpectData == DataExpectations.Mandatory)
			{
				if (request.ContainsData)
					controller.SetRequestModel(request);
				return;
			}
		}

		#region Perform Actions for Current Scene
		private void DisableScene(ISceneController controller)
		{
			controller.Deinitialize();
		}

		private void DestroyScene(ISceneController controller)
		{
			if (controller.Persistent)
			{
				DisableScene(controller);
			}
			else
			{
				controller.Deinitialize();
				// Unload Scene
				ResourceLoaderController.instance.UnloadScene(controller.Root);
			}
		}

		private void ForceDestroyScene(ISceneController controller)
		{
			controller.Deinitialize();
			// Unload Scene
			ResourceLoaderController.instance.UnloadScene(controller.Root);
		}

		private void DisableAllScenesInStack(string except)
		{
			PerformActionOnAllScenesInStack(DisableScene, false, except);
		}

		private void DestroyAllScenesInStack(string except)
		{
			PerformActionOnAllScenesInStack(DestroyScene, true, except);
		}

		private void ForceDestroyAllScenesInStack(string except)
		{
			PerformActionOnAllScenesInStack(ForceDestroyScene, true, except);
		}

		/// <summary>
		/// clearResponse drops the stored controller after destructive actions so the stack no
		/// longer points at unloaded scenes; the scene named by except is left alone.
		/// </summary>
		private void PerformActionOnAllScenesInStack(Action<ISceneController> sceneAction, bool clearResponse, string except)
		{
			if (sceneAction == null)
				return;
			foreach (RequestPair each in _model.GetAsList())
			{
				// Fetch response
				SceneResponseModel response = each.Response;
				if (response == null)
					continue;
				// Fetch controller
				ISceneController controller = each.Response.Controller;
				if (controller.IsNullOrDestroyed())
					continue;
				// Compare with except
				if (except == controller.SceneName)
					continue;
				sceneAction.Invoke(controller);
				if (clearResponse)
					response.Clear();
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
