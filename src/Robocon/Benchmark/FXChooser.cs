/*
 * Steps a wrapping index through the runner's effect list for UI buttons, labels it with position
 * and name, and plays the chosen effect count times after clearing the runner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Benchmark
{
    public class FXChooser : MonoBehaviour
    {
        [SerializeField] private FXRunner _fxRunner;
        [SerializeField] private Text _label;
        private int index;

        void Start()
        {
            RefreshLabel();
        }

        public void Next()
        {
            index = (index + 1) % _fxRunner.FXs.Count;
            RefreshLabel();
        }

        public void Previous()
        {
            index = Mod(index - 1, _fxRunner.FXs.Count);
            RefreshLabel();
        }

        private static int Mod(int a, int n)
        {
            // C# % keeps the sign, so Mod(-1, 5) gives (-1 + 5) % 5 = 4, wrapping from 0 to the
            // last effect.
            return (a % n + n) % n;
        }

        private void RefreshLabel()
        {
            _label.text = string.Format("[{0}] {1}", index, _fxRunner.FXs[index].Name);
        }

        public void Play(int count)
        {
            _fxRunner.Clear();
            for (int i = 0; i < count; i++) {
                _fxRunner.PlayFX(index);
            }
        }
    }
}
