/*
 * Keeps a phantom button laid over a real target button and forwards taps to it. SetTarget picks
 * the real button, and each Update calls AdjustPhantomButton. That method turns the target's world
 * corners into screen points and takes their bounding box. It then scales the box by the canvas
 * and writes its centre and size into the phantom button. TriggerTarget invokes the target's
 * onClick unless ExecuteButtonAction(false) has switched forwarding off. The camera and canvas are
 * looked up from the target the first time a rect is built and are then reused.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common.ArrowPointer
{
    public class PhantomButtonAdjuster : MonoBehaviour
    {
        [SerializeField] private Button _phantomButton;
        Button _target;
        Camera _camera;
        Canvas _canvas;

        /// <summary>
        /// Starts as true, so taps are forwarded until ExecuteButtonAction(false) is called.
        /// </summary>
        bool _executeButtonAction = true;

        public void SetTarget(Button realButton)
        {
            _target = realButton;
        }

        public void ExecuteButtonAction(bool execute)
        {
            _executeButtonAction = execute;
        }

        /// <summary>
        /// Trigger onClick event on target button
        /// </summary>
        public void TriggerTarget()
        {
            if (_target == null)
            {
                return;
            }

            if (_executeButtonAction)
            {
                _target.onClick.Invoke();
            }
        }

        void Update()
        {
            AdjustPhantomButton();
        }

        void AdjustPhantomButton()
        {
            // With no target the phantom button keeps its last position and size.
            if (_target == null)
            {
                return;
            }

            //getting target rectTransform's world corners position and sizeDelta
            Rect targetRect = GetTargetRect();

            //get the phantomButton transfom
            RectTransform phantomBttnTransform = _phantomButton.transform as RectTransform;

            //update the phantomButton's anchoredPosition and sizeDelta based on the targetRect
            phantomBttnTransform.anchoredPosition = new Vector2(targetRect.center.x, targetRect.center.y);
            phantomBttnTransform.sizeDelta = new Vector2(targetRect.width, targetRect.height);

        }

       public Button PhantomButton
        {
            get { return _phantomButton; }
        }

        Rect GetTargetRect()
        {
            RectTransform targetRectTransform = _target.transform as RectTransform;
            Vector3[] corners = new Vector3[4];
            targetRectTransform.GetWorldCorners(corners);

            GetRequiredComponents();

            var corner0 = RectTransformUtility.WorldToScreenPoint(_camera, corners[0]);
            var corner1 = RectTransformUtility.WorldToScreenPoint(_camera, corners[1]);
            var corner2 = RectTransformUtility.WorldToScreenPoint(_camera, corners[2]);
            var corner3 = RectTransformUtility.WorldToScreenPoint(_camera, corners[3]);


            float xMin, xMax, yMin, yMax;
            // Min and max over all four corners give an axis-aligned box even for a rotated
            // target; corners at x 100, 100, 300, 300 give a span from 100 to 300, width 200.
            xMin = Mathf.Min(Mathf.Min(corner0.x, corner1.x), Mathf.Min(corner2.x, corner3.x));
            xMax = Mathf.Max(Mathf.Max(corner0.x, corner1.x), Mathf.Max(corner2.x, corner3.x));
            yMin = Mathf.Min(Mathf.Min(corner0.y, corner1.y), Mathf.Min(corner2.y, corner3.y));
            yMax = Mathf.Max(Mathf.Max(corner0.y, corner1.y), Mathf.Max(corner2.y, corner3.y));

            var scaleFactor = 1f;
            if (_canvas != null)
            {
                scaleFactor = _canvas.scaleFactor;
            }
            // Dividing by the canvas scale factor turns screen pixels into canvas units; with
            // scale factor 2 a 200-pixel width becomes 100.
            return new Rect(xMin / scaleFactor,
                           yMin / scaleFactor,
                           (xMax - xMin) / scaleFactor,
                           (yMax - yMin) / scaleFactor);
        }

        /// <summary>
        /// The camera is searched among all children of the target's root and the canvas among the
        /// target and its parents; each lookup repeats only while its field is still null.
        /// </summary>
        void GetRequiredComponents()
        {
            if (_camera == null)
            {
                var root = _target.transform.root;
                _camera = root.GetComponentInChildren<Camera>();
                
            }

            if (_canvas == null)
            {
                _canvas = _target.GetComponentInParent<Canvas>();
            }

        }


    }
}
