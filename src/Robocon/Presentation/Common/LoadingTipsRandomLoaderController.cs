/*
 * Picks a random loading tip from master data and hands it to the LoadingTipsModel, falling back
 * to the first key when the random draws miss.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class LoadingTipsRandomLoaderController : MonoEventController<LoadingTipsModel> {

        public void LoadRandomTip() {
            if (_model == null)
                return;

            var collection = SuperNovaModelManager.Instance.Get<MasterData> ().LoadingTips;
            LoadingTips tip = null;
            for (int tries = 0; tip == null && tries < 10; tries++) {
                // by master 1 beginning index
                int index = Random.Range (1, collection.Count + 1 );
                if (collection.ContainsKey(index))
                    tip = collection[index];
            }

            if (tip == null) {
                // default
                using (var enumerator = collection.Keys.GetEnumerator ()) {
                    if (enumerator.MoveNext ())
                        tip = collection [enumerator.Current];
                }
            }

            _model.SetModel (tip);

        }

    }
}
