// The start: stands in for the touch screen. It reads the player's commands, one a line, and carries them
// out between frames on what the screen holds: the top popup, the current scene, the header and the
// footer. The commands begin at the first screen that waits for the player, once it has settled; each tap,
// back or typing waits for the screen to settle again before the next command.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.Presentation.Battle.ATB;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// tap NAME [N]    taps the active, interactable Button or Toggle named NAME, spaces and all (the Nth of that name
    ///                 in list order; waits a few seconds for it)
    /// cell C R        taps the battle's board on the cell of column C and row R (a robot there is a target)
    /// back            Android's back key
    /// type NAME TEXT  types TEXT into the InputField named NAME and ends the edit
    /// drag NAME TARGET drags the object named NAME (what a drag handler takes) onto the one named TARGET (a drop handler's)
    /// list            the buttons and toggles (on or off) that can be tapped now, and where they are
    /// show            the texts that a user reads now (a line break as \n), each with its object's name
    /// </summary>
    public class TouchScreen
    {
        const double WaitSeconds = 5, SettleSeconds = 0.5, SettleMostSeconds = 30;
        const int SettleFrames = 10;

        readonly Queue<string> _lines = new Queue<string>();
        readonly Action<string> _print;
        bool _started;
        string _command;
        Func<bool> _action;
        readonly Stopwatch _waited = new Stopwatch();
        readonly Stopwatch _stable = new Stopwatch();
        int _stableFrames;
        string _signature;
        Action _pending;

        public TouchScreen(Action<string> print)
        {
            _print = print;
        }

        /// <summary>Nothing queued and nothing under way.</summary>
        public bool Idle { get { lock (_lines) return _lines.Count == 0 && _command == null; } }

        public void Enqueue(string line)
        {
            lock (_lines) _lines.Enqueue(line);
        }

        /// <summary>Called after each frame: carries the commands on.</summary>
        public void AfterFrame()
        {
            bool settled = Settled();
            if (!_started)
            {
                // The first screen that waits for the player: past LoginScene, or one that shows something to tap
                // there (the login panel, an error's popup); a touch screen made later starts where the game is.
                var scene = settled ? SceneSystemController.instance.CurrentScene : null;
                _started = !string.IsNullOrEmpty(scene) && (scene != "LoginScene" || TapPlaces().Any(p => Tappables(p.Value).Any()));
                return;
            }
            if (_command == null)
            {
                lock (_lines)
                {
                    if (_lines.Count == 0) return;
                    _command = _lines.Dequeue().Trim();
                }
                _action = Begin(_command);
                _waited.Restart();
            }
            if (_action != null)
            {
                // Waiting for the target: the action tells when it is done.
                if (!_action() && _waited.Elapsed.TotalSeconds < WaitSeconds) return;
                _action = null;
                _waited.Restart();
                _signature = null;
                return;
            }
            // After the action: the next command waits until the screen settles.
            if (settled || _waited.Elapsed.TotalSeconds > SettleMostSeconds) _command = null;
        }

        /// <summary>What the command does: null when it is done at once, else a try each frame that tells when it is done.</summary>
        Func<bool> Begin(string command)
        {
            var words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : "";
            int nth = 1;
            // A name may hold spaces (a message popup's button is named after its label); a trailing number is the Nth.
            string name = words.Length > 1 ? command.Substring(command.IndexOf(' ') + 1).Trim() : "";
            int last = name.LastIndexOf(' ');
            if (last > 0 && int.TryParse(name.Substring(last + 1), out nth) && nth > 0) name = name.Substring(0, last);
            else nth = 1;
            if (verb == "list")
            {
                foreach (var place in TapPlaces())
                {
                    var names = Tappables(place.Value).Select(s => s.gameObject.name + (s is Toggle ? ((Toggle)s).isOn ? " (on)" : " (off)" : "")).ToList();
                    _print("list: " + place.Key + ": " + (names.Count > 0 ? string.Join(", ", names) : "nothing"));
                }
            }
            else if (verb == "show")
            {
                foreach (var place in Places())
                {
                    _print("show: " + place.Key);
                    foreach (var text in Texts(place.Value)) _print("show:   " + text.Key + " \"" + text.Value.Replace("\n", "\\n") + "\"");
                }
            }
            else if (verb == "back")
            {
                Engine.PressKey(KeyCode.Escape);
                _print("back");
                return () => true;
            }
            else if (verb == "tap" && name.Length > 0)
            {
                return Retry(command, () =>
                {
                    var target = TapPlaces().SelectMany(p => Tappables(p.Value)).Where(s => s.gameObject.name == name).Skip(nth - 1).FirstOrDefault();
                    if (target != null) Tap(target);
                    return target != null;
                });
            }
            else if (verb == "cell" && words.Length == 3 && int.TryParse(words[1], out int column) && int.TryParse(words[2], out int row))
            {
                return Retry(command, () =>
                {
                    var board = UnityEngine.Object.FindObjectOfType<Board3DView>();
                    if (TapPlaces().Any(p => p.Key.StartsWith("popup ")) || board == null || board.Model == null || board.Model.IsEmpty) return false;
                    TapBoard(board, column, row);
                    return true;
                });
            }
            else if (verb == "type" && words.Length >= 2)
            {
                string text = words.Length > 2 ? words[2] : "";
                return Retry(command, () =>
                {
                    var field = TapPlaces().SelectMany(p => p.Value.GetComponentsInChildren<InputField>()).FirstOrDefault(f => f.gameObject.name == words[1] && CanTap(f));
                    if (field != null) Type(field, text);
                    return field != null;
                });
            }
            else if (verb == "drag" && words.Length == 3)
            {
                return Retry(command, () =>
                {
                    var drawn = TapPlaces().SelectMany(p => p.Value.GetComponentsInChildren<Transform>()).Where(Drawn).Select(t => t.gameObject).ToList();
                    var item = drawn.Select(o => o.name == words[1] ? ExecuteEvents.GetEventHandler<IBeginDragHandler>(o) : null).FirstOrDefault(o => o != null);
                    var target = drawn.FirstOrDefault(o => o.name == words[2] && ExecuteEvents.GetEventHandler<IDropHandler>(o) != null);
                    if (item != null && target != null) Drag(item, target);
                    return item != null && target != null;
                });
            }
            else if (verb.Length > 0)
            {
                _print("unknown command \"" + command + "\" (tap NAME [N], cell COLUMN ROW, back, type NAME TEXT, drag NAME TARGET, list, show)");
            }
            _command = null;
            return null;
        }

        /// <summary>Tries the action each frame while input is on; says so when the wait runs out.</summary>
        Func<bool> Retry(string command, Func<bool> action)
        {
            return () =>
            {
                if (InputOn() && action())
                {
                    _print(command);
                    return true;
                }
                if (_waited.Elapsed.TotalSeconds >= WaitSeconds) _print(command + ": nothing of that name can be tapped now");
                return false;
            };
        }

        /// <summary>The screen has settled: input is on and the scenes and popups have stayed the same for a while.</summary>
        bool Settled()
        {
            var signature = Signature();
            if (signature != _signature)
            {
                _signature = signature;
                _stable.Restart();
                _stableFrames = 0;
                return false;
            }
            _stableFrames++;
            return signature != null && InputOn() && _pending == null && _stableFrames >= SettleFrames && _stable.Elapsed.TotalSeconds >= SettleSeconds;
        }

        static string Signature()
        {
            if (!SceneSystemController.IsInstantiated() || !PopupSystemController.IsInstantiated()) return null;
            var scenes = SceneSystemController.instance;
            var popups = PopupSystemController.instance;
            if (scenes.Model == null || popups.Model == null) return null;
            return string.Join(",", scenes.Model.GetAsList().Select(p => p.Request.SceneName)) + "|" + scenes.RequestCount + "|"
                + string.Join(",", popups.Model.GetAsList().Select(p => p.Request.PopupName)) + "|" + popups.RequestCount;
        }

        /// <summary>The game's input guard lets taps through: the event system's input module is on.</summary>
        static bool InputOn()
        {
            var system = EventSystem.current;
            return system != null && system.isActiveAndEnabled && system.currentInputModule != null;
        }

        /// <summary>What the screen shows, top first: the top popup, the current scene, the header and the footer.</summary>
        public static List<KeyValuePair<string, GameObject>> Places()
        {
            var places = new List<KeyValuePair<string, GameObject>>();
            if (PopupSystemController.IsInstantiated() && PopupSystemController.instance.CurrentController != null)
                places.Add(new KeyValuePair<string, GameObject>("popup " + PopupSystemController.instance.CurrentPopup, PopupSystemController.instance.CurrentController.Root));
            if (SceneSystemController.IsInstantiated() && SceneSystemController.instance.CurrentController != null)
                places.Add(new KeyValuePair<string, GameObject>("scene " + SceneSystemController.instance.CurrentScene, SceneSystemController.instance.CurrentController.Root));
            var header = UnityEngine.Object.FindObjectOfType<MainHeaderImpl>();
            if (header != null) places.Add(new KeyValuePair<string, GameObject>("header", header.gameObject));
            var footer = UnityEngine.Object.FindObjectOfType<MainFooterImpl>();
            if (footer != null) places.Add(new KeyValuePair<string, GameObject>("footer", footer.gameObject));
            return places.Where(p => p.Value != null).ToList();
        }

        /// <summary>What takes taps: an open popup alone (its backdrop covers the screen), else the scene, header and footer.</summary>
        static List<KeyValuePair<string, GameObject>> TapPlaces()
        {
            var places = Places();
            return places.Count > 0 && places[0].Key.StartsWith("popup ") ? places.Take(1).ToList() : places;
        }

        static bool CanTap(Selectable selectable)
        {
            return selectable.isActiveAndEnabled && selectable.IsInteractable() && Drawn(selectable);
        }

        /// <summary>No canvas above it is switched off or faded out (a disabled Canvas, or a CanvasGroup at alpha 0, draws nothing for the player to touch).</summary>
        static bool Drawn(Component component)
        {
            return component.GetComponentsInParent<Canvas>(true).All(c => c.enabled) && component.GetComponentsInParent<CanvasGroup>(true).All(g => g.alpha > 0);
        }

        static IEnumerable<Selectable> Tappables(GameObject root)
        {
            return root.GetComponentsInChildren<Selectable>().Where(s => (s is Button || s is Toggle) && CanTap(s));
        }

        /// <summary>The non-empty texts under the root (Text and TextMeshPro), each with its object's name.</summary>
        static IEnumerable<KeyValuePair<string, string>> Texts(GameObject root)
        {
            return root.GetComponentsInChildren<Text>().Where(t => t.isActiveAndEnabled && Drawn(t)).Select(t => new KeyValuePair<string, string>(t.gameObject.name, t.text))
                .Concat(root.GetComponentsInChildren<TMP_Text>().Where(t => t.isActiveAndEnabled && Drawn(t)).Select(t => new KeyValuePair<string, string>(t.gameObject.name, t.text)))
                .Where(t => !string.IsNullOrEmpty(t.Value));
        }

        /// <summary>In the next frame, as the event system delivers a touch: down, up and click on the target.</summary>
        void Tap(Selectable target)
        {
            Deliver(() =>
            {
                var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerClickHandler);
            });
        }

        /// <summary>
        /// In the next frame, as the event system delivers a touch that moves from the item to the target: the drag begins
        /// and moves on the item's drag handler, the target's drop handler takes it, then the drag ends.
        /// </summary>
        void Drag(GameObject item, GameObject target)
        {
            Deliver(() =>
            {
                var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = target.transform.position };
                ExecuteEvents.Execute(item, data, ExecuteEvents.beginDragHandler);
                ExecuteEvents.Execute(item, data, ExecuteEvents.dragHandler);
                ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(item, data, ExecuteEvents.endDragHandler);
            });
        }

        /// <summary>In the next frame, as the event system hands a touch on the battle's board to it (down and up, which its
        /// SingleTap takes for a tap): the touch's world position is the cell's.</summary>
        void TapBoard(Board3DView board, int column, int row)
        {
            var grid = board.Model.Grid;
            var position = grid.GetCellPosition(grid.GetCell(column, row), board.Model.CellSize);
            var data = new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { worldPosition = position } };
            Deliver(() =>
            {
                ExecuteEvents.Execute(board.gameObject, data, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(board.gameObject, data, ExecuteEvents.pointerUpHandler);
            });
        }

        /// <summary>In the next frame, as the keyboard does: the field is focused, takes the text and ends the edit.</summary>
        void Type(InputField field, string text)
        {
            Deliver(() =>
            {
                field.ActivateInputField();
                field.text = text;
                field.DeactivateInputField();
            });
        }

        void Deliver(Action action)
        {
            _pending = action;
            var delivery = new GameObject("TouchScreen").AddComponent<Delivery>();
            delivery.Screen = this;
            UnityEngine.Object.DontDestroyOnLoad(delivery.gameObject);
        }

        /// <summary>Runs the pending touch in its frame's Update, as the event system does, and goes.</summary>
        class Delivery : MonoBehaviour
        {
            public TouchScreen Screen;

            void Update()
            {
                Destroy(gameObject);
                var action = Screen._pending;
                Screen._pending = null;
                if (action != null) action();
            }
        }
    }
}
