/*
 * Boots the scene and popup framework in the simulated engine and drives scene pushes and pops,
 * popups, the popup lock, the back button, prefab instantiators and missing-resource errors. The
 * constructor registers fake scenes and resources with Registry, loads scene 0, and waits until
 * the popup model and the scene container exist, so every test starts with the framework running.
 * Scene and popup requests finish over several frames, so the Finish helpers run frames until a
 * response settles. A frame cap keeps a stuck request from hanging the test; it shows up as a
 * failed state assertion instead.
 */
using System;
using BridaFen.MVP;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Lock;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.MVP.ResourceLoader.Scene;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// The framework as SystemInitializer starts it in scene 0, with the container scenes it loads
    /// and a few scenes and prefabs registered here.
    /// </summary>
    public class MvpTests : IDisposable
    {
        /// <summary>
        /// Exposes the popup's model data so a test can check what the request passed in.
        /// </summary>
        public class TestPopupController : BasePopupController<string>
        {
            public string Data { get { return _modelData; } }
        }

        /// <summary>
        /// The test flips IsLocked to make an attached lock refuse or let through requests.
        /// </summary>
        class Locker : IPopupSystemLocker
        {
            public bool IsLocked { get; set; }
        }

        /// <summary>
        /// Read through instance on every use rather than kept, so each test sees the controllers
        /// of its own boot.
        /// </summary>
        static SceneSystemController Scenes { get { return SceneSystemController.instance; } }
        static PopupSystemController Popups { get { return PopupSystemController.instance; } }

        public MvpTests()
        {
            Engine.Reset();
            Registry.Clear();
            // LoadScene(0) below starts the framework through this scene's SystemInitializer,
            // which brings in the two container scenes registered next.
            Registry.AddScene("Boot", () => new GameObject("Boot").AddComponent<SystemInitializer>());
            Registry.AddScene("MVP_SceneContainerScene", () => Root("MVP_SceneContainerScene").AddComponent<SceneSystemContentView>());
            Registry.AddScene("MVP_PopupContainerScene", () => Root("MVP_PopupContainerScene").AddComponent<BasePopupSystemView>());
            foreach (var name in new[] { "A", "B", "C" })
            {
                // Each registered lambda captures its own scene name.
                var scene = name;
                Registry.AddScene(scene, () => SceneWith<EmptySceneController>(scene));
            }
            // Items carries two instantiators. One holds a direct prefab reference and makes 2
            // instances under the root. A child "Loaded" loads Prefabs/Item by name on Awake and
            // makes 3 instances under itself.
            Registry.AddScene("Items", () =>
            {
                var root = SceneWith<EmptySceneController>("Items").gameObject;
                var instantiator = root.AddComponent<PrefabInstantiator>();
                Registry.SetField(instantiator, "_prefab", Resources.Load<GameObject>("Prefabs/Item"));
                Registry.SetField(instantiator, "_targetContent", root);
                Registry.SetField(instantiator, "_autoInstantiate", true);
                Registry.SetField(instantiator, "_autoInstances", 2);
                var loading = new GameObject("Loaded");
                loading.transform.SetParent(root.transform);
                var automatic = loading.AddComponent<PrefabAutomaticInstantiator>();
                Registry.SetField(automatic, "_resourceName", "Prefabs/Item");
                Registry.SetField(automatic, "_loadOnAwake", true);
                Registry.SetField(automatic, "_targetContent", loading);
                Registry.SetField(automatic, "_autoInstantiate", true);
                Registry.SetField(automatic, "_autoInstances", 3);
            });
            Registry.AddResource("Prefabs/Item", () => new GameObject("Item"));
            Registry.AddResource("Popups/Test", () =>
            {
                var popup = new GameObject("TestPopup");
                popup.AddComponent<TestPopupController>();
                return popup;
            });

            SceneManager.LoadScene(0);
            // Waits up to 200 frames for the popup model and the scene container scene to appear.
            Assert.True(Engine.RunUntil(() => Popups.Model != null && GameObject.Find("MVP_SceneContainerScene") != null, 200));
        }

        public void Dispose()
        {
            Engine.Reset();
            Registry.Clear();
        }

        /// <summary>
        /// A scene root is a GameObject named after the scene, with a SceneRootTag whose private
        /// _sceneName holds that name.
        /// </summary>
        static GameObject Root(string scene)
        {
            var root = new GameObject(scene);
            Registry.SetField(root.AddComponent<SceneRootTag>(), "_sceneName", scene);
            return root;
        }

        /// <summary>
        /// Adds the controller and points its private _tag at the root's tag, which ties the
        /// controller to its scene name.
        /// </summary>
        static T SceneWith<T>(string scene) where T : BaseSceneController
        {
            var root = Root(scene);
            var controller = root.AddComponent<T>();
            Registry.SetField(controller, "_tag", root.GetComponent<SceneRootTag>());
            return controller;
        }

        /// <summary>
        /// Runs at most 300 frames, until the response reports finished and no scene requests are
        /// left queued. The response is returned either way, so the caller's state assertion shows
        /// a timeout.
        /// </summary>
        static SceneResponseModel Finish(SceneResponseModel response)
        {
            Engine.RunUntil(() => response.isFinish && Scenes.RequestCount == 0, 300);
            return response;
        }

        static PopupResponseModel Finish(PopupResponseModel response)
        {
            // A popup request is settled at Ready or Error; any other state keeps frames running,
            // up to 300.
            Engine.RunUntil(() => response.CurrentState == PopupResponseState.Ready || response.CurrentState == PopupResponseState.Error, 300);
            return response;
        }

        static SceneResponseModel Push(string scene, SceneRequestType type = SceneRequestType.Push)
        {
            return Finish(Scenes.Push(new SceneRequestModel(scene, type)));
        }

        [Fact]
        public void PushAnotherSceneAndPopBack()
        {
            Assert.Equal(SceneResponseState.Ready, Push("A").CurrentState);
            Assert.Equal(SceneResponseState.Ready, Push("B").CurrentState);
            Assert.Equal("B", Scenes.CurrentScene);
            Assert.Equal(2, Scenes.SceneCount);
            // Pushing B over A removes A's objects from the hierarchy, while the stack still
            // counts both scenes.
            Assert.Null(GameObject.Find("A"));

            Assert.Equal(SceneResponseState.Ready, Finish(Scenes.Pop()).CurrentState);
            // One more frame runs before the hierarchy is checked for A and B.
            Engine.RunFrame();

            Assert.Equal("A", Scenes.CurrentScene);
            Assert.Equal(1, Scenes.SceneCount);
            Assert.NotNull(GameObject.Find("A"));
            Assert.Null(GameObject.Find("B"));
            Assert.Equal("A", Scenes.CurrentController.SceneName);
        }

        [Fact]
        public void PushAndStay_PushAndClearStack_PopUntil_AndReload()
        {
            // PushAndStay makes A stationary, so PushAndClearStack then drops B but keeps A,
            // leaving A and C.
            Push("A", SceneRequestType.PushAndStay);
            Push("B");
            Push("C", SceneRequestType.PushAndClearStack);
            Assert.Equal(new[] { "A", "C" }, Scenes.Model.GetAsList().ConvertAll(p => p.Request.SceneName));

            Push("B");
            // PopUntil pops the B pushed over C, leaving A and C.
            Assert.Equal(SceneResponseState.Ready, Finish(Scenes.PopUntil("C")).CurrentState);
            Assert.Equal("C", Scenes.CurrentScene);
            Assert.Equal(2, Scenes.SceneCount);

            ISceneController reloaded = null;
            // Reload reports the current controller through the reload event before it returns,
            // with no frames in between.
            Scenes.Events.SubscribeOnReload(c => reloaded = c);
            Scenes.Reload();
            Assert.Same(Scenes.CurrentController, reloaded);

            Finish(Scenes.Pop());
            Assert.Equal("A", Scenes.CurrentScene);
            var stays = Finish(Scenes.Pop());
            // A is stationary, so popping it fails with an error instead of emptying the stack.
            Assert.Equal(SceneResponseState.Error, stays.CurrentState);
            Assert.Equal("Cannot Pop a stationary element", stays.Error);
        }

        [Fact]
        public void PopupFromResources_GetsItsDataAndClosesWithItsAction()
        {
            bool closed = false;
            // The request carries the resource path, the model data "hello", an action to run on
            // close and a blocker type.
            var response = Finish(Popups.Push(new PopupRequestModel<string>("Popups/Test", "hello", () => closed = true, BlockerType.Blocker)));

            Assert.Equal(PopupResponseState.Ready, response.CurrentState);
            var popup = (TestPopupController)response.Controller;
            Assert.Equal("hello", popup.Data);
            Assert.Equal("Popups/Test", Popups.CurrentPopup);
            Assert.Equal(1, Popups.PopupCount);
            // The popup is placed under the popup container's view.
            Assert.NotNull(popup.GetComponentInParent<BasePopupSystemView>());

            popup.Close();
            Engine.RunFrame();

            Assert.True(closed);
            Assert.Equal(0, Popups.PopupCount);
            // Unity's overloaded == reports a destroyed object as null, while Assert.Null would
            // only check the reference.
            Assert.True(popup == null);
        }

        [Fact]
        public void LockedPopupSystem_RefusesRequestsUntilUnlocked()
        {
            var locker = new Locker { IsLocked = true };
            Assert.True(Popups.AttachLock(locker));

            // While the attached lock is locked, Push returns null instead of a response, and the
            // lock can be neither removed nor replaced.
            Assert.Null(Popups.Push(new PopupRequestModel<string>("Popups/Test", "x")));
            Assert.False(Popups.RemoveLock());
            Assert.False(Popups.AttachLock(new Locker()));
            // Ten frames show that the refused popup does not appear later.
            Engine.RunFrames(10);
            Assert.Equal(0, Popups.PopupCount);

            // Unlocking the same attached lock object is enough for the next push to succeed.
            locker.IsLocked = false;
            Assert.Equal(PopupResponseState.Ready, Finish(Popups.Push(new PopupRequestModel<string>("Popups/Test", "x"))).CurrentState);
            Assert.Equal(1, Popups.PopupCount);
        }

        [Fact]
        public void BackButton_ClosesTheTopPopup_ThenPopsTheScene()
        {
            Push("A");
            Push("B");
            Finish(Popups.Push(new PopupRequestModel<string>("Popups/Test", "x")));
            AndroidButtonController.instance.SetEnabled(true);

            // The first Escape closes the top popup and leaves scene B in place.
            Engine.PressKey(KeyCode.Escape);
            Engine.RunFrame();
            Assert.Equal(0, Popups.PopupCount);
            Assert.Equal("B", Scenes.CurrentScene);

            // With no popup open, Escape pops B, which needs further frames to bring back A.
            Engine.PressKey(KeyCode.Escape);
            Engine.RunFrame();
            Engine.RunUntil(() => Scenes.RequestCount == 0, 300);
            Assert.Equal("A", Scenes.CurrentScene);
        }

        [Fact]
        public void PrefabInstantiators_MakeTheirPrefabs()
        {
            Push("Items");
            Engine.RunUntil(() => GameObject.Find("Loaded").transform.childCount == 3, 100);

            var root = GameObject.Find("Items").transform;
            // All transforms under Items, minus the Loaded subtree and the root itself, leave the
            // first instantiator's instances: with 2 items and Loaded holding 3, that is 7 − 4 − 1
            // = 2.
            Assert.Equal(2, root.GetComponentsInChildren<Transform>().Length - root.Find("Loaded").GetComponentsInChildren<Transform>().Length - 1);
            Assert.Equal(3, root.Find("Loaded").childCount);
            // Instances carry Unity's "(Clone)" suffix.
            Assert.Equal("Item(Clone)", root.Find("Loaded").GetChild(0).name);
        }

        [Fact]
        public void MissingResourcesAndScenes_EndInError()
        {
            // A missing prefab, scene and popup each end in an Error state rather than throwing.
            var prefab = ResourceLoaderController.instance.LoadPrefab("Prefabs/Nothing");
            var scene = Push("Nowhere");
            var popup = Finish(Popups.Push(new PopupRequestModel("Popups/Nothing")));

            Assert.Equal(LoadState.Error, prefab.CurrentState);
            Assert.Equal(SceneResponseState.Error, scene.CurrentState);
            Assert.Equal(PopupResponseState.Error, popup.CurrentState);
            // An empty popup name gets UnknownPopup straight from Push, with no frames run.
            Assert.Equal(PopupResponseState.UnknownPopup, Popups.Push(new PopupRequestModel("")).CurrentState);
        }
    }
}
