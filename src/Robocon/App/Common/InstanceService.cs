/*
 * Owns the shared header, footer and AudioManager. Each getter loads its prefab from Resources on
 * first use, clones it, parents the clone under this singleton, marks it DontDestroyOnLoad and
 * caches it; later calls return the cached instance. Unity's == treats a destroyed object as null,
 * so a destroyed HUD or AudioManager is rebuilt on the next call.
 */
using BridaFen.Robocon.App.Audio;
using BridaFen.Common.Singleton;
using BridaFen.MVP;
using BridaFen.Robocon.App.Common.Hud;
using UnityEngine;

namespace BridaFen.Robocon.App.Common {
    public class InstanceService : Singleton<InstanceService> {
        private AudioManager _audioManager;

        MainHeaderImpl topHud;
        public MainHeaderImpl GetTopHud()
        {
            if (topHud == null)
            {
                UnityEngine.Object res = Resources.Load("Common/MainHeader", typeof(MainHeaderImpl));
                // Instantiate on a component clones its whole GameObject and returns the matching
                // component of the clone.
                topHud = ((UnityEngine.Object)Instantiate(res)) as MainHeaderImpl;
                topHud.transform.SetParent(gameObject.transform);
                DontDestroyOnLoad(topHud);
            }
            return topHud;
        }

        MainFooterImpl botHud;
        public MainFooterImpl GetBotHud()
        {
            if (botHud == null)
            {
                UnityEngine.Object res = Resources.Load("Common/Footer", typeof(MainFooterImpl));
                botHud = ((UnityEngine.Object)Instantiate(res)) as MainFooterImpl;
                botHud.transform.SetParent(gameObject.transform);
                DontDestroyOnLoad(botHud);
            }
            return botHud;
        }

        public AudioManager AudioManager {
            get {
                if (_audioManager == null) {
                    UnityEngine.Object res = Resources.Load("Common/AudioManager", typeof(AudioManager));
                    _audioManager = ((UnityEngine.Object)Instantiate(res)) as AudioManager;
                    _audioManager.transform.SetParent(gameObject.transform);
                    DontDestroyOnLoad(_audioManager);
                }
                return _audioManager;
            }
        }
    }
}
