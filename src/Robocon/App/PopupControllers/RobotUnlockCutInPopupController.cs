/*
 * Shows a robot that has just been unlocked. Initialize passes the robot data to the 2D body view,
 * and when a prefab is set it also instantiates a 3D copy and feeds the same robot to the
 * RobotBodyModel found under it. Close destroys that copy before the base close runs.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;


namespace BridaFen.Robocon.App.PopupControllers
{
    public class RobotUnlockCutInPopupController : BasePopupController<Robot>
    {
        [SerializeField]
        private RobotBodyModel _model;

        [SerializeField]
        private GameObject _3dPrefab;

		/// <summary>
		/// Holds the object created by Instantiate3DModel so that Close can destroy it. It is null
		/// when nothing was created or after Destroy3DView has run.
		/// </summary>
		private GameObject _view3DModel;

        public override void Initialize()
        {
            SetPrimaryModel();
			Instantiate3DModel();
        }

        public override void Close()
        {
            Destroy3DView();
            base.Close();
        }

		private void SetPrimaryModel()
		{
			if (_modelData == null)
			{
				return;
			}

			if (_model == null)
			{
				return;
			}

			_model.SetModel(_modelData);
		}

		private void Instantiate3DModel()
		{
			if (_3dPrefab == null)
			{
				return;
			}

			if (_modelData == null)
			{
				return;
			}

			_view3DModel = Instantiate(_3dPrefab);

			if (_view3DModel == null)
			{
				return;
			}

			var animation3DModel = ComponentUtility.FindComponentBottom<RobotBodyModel>(_view3DModel, true);

			if (animation3DModel != null)
			{
				animation3DModel.SetModel(_modelData);
			}
		}

		private void Destroy3DView()
		{
			if (_view3DModel == null)
			{
				return;
			}

			Destroy(_view3DModel);
			_view3DModel = null;
		}
    }
}
