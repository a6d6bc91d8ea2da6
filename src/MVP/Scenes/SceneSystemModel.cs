/*
 * Tracks a stack of scene requests alongside a count of how many stack entries name each scene.
 * Push and both Pop overloads update the stack and the counts together, recompute CurrentScene
 * from the top entry and then raise the model's event. Listeners therefore always see the counts
 * and the current scene already updated. The collections are created in Awake, so the model must
 * be awake before any of its members are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes.Messages;

namespace BridaFen.MVP.Scenes {
  public class SceneSystemModel : MonoEventModel<SceneSystemModel> {
    #region Implementation of Model

    private string _currentScene = string.Empty;

    void Awake() {
      _scenesStack = new LinkedStack<RequestPair>();
      // Maps a scene name to the number of stack entries that carry it, so a scene pushed twice
      // needs two pops before ContainsScene reports false.
      _scenes = new Dictionary<string, int>();
    }

    #endregion

    // ===========================================================
    // Tasks
    // ===========================================================
    public override bool IsEmpty {
      get { return _scenesStack.Count <= 0; }
    }

    /**
       * Gets the number of elements contained in the Stack
       */
    public int Count {
      get { return _scenesStack.Count; }
    }

    public int UniqueCount {
      get { return _scenes.Count; }
    }

    public void Clear() {
      _scenesStack.Clear();
      _scenes.Clear();
      RefreshCurrentScene();
      RaiseEvent(this);
    }

    // ===========================================================
    // Queryies
    // ===========================================================
    public string CurrentScene {
      get { return _currentScene; }
    }

    public bool ContainsScene(string sceneName) {
      return _scenes.ContainsKey(sceneName);
    }

    public List<RequestPair> GetAsList() {
      return _scenesStack.GetList();
    }

    /// <summary>
    /// Yields the distinct scene names currently on the stack, in the dictionary's order, not stack
    /// order.
    /// </summary>
    public IEnumerator<string> GetUniques() {
      return _scenes.Keys.GetEnumerator();
    }

    public Messages.RequestPair Peek() {
      if(_scenesStack.Count > 0) {
        return _scenesStack.Peek();
      }
      return null;
    }

    /// <summary>
    /// Unlike Pop(), this lowers the count for the scene named in the passed item, and it returns
    /// that item rather than one taken from the stack.
    /// </summary>
    public Messages.RequestPair Pop(Messages.RequestPair item) {
      if(_scenesStack.Count <= 0) {
        return null;
      }

      _scenesStack.Pop(item);

      string sceneName = item.Request.SceneName;
      if(_scenes.ContainsKey(sceneName)) {
        _scenes[sceneName] -= 1;
        if(_scenes[sceneName] <= 0) {
          _scenes.Remove(sceneName);
        }
      }

      RefreshCurrentScene();
      RaiseEvent(this);
      return item;
    }

    public Messages.RequestPair Pop() {
      if(_scenesStack.Count <= 0) {
        return null;
      }

      var item = _scenesStack.Pop();

      string sceneName = item.Request.SceneName;
      if(_scenes.ContainsKey(sceneName)) {
        // Example: after pushing A, B, A the counts are A:2 and B:1; one Pop leaves A:1, B:1 and
        // CurrentScene B.
        _scenes[sceneName] -= 1;
        if(_scenes[sceneName] <= 0) {
          _scenes.Remove(sceneName);
        }
      }

      RefreshCurrentScene();
      RaiseEvent(this);
      return item;
    }

    public void Push(Messages.RequestPair pair) {
      _scenesStack.Push(pair);

      string sceneName = pair.Request.SceneName;
      if(_scenes.ContainsKey(sceneName)) {
        _scenes[sceneName] += 1;
      } else {
        _scenes.Add(sceneName, 1);
      }

      RefreshCurrentScene();
      RaiseEvent(this);
    }

    private void RefreshCurrentScene() {
      if(_scenesStack.Count <= 0) {
        // An empty stack makes CurrentScene the empty string, not null.
        _currentScene = string.Empty;
      } else {
        var peek = _scenesStack.Peek();
        _currentScene = peek.Request.SceneName;
      }
    }

    // ===========================================================
    // Data Members
    // ===========================================================
    private LinkedStack<RequestPair> _scenesStack;

    private Dictionary<string, int> _scenes;
  }
}
