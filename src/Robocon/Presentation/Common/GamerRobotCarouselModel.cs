/*
 * Carousel model that, on each change, copies the current robot into a main robot model and a
 * Clone() of it into a secondary model, so the two hold separate objects. It subscribes to its own
 * change event in Awake and unsubscribes in OnDestroy. Nothing is set when the main model or the
 * incoming model is null.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerRobotCarouselModel : CarouselModel<GamerRobot> {
		[SerializeField]
		private GamerRobotModel _gamerRobotModel;

		[SerializeField]
		private GamerRobotModel _secondaryRobotViewModel;

		private void Awake() {
			this.Subscribe(OnCarouselChanged);
		}

		private void OnDestroy() {
			this.Unsubscribe(OnCarouselChanged);
		}

		private void OnCarouselChanged(CarouselModel<GamerRobot> model) {
		    if (this._gamerRobotModel == null || model == null) {
			return;
		    }

		    // main robot
		    this._gamerRobotModel.SetModel(model.Carousel.Current);

		    // secondary robot
		    this._secondaryRobotViewModel.SetModel(model.Carousel.Current.Clone() as GamerRobot);
		}
	}
}
