using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.ArrowPointer
{
    /// <summary>
    /// Finds the Button at a hierarchy path and keeps it, looking it up again whenever the object
    /// at the path changes.
    /// </summary>
    public class TargetTracker : MonoBehaviour
    {
        //given path of target button.
        string _targetPath;
        //target button
        Button _targetButton;

        public void SetTarget(string path)
        {
            _targetPath = path;
        }

        void Update()
        {
            // The check must run before tracking so a stale target is dropped and looked up again
            // within the same frame.
            CheckSameTarget();
            TrackTarget();
        }

        public bool IsTargetAquired
        {
            get
            {
                return _targetButton != null;
            }
        }

        public  Button Target
        {
            get { return _targetButton;  }
        }

        /// <summary>
        /// Check if the target and tracked path. If not then target is same anymore and it needs to be search again.
        /// </summary>
        void CheckSameTarget()
        {
            //if target is null then we just check on the next frame
            if (_targetButton == null)
            {
                return;
            }

            //check if the path in target same as the given path if not then target on the same path no longer
            string path = _targetButton.transform.GetHierarchyPath();
            // An ordinal comparison; any rename or reparenting of the button drops the target.
            if (string.Equals(path, _targetPath))
            {
                return;
            }

            //set targetButton to null so it can track the target again. New target were placed on the same path
            _targetButton = null;
        }
        /// <summary>Track the target button and save it. So it can use for several update</summary>
        void TrackTarget()
        {
            //if path for target is null or empty then there is nothing to track
            if (string.IsNullOrEmpty(_targetPath))
            {
                return;
            }

           
            //if target is null then tracking for target's has not completed
            if (_targetButton == null)
            {
                // Runs the search every frame until a button is found; while none exists at the
                // path, the target stays null.
                _targetButton = ComponentUtility.SearchComponent<Button>(_targetPath);
            }

        }



    }
}
