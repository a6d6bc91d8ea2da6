using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Hold-to-use for an XP boost item: while the row is pressed, the item is used a number of
    /// times per second on a preview of the robot (the secondary model, a copy), which shows the
    /// XP it will reach; on release the uses are sent to the server in one request and the robot
    /// model is refreshed. Uses stop at the items owned and at the robot's highest XP.
    /// </summary>
    public class ItemTimesPerSecondView : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private ItemModel _item;

        [SerializeField]
        private GamerItemModel _gamerItem;

        [SerializeField]
        private float _timesPerSecond = 5f;

        [SerializeField]
        private Text _countText;

        [SerializeField]
        private string _countFormat = "x{0}";

        private GamerRobotModel _robotModel;
        private GamerRobotModel _previewModel;
        private bool _holding;
        private float _elapsed;
        private int _count;

        public int Count
        {
            get { return _count; }
        }

        public void SetModels(GamerRobotModel robotModel, GamerRobotModel previewModel)
        {
            _robotModel = robotModel;
            _previewModel = previewModel;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (_robotModel == null || _robotModel.Robot == null || _item == null || _item.Item == null)
            {
                return;
            }
            _holding = true;
            _elapsed = 0f;
            _count = 0;
            // The first use is immediate, as for a tap.
            UseOnPreview();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!_holding)
            {
                return;
            }
            _holding = false;
            Send();
        }

        private void Update()
        {
            if (!_holding || _timesPerSecond <= 0f)
            {
                return;
            }
            _elapsed += Time.unscaledDeltaTime;
            float interval = 1f / _timesPerSecond;
            while (_elapsed >= interval && _holding)
            {
                _elapsed -= interval;
                UseOnPreview();
            }
        }

        private int Owned
        {
            get
            {
                return _gamerItem != null && _gamerItem.Item != null ? _gamerItem.Item.Quantity : 0;
            }
        }

        /// <summary>
        /// One more use on the preview robot, unless no item is left or the robot is full.
        /// </summary>
        private void UseOnPreview()
        {
            GamerRobot robot = _robotModel.Robot;
            GamerRobot preview = _previewModel != null && _previewModel.Robot != null ? _previewModel.Robot : null;
            long xp = preview != null ? preview.Xp : robot.Xp;
            if (_count >= Owned || xp >= robot.XPMax)
            {
                return;
            }

            _count++;
            if (preview != null)
            {
                preview.Xp = System.Math.Min(robot.XPMax, xp + (long)_item.Item.Value);
                _previewModel.SetModel(preview);
            }
            if (_countText != null)
            {
                _countText.text = string.Format(_countFormat, _count);
            }
        }

        private void Send()
        {
            if (_count <= 0)
            {
                return;
            }
            int robotId = _robotModel.Robot.RobotBodyId;
            int count = _count;
            _count = 0;
            Singleton<RobotService>.instance.UseConsumable(robotId, _item.Item.Id, count, () => OnSuccess(robotId), null);
        }

        private void OnSuccess(int robotId)
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (gamer == null || gamer.RobotBodys == null)
            {
                return;
            }
            foreach (GamerRobot robot in gamer.RobotBodys.Values)
            {
                if (robot.RobotBodyId != robotId)
                {
                    continue;
                }
                _robotModel.SetModel(robot);
                if (_previewModel != null)
                {
                    _previewModel.SetModel(robot.Clone() as GamerRobot);
                }
                break;
            }
            if (_countText != null)
            {
                _countText.text = string.Empty;
            }
        }
    }
}
